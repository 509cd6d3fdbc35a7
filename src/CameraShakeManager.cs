/*
 * Shakes a camera by moving its position with Perlin noise along the right and up axes it had when
 * the shake began. The shake runs for a set time or until the camera is disabled. Each public
 * entry point records the camera's position and matrix, then starts a coroutine. That coroutine
 * rewrites the position on every unpaused frame and puts back the recorded position at the end.
 * m_CameraShakeLevels, indexed by level, sets the strength; only the position changes, never the
 * rotation.
 */
using UnityEngine;
using System.Collections;

//This tool can be used to shake 3d objects. 2d objects will not respond the same, because we're setting their transform.

public class CameraShakeManager : MonoBehaviour
{
    /// <summary>
    /// One shake level: duration in seconds, offset size in world units, and how far the noise
    /// sample moves per read.
    /// </summary>
    [System.Serializable]
    public struct CameraShakeInfo
    {
        public float m_Duration;
        public float m_Magnitude;
        public float m_Smooth;
    }
    public CameraShakeInfo[] m_CameraShakeLevels;
    public bool m_IsEnabled = true;

    /// <summary>
    /// The start pose is recorded once here, so every frame's offset is measured from it and not
    /// from the last shaken position.
    /// </summary>
    public void CameraShake(int _level, Camera _cam)
    {
        Vector3 v = _cam.transform.position;
        Matrix4x4 r = _cam.transform.localToWorldMatrix;
        Quaternion q = _cam.transform.rotation;
        StartCoroutine(CameraShakeCoroutine(Time.time + m_CameraShakeLevels[_level].m_Duration, _level, _cam, v, r, q));
    }

    public IEnumerator CameraShakeCoroutine(float _finishTime, int _level, Camera _cam, Vector3 _pos, Matrix4x4 _rot, Quaternion _quat)
    {
        float currentX = Random.value * 10.0f;
        float currentY = Random.value * 10.0f;

        // Paused frames neither move the camera nor advance the noise, but they still yield until
        // the finish time.
        while (Time.time < _finishTime)
        {
            if ( uiOptionsMenu.Instance.IsPaused == false)
            { 
                // Perlin output of about 0 to 1 is mapped to -1 to 1; for example 0.75 gives 0.5,
                // and with magnitude 0.2 that is a 0.1 offset.
                float x = (Mathf.PerlinNoise(currentX, currentY) * 2.0f) - 1.0f;
                currentX += m_CameraShakeLevels[_level].m_Smooth;
                float y = (Mathf.PerlinNoise(currentX, currentY) * 2.0f) - 1.0f;
                currentX += m_CameraShakeLevels[_level].m_Smooth;

                // Columns 0 and 1 of the recorded matrix are the camera's start right and up axes,
                // scaled by its world scale.
                Vector3 v = _pos + (Vector3)_rot.GetColumn(0) * m_CameraShakeLevels[_level].m_Magnitude * x + (Vector3)_rot.GetColumn(1) * m_CameraShakeLevels[_level].m_Magnitude * y;

                if (m_IsEnabled)
                {
                    _cam.transform.position = v;
                }
                else
                {
                    // With shaking turned off, the camera is held at its start position, so a
                    // mid-shake toggle snaps it back.
                    _cam.transform.position = _pos;
                }
            }
            yield return null;
        }

        // The final write puts back the start position and undoes any other movement made during
        // the shake.
        _cam.transform.position = _pos;
    }


    public void CameraShakeIndef(int _level, Camera _cam)
    {
        Vector3 v = _cam.transform.position;
        Matrix4x4 r = _cam.transform.localToWorldMatrix;
        Quaternion q = _cam.transform.rotation;
        StartCoroutine(CameraShakeIndef_CR(_level, _cam, v, r, q));
    }

    public IEnumerator CameraShakeIndef_CR( int _level, Camera _cam, Vector3 _pos, Matrix4x4 _rot, Quaternion _quat)
    {
        float currentX = Random.value * 10.0f;
        float currentY = Random.value * 10.0f;

        // There is no timer here: the loop ends only when the camera component is disabled.
        while (_cam.enabled)
        {
            if (uiOptionsMenu.Instance.IsPaused == false)
            {
                // Camera cuts are force-stopped on every unpaused frame so they cannot move the
                // camera during the shake.
                CameraCutManager.Instance.ForceStopCameraCut();

                float x = (Mathf.PerlinNoise(currentX, currentY) * 2.0f) - 1.0f;
                currentX += m_CameraShakeLevels[_level].m_Smooth;
                float y = (Mathf.PerlinNoise(currentX, currentY) * 2.0f) - 1.0f;
                currentX += m_CameraShakeLevels[_level].m_Smooth;

                Vector3 v = _pos + (Vector3)_rot.GetColumn(0) * m_CameraShakeLevels[_level].m_Magnitude * x + (Vector3)_rot.GetColumn(1) * m_CameraShakeLevels[_level].m_Magnitude * y;

                if (m_IsEnabled)
                {
                    _cam.transform.position = v;
                }
                else
                {
                    _cam.transform.position = _pos;
                }
            }
            yield return null;
        }

        _cam.transform.position = _pos;
    }
}
