using UnityEngine;

/// <summary>
/// A point the overworld camera can be told to follow.
/// </summary>
public class FollowHelper : MonoBehaviour
{
    public void SetCameraTarget(bool _instant)
    {
        OverworldCamera.Instance.SetTarget(transform, _instant);
    }
}
