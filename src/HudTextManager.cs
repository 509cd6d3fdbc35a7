/*
 * Declares HudTextID inside a MonoBehaviour; its one value is CombatCommentary.
 */
using UnityEngine;

public class HudTextManager : MonoBehaviour
{
    public enum HudTextID
    {
        CombatCommentary,
    }
}
