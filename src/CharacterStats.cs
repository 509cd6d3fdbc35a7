/*
 * Holds a character's numbers and turn flags and changes them through small methods. Gold and XP
 * are added as given, health and focus gains stop at their maxima, poison is blocked by an
 * immunity, and trainer and skill boosts add up in dictionaries. A new character's starting values
 * come from its class's database entry, and a resumed one's come from a save string in
 * StateDataDeserialize. The choice lists read the sibling CharacterOverworld's backpack.
 */
using System.Collections.Generic;
using FullInspector;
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
    public float ShopPriceModifier;
    /// <summary>
    /// Any positive value means a rest is queued; SetIsMyTurn sets it back to zero whatever its
    /// size.
    /// </summary>
    public int m_InnQue;
    public List<int> m_SideQuests = new List<int>();
    public int m_BoatHealth;
    public int m_BoatMaxHealth = 10;
    public bool m_LostBoat;
    public FTK_playerGameStart.ID m_PlayerClass = FTK_playerGameStart.ID.None;
    public Color m_ColorMain;
    public int m_HealthCurrent;
    public int m_FocusPoints;
    public int m_PlayerLevel = 1;
    public int m_PoisonLvl;
    public int m_ActionPoints;
    /// <summary>
    /// Running totals of trainer boosts other than max health and max focus; a missing key counts
    /// as zero.
    /// </summary>
    public Dictionary<FTK_miniEncounter.TrainerType, float> m_OtherModifiers = new Dictionary<FTK_miniEncounter.TrainerType, float>();
    public List<ProficiencyBase.Category> m_Immunities = new List<ProficiencyBase.Category>();
    public List<FTK_characterModifier.ID> m_ActiveCurses = new List<FTK_characterModifier.ID>();
    public Dictionary<FTK_weaponStats2.SkillType, float> m_StatModifiers = new Dictionary<FTK_weaponStats2.SkillType, float>();

    /// <summary>
    /// A new character takes its class's starting values: full health and focus, its gold and level.
    /// </summary>
    public void SetStartingValues(FTK_playerGameStart.ID _class)
    {
        FTK_playerGameStart start = FTK_playerGameStartDB.GetDB().GetEntry(_class);
        m_PlayerClass = _class;
        MaxHealth = start.m_MaxHealth;
        MaxFocus = start.m_MaxFocus;
        // Current health and focus start full, so they must be set after the maxima.
        m_HealthCurrent = MaxHealth;
        m_FocusPoints = MaxFocus;
        m_Gold = start.m_Gold;
        m_PlayerLevel = start.m_Level;
        m_PlayerXP = 0;
    }

    /// <summary>
    /// A resumed character takes its saved class and stats.
    /// </summary>
    [PunRPC]
    public void StateDataDeserialize(string _state)
    {
        // The save string is parsed with Full Serializer. Only class, level, XP, gold, health and
        // focus are copied, and every other field keeps its value.
        PlayerSerialize saved = SerializationHelpers.DeserializeFromContent<PlayerSerialize, FullSerializerSerializer>(_state);
        m_PlayerClass = saved.m_PlayerClass;
        m_PlayerLevel = saved.m_PlayerLevel;
        m_PlayerXP = saved.m_PlayerXP;
        m_Gold = saved.m_Gold;
        MaxHealth = saved.m_MaxHealth;
        m_HealthCurrent = saved.m_HealthCurrent;
        MaxFocus = saved.m_MaxFocus;
        m_FocusPoints = saved.m_FocusPoints;
    }

    [PunRPC]
    public void StateDataDeserializeDone()
    {
    }
    /// <summary>
    /// Set by CharacterOverworld.ForceEquip when a pipe item is equipped.
    /// </summary>
    public FTK_pipe.ID m_Pipe = FTK_pipe.ID.None;

    public bool HasImmunity(ProficiencyBase.Category _category)
    {
        return m_Immunities.Contains(_category);
    }

    /// <summary>
    /// A turn that begins with a queued inn rest takes it: health back to full.
    /// </summary>
    public void SetIsMyTurn(bool _myTurn)
    {
        m_IsMyTurn = _myTurn;
        // The rest is used only when a turn starts. Healing by MaxHealth always fills health,
        // because GainSpecificHealth caps at the maximum.
        if (_myTurn && m_InnQue > 0)
        {
            m_InnQue = 0;
            GainSpecificHealth(MaxHealth, true, false);
        }
    }

    public void ChangeGold(int _gold)
    {
        // No floor is applied, so spending more than the character holds leaves a negative total.
        m_Gold += _gold;
    }

    public bool CanAfford(int _cost)
    {
        return m_Gold >= _cost;
    }

    public void UpdateXP(int _xp, bool _notify = true, bool _share = true)
    {
        m_PlayerXP += _xp;
    }

    public int GetXpTillNextPlayerLevel()
    {
        int[] levelXp = GameLogic.Instance.m_PlayerLevelXp;
        // The level indexes the XP table, capped at its last entry. For example, with table [0,
        // 100, 250], level 1 and 40 XP the result is 100 − 40 = 60, and every level from 2 upward
        // reads 250. The result goes negative once XP passes the threshold.
        return levelXp[Mathf.Min(m_PlayerLevel, levelXp.Length - 1)] - m_PlayerXP;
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
        // Gains stop at MaxFocus, but there is no lower bound; for example, 3 of 5 plus 4 gives 5.
        m_FocusPoints = Mathf.Min(m_FocusPoints + _focus, MaxFocus);
    }

    public void GainSpecificHealth(int _health, bool _notify, bool _isRevive)
    {
        // Gains stop at MaxHealth; for example, 8 of 10 plus 5 gives 10.
        m_HealthCurrent = Mathf.Min(m_HealthCurrent + _health, MaxHealth);
    }

    /// <summary>
    /// A character immune to poison is not poisoned.
    /// </summary>
    public void SetPoison(int _poison, bool _notify, bool _fromCombat)
    {
        // Immunity blocks only a positive dose, so zero or a negative amount still clears the
        // poison.
        if (_poison > 0 && HasImmunity(ProficiencyBase.Category.Poison))
        {
            return;
        }
        // A negative value is raised to zero, so SetPoison(-2) clears poison.
        m_PoisonLvl = Mathf.Max(_poison, 0);
    }

    public void RemoveAllActiveCurses(bool _notify)
    {
        m_ActiveCurses.Clear();
    }

    public void AugmentAllCharacterStats(float _amount)
    {
        foreach (FTK_weaponStats2.SkillType skill in System.Enum.GetValues(typeof(FTK_weaponStats2.SkillType)))
        {
            AugmentCharacterStat(skill, _amount);
        }
    }

    /// <summary>
    /// A raised pool raises its current value with it; the defences keep their modifier.
    /// </summary>
    public void AugmentCharacterOther(FTK_miniEncounter.TrainerType _type, float _amount)
    {
        // The pools take the amount rounded to a whole number, while the default case adds the
        // unrounded float.
        int amount = FTKUtil.RoundToInt(_amount);
        switch (_type)
        {
            // Raising a maximum raises the current value by the same amount, and no cap is
            // applied; for example, 6 of 10 plus 2 becomes 8 of 12.
            case FTK_miniEncounter.TrainerType.MaxHP:
                MaxHealth += amount;
                m_HealthCurrent += amount;
                break;
            case FTK_miniEncounter.TrainerType.MaxFocus:
                MaxFocus += amount;
                m_FocusPoints += amount;
                break;
            default:
                // TryGetValue leaves modifier at zero for a missing key, so the first boost stores
                // the amount itself.
                m_OtherModifiers.TryGetValue(_type, out float modifier);
                m_OtherModifiers[_type] = modifier + _amount;
                break;
        }
    }

    public void AugmentCharacterStat(FTK_weaponStats2.SkillType _skill, float _amount)
    {
        m_StatModifiers.TryGetValue(_skill, out float modifier);
        m_StatModifiers[_skill] = modifier + _amount;
    }

    /// <summary>
    /// One choice for each weapon the character carries in its backpack.
    /// </summary>
    public List<MultiChoose> GetEquipWeaponCombatChoices()
    {
        List<MultiChoose> choices = new List<MultiChoose>();
        // Reads the backpack through the sibling CharacterOverworld. There is one choice per
        // distinct weapon ID, however many of it the backpack holds.
        foreach (FTK_itembase.ID id in GetComponent<CharacterOverworld>().m_Backpack.m_CountDictionary.Keys)
        {
            if (FTK_itembase.GetItemBase(id).m_ObjectType == FTK_itembase.ObjectType.weapon)
            {
                choices.Add(new MultiChoose(ChooseType.EquipItemCombat, 1, id));
            }
        }
        return choices;
    }

    /// <summary>
    /// One choice for each boat the character carries.
    /// </summary>
    public List<MultiChoose> GetAllBoatLaunchChoices()
    {
        List<MultiChoose> choices = new List<MultiChoose>();
        CharacterOverworld cow = GetComponent<CharacterOverworld>();
        // Walks the whole items database and converts each entry's ID to the item enum. It keeps
        // the boats the backpack holds, so the choices come out in database order.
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
