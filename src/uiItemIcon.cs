using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item's icon in the inventories; its statics link selectables for pad and key navigation.
/// </summary>
public class uiItemIcon : MonoBehaviour
{
    public enum NavDir
    {
        up,
        down,
        left,
        right,
    }

    public static void SetNavigate(Component _from, NavDir _dir, Component _to)
    {
        Selectable from = _from != null ? _from.GetComponent<Selectable>() : null;
        if (from == null)
        {
            return;
        }
        Selectable to = _to != null ? _to.GetComponent<Selectable>() : null;
        Navigation nav = from.navigation;
        nav.mode = Navigation.Mode.Explicit;
        switch (_dir)
        {
            case NavDir.up: nav.selectOnUp = to; break;
            case NavDir.down: nav.selectOnDown = to; break;
            case NavDir.left: nav.selectOnLeft = to; break;
            case NavDir.right: nav.selectOnRight = to; break;
        }
        from.navigation = nav;
    }

    public static void SetNavigatePairUpDown(Component _up, Component _down)
    {
        SetNavigate(_up, NavDir.down, _down);
        SetNavigate(_down, NavDir.up, _up);
    }

    public static void SetNavigatePairLeftRight(Component _left, Component _right)
    {
        SetNavigate(_left, NavDir.right, _right);
        SetNavigate(_right, NavDir.left, _left);
    }
}
