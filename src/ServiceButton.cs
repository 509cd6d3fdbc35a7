/*
 * Marks which item a menu button stands for; starts as None and is not serialized.
 */
using UnityEngine;

public class ServiceButton : MonoBehaviour
{
    [System.NonSerialized]
    public GridEditor.FTK_itembase.ID m_AssociatedItem = GridEditor.FTK_itembase.ID.None;
}
