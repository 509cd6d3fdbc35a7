/*
 * Unity component that stores one serialized sound material value.
 */
using UnityEngine;

public class Armor : MonoBehaviour
{
    public AkClothID m_SoundMaterial = new AkClothID();
}
