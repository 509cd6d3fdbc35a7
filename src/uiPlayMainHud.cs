using UnityEngine;

/// <summary>
/// A player's main hud on the board.
/// </summary>
public class uiPlayMainHud : MonoBehaviour
{
    public void SetDeath(bool _dead)
    {
    }

    public void SetInteraction(bool _interact, bool _instant)
    {
    }

    public void SetOtherInteraction(bool _interact, bool _instant)
    {
    }

    public void SetTurnUi(bool _myTurn)
    {
    }

    public void UpdateHud()
    {
    }
}
