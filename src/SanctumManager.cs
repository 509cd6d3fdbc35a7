/*
 * Breaks and claims sanctums by id. Each call scans every sanctum point of interest on the board,
 * so one id can affect several locations. Claiming devotes a character to the sanctum, heals it,
 * applies the sanctum's stat modifiers and raises the id's devote count. The visual helpers switch
 * the sanctum's light.
 */
using UnityEngine;

public class SanctumManager : MonoBehaviour
{
    public void BreakSanctum(GridEditor.FTK_sanctumStats.ID _sanctumID, bool _broadcast, bool _silent)
    {
        foreach (MiniHexInfo poi in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Sanctum))
        {
            MiniHexSanctum sanctum = (MiniHexSanctum)poi;
            // Sanctums already broken are skipped, so through this method DoBreakSanctum runs at
            // most once per location.
            if (sanctum.m_ID == _sanctumID && !sanctum.m_SanctumBroken)
            {
                sanctum.DoBreakSanctum();
            }
        }
    }

    /// <summary>
    /// The character devotes itself to the sanctum: the sanctum is claimed and lit, the character is healed and
    /// takes the sanctum's modifier, and the sanctum's devote count goes up.
    /// </summary>
    public void ClaimSanctum(GridEditor.FTK_sanctumStats.ID _sanctumID, FTKPlayerID _player, bool _broadcast)
    {
        CharacterOverworld cow = FTKHub.Instance.GetCharacterOverworldByFID(_player);
        foreach (MiniHexInfo poi in GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Sanctum))
        {
            MiniHexSanctum sanctum = (MiniHexSanctum)poi;
            if (sanctum.m_ID != _sanctumID)
            {
                continue;
            }
            // Claim state, devotion and the lit light are set on each sanctum with this id before
            // the character's stats change.
            sanctum.m_SanctumClaimed = true;
            sanctum.m_DevotedPlayer = _player;
            SanctumVisualOn(_sanctumID, sanctum.m_MeshRenderer, sanctum.m_SanctumLight);
            sanctum.ActiveFxToggle(false);

            CharacterStats stats = cow.m_CharacterStats;
            stats.m_MySanctumID = _sanctumID;
            stats.m_DevotedSanctum = sanctum;
            // The amount passed is the character's full maximum health.
            stats.GainSpecificHealth(stats.MaxHealth, true, false);
            // The modifier entry is chosen by the sanctum id and by whether this location is a
            // grand one; each of its stat mods is then added to the character in turn.
            GridEditor.FTK_characterModifier modifier = GridEditor.FTK_characterModifierDB.GetDB().GetEntry(MiniHexSanctum.GetSanctumModifierID(_sanctumID, sanctum.m_Grand));
            foreach (System.Collections.Generic.KeyValuePair<GridEditor.FTK_weaponStats2.SkillType, float> mod in modifier.m_StatMods)
            {
                stats.AugmentCharacterStat(mod.Key, mod.Value);
            }
        }
        // This runs once per call, after the loop, so the count goes up by one whatever number of
        // sanctums matched.
        MiniHexSanctum.SetDevoteCount(_sanctumID, MiniHexSanctum.GetDevoteCount(_sanctumID) + 1);
    }

    public void SanctumVisualOn(GridEditor.FTK_sanctumStats.ID _sanctumID, Renderer _renderer, Light _light)
    {
        // Switches the light on; SanctumVisualOff below switches it off.
        _light.enabled = true;
    }

    public void SanctumVisualOff(GridEditor.FTK_sanctumStats.ID _sanctumID, Renderer _renderer, Light _light)
    {
        _light.enabled = false;
    }
}
