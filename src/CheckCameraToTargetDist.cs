public class CheckCameraToTargetDist
{
    float m_Distance;

    public CheckCameraToTargetDist(float _distance)
    {
        m_Distance = _distance;
    }

    public bool CloseEnough()
    {
        throw new System.NotImplementedException();
    }
}
