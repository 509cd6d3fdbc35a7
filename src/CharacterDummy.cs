/*
 * Links an encounter fighter back to its board character and player ID, and records whether it is
 * alive and its time to attack. CharacterOverworld.OnPhotonInstantiate sets both links and
 * registers the dummy with the encounter session under that ID.
 */
using GridEditor;

/// <summary>
/// A character's fighter in an encounter diorama.
/// </summary>
public class CharacterDummy : FTKNetworkObject
{
    public CharacterOverworld m_CharacterOverworld;
    public CharacterEventListener m_EventListener;
    public FTKPlayerID FID;
    public bool m_IsAlive;
    public float m_TimeToAttack;

    public void PlayAnimRPC(CharacterEventListener.CombatAnimTrigger _trigger)
    {
    }

    public void PlayCharacterAbilityEvent(CharacterEventListener.CombatAnimTrigger _trigger)
    {
    }

    public void SpawnHudTextRPC(string _text, string _subText, HudTextManager.HudTextID _id, FTK_proficiencyTable.ID _proficiency)
    {
    }

    public void SpawnHudText(string _text, string _subText, HudTextManager.HudTextID _id, FTK_proficiencyTable.ID _proficiency)
    {
    }

    public void RemoveAllProficiencies()
    {
    }

    public void ResetForCombat()
    {
    }
}
