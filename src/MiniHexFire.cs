using GridEditor;

/// <summary>
/// A fire on a hex, lit by an eruption; it burns for the rounds its instantiation data gives.
/// </summary>
public class MiniHexFire : MiniHexHazard
{
    public enum InstantiationDataFire
    {
        LifeTime = InstantiationDataHazard.COUNT,
        COUNT
    }

    [FTKSerialize]
    public int m_Destroy;

    public override void Awake2()
    {
        base.Awake2();
        m_Destroy = (int)m_PhotonView.instantiationData[(int)InstantiationDataFire.LifeTime];
        if (FTKHub.Instance.m_OverworldCamera.enabled)
        {
            FTKHub.Instance.m_CameraShakeManager.CameraShake(1, FTKHub.Instance.m_OverworldCamera);
        }
        AppearHex(FTK_hexDecayTime.ID.Fast);
    }

    public override bool CanTravel()
    {
        return false;
    }
}
