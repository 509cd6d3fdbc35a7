/*
 * Component with no behavior of its own that holds two serialized character references.
 */
using UnityEngine;

public class AvatarMarkupTool : MonoBehaviour
{
    public CharacterEventListener m_Avatar;
    public CharacterEventListener m_CopyFrom;
}
