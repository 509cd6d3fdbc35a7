using UnityEngine;

/// <summary>
/// The animated body of a character or enemy: its animator, its ragdoll and the points effects aim at.
/// </summary>
public class CharacterEventListener : MonoBehaviour
{
    public enum CombatAnimTrigger
    {
        Revive,
        Resurrect,
        ItemUse,
    }

    public Animator m_Animator;
    public Transform m_AnimRoot;
    public Transform m_TargetChest;
    public Transform m_Backpack;
    public Vector3 m_BackpackPos;
    public Quaternion m_BackpackRot;
    public bool m_DoRagdoll;

    public void UndoRagDoll()
    {
    }
}
