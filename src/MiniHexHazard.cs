using UnityEngine;

/// <summary>
/// A hazard on a hex (poison, volcano, fire, chaos): made by the network with its hex in the
/// instantiation data, it appears, ages with the rounds and decays away.
/// </summary>
public class MiniHexHazard : MiniHexInfo
{
    public enum InstantiationDataHazard
    {
        IsLoading = InstantiationData.IsLoading,
        LandIndex = InstantiationData.HexParentIndex,
        HexIndex = InstantiationData.HexIndex,
        COUNT = InstantiationData.COUNT
    }

    public virtual void OnPlayerEnter(CharacterOverworld _cow)
    {
    }

    public virtual bool CanTravel()
    {
        return true;
    }

    public virtual void StateDataSerializePrepare()
    {
    }

    public string m_SoundEvent;

    /// <summary>
    /// A hazard with no art of its own given keeps none.
    /// </summary>
    public void AttachGameObject(GameObject _art)
    {
        m_AttachedObject = _art;
        if (_art != null)
        {
            base.AttachGameObject(_art);
        }
    }

    public void PlaySound()
    {
        AudioManager.Instance.AudioEvent(m_SoundEvent, gameObject);
    }
}
