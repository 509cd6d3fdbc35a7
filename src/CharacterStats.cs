using System.Collections.Generic;
using GridEditor;
using UnityEngine;

/// <summary>
/// A character's stats: health, focus, experience, gold and the state of its turn.
/// </summary>
public class CharacterStats : FTKNetworkNonMC
{
    [System.Serializable]
    public class CharacterSkills
    {
        public bool m_MimicWhisper;
    }

    public CharacterSkills m_CharacterSkills = new CharacterSkills();
    public string m_CharacterName;
    public int m_Gold;
    public int m_PlayerXP;
    public int m_RoundsAbandoned;
    public bool m_IsMyTurn;
    public bool m_IsInCombat;
    public bool m_IsCombatTurn;
    public FTK_sanctumStats.ID m_MySanctumID = FTK_sanctumStats.ID.None;
    [System.NonSerialized]
    public MiniHexSanctum m_DevotedSanctum;
    public int MaxHealth;
    public int MaxFocus;
    public int SpentFocus;
    public float ShopPriceModifier = 1.0f;
    public Color m_ColorMain = Color.white;
    public int m_InnQue;
    public List<int> m_SideQuests = new List<int>();
    public int m_BoatHealth;
    public int m_BoatMaxHealth = 10;

    public void SetIsMyTurn(bool _myTurn)
    {
        m_IsMyTurn = _myTurn;
    }

    public void UpdateXP(int _xp, bool _notify = true, bool _share = true)
    {
        m_PlayerXP += _xp;
    }

    public int GetXpTillNextPlayerLevel()
    {
        throw new System.NotImplementedException();
    }

    public void RemoveSanctum()
    {
        m_MySanctumID = FTK_sanctumStats.ID.None;
    }

    public void ResetSpentFocus(bool _notify)
    {
        SpentFocus = 0;
    }

    public void UpdateFocusPoints(int _focus, bool _notify = true)
    {
    }

    public void GainSpecificHealth(int _health, bool _notify, bool _isRevive)
    {
    }

    public void SetPoison(int _poison, bool _notify, bool _fromCombat)
    {
    }

    public void RemoveAllActiveCurses(bool _notify)
    {
    }

    public void AugmentAllCharacterStats(float _amount)
    {
    }

    public void AugmentCharacterOther(FTK_miniEncounter.TrainerType _type, float _amount)
    {
    }

    public void AugmentCharacterStat(FTK_weaponStats2.SkillType _skill, float _amount)
    {
    }

    public List<MultiChoose> GetEquipWeaponCombatChoices()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// One choice for each boat the character carries.
    /// </summary>
    public List<MultiChoose> GetAllBoatLaunchChoices()
    {
        List<MultiChoose> choices = new List<MultiChoose>();
        CharacterOverworld cow = GetComponent<CharacterOverworld>();
        foreach (FTK_itembase item in FTK_itemsDB.GetDB().m_Array)
        {
            FTK_itembase.ID id = (FTK_itembase.ID)FTK_itemsDB.GetDB().GetIntFromID(item.m_ID);
            if (item.m_IsBoat && cow.HasInventoryItem(id))
            {
                choices.Add(new MultiChoose(ChooseType.LaunchBoatItem, 1, id));
            }
        }
        return choices;
    }
}
