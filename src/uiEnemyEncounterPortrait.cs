using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A portrait of a player or an enemy in the encounter menu.
/// </summary>
public class uiEnemyEncounterPortrait : MonoBehaviour
{
    public Text m_Name;

    public void Initialize(FTKPlayerID _player)
    {
        m_Name.text = FTKHub.Instance.GetCharacterOverworldByFID(_player).m_CharacterStats.m_CharacterName;
        gameObject.SetActive(true);
    }

    public void Initialize(string _enemyId)
    {
        m_Name.text = _enemyId;
        gameObject.SetActive(true);
    }
}
