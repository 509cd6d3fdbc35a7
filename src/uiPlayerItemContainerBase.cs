using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A list of a character's items; a right click on an icon opens the item popup menu for it.
/// </summary>
public class uiPlayerItemContainerBase : uiItemContainerBase
{
    [System.NonSerialized]
    public CharacterOverworld m_Owner;

    [System.NonSerialized]
    public Transform m_SelectableParent;

    protected override void Awake()
    {
        base.Awake();
    }

    public virtual void OnLostFocus()
    {
    }
}
