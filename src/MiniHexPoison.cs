/*
 * A poison hazard tile. Its remaining lifetime comes from network instantiation data. Each round
 * costs one point, or two while it is raining. The first time a character enters, the tile starts
 * a very fast decay. On that entry the master client lowers the hazard manager's poison count, and
 * the character's owning client applies poison level 1 if the character's current level is lower.
 */
using UnityEngine;
using FTKCommon;

public class MiniHexPoison : MiniHexHazard
{
    public enum InstantiationDataPoison
    {
        /// <summary>
        /// LifeTime starts at the base hazard's COUNT, so this slot follows the base hazard's
        /// entries in the shared instantiationData array.
        /// </summary>
        LifeTime = InstantiationDataHazard.COUNT,
        COUNT
    }

    //Serialized
    public int m_LifeTime;

    public override void Awake2()
    {
        base.Awake2();
        m_LifeTime = (int)m_PhotonView.instantiationData[(int)InstantiationDataPoison.LifeTime];
    }

    public void UpdateRound()
    {
        // For example, a lifetime of 3 falls to 1 after one rainy round.
        m_LifeTime -= 1;
        if (GameLogic.Instance.m_WeatherManager.IsItRaining())
        {
            m_LifeTime -= 1;
        }
    }

    [PunRPC]
    public void MoveTo(int _bigIndex, int _smallIndex, int _lifeTime)
    {
        m_LifeTime = _lifeTime;
        PlaceAt(_bigIndex, _smallIndex);
    }

    public override void StateDataSerializePrepare()
    {
        base.StateDataSerializePrepare();

        m_PhotonView.instantiationData[(int)InstantiationDataHazard.LandIndex] = m_HexLand.m_ParentIndex;
        m_PhotonView.instantiationData[(int)InstantiationDataHazard.HexIndex] = m_HexLand.m_Index;
    }



    public override void OnPlayerEnter(CharacterOverworld _cow)
    {
        base.OnPlayerEnter(_cow);
        // A tile that is already decaying returns here, so the poison count is lowered only once.
        if (m_Decaying)
        {
            return;
        }
        if (GameLogic.Instance.IsMasterClient)
            GameLogic.Instance.m_HazardHexManager.m_CurrentPoisonCount--;

        DecayHexRPC(GridEditor.FTK_hexDecayTime.ID.VeryFast);

        int poisonLvl = 1;
        
        if (_cow.m_CharacterStats.m_PoisonLvl < poisonLvl)
        {
            if (_cow.m_PhotonView.isMine && !_cow.m_IsLoading)
            {
                _cow.m_CharacterStats.SetPoison(poisonLvl, true, true);
            }
            // The sound plays on every client for a character without poison immunity, even though
            // only the owner sets the poison.
            if (!_cow.m_CharacterStats.HasImmunity(ProficiencyBase.Category.Poison))
            {
                PlaySound();
            }
        }
            
    }
}
