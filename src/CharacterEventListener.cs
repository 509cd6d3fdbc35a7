using GridEditor;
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
        Intro,
    }

    public enum DisplayLayer
    {
        Overworld,
        Encounter,
    }

    public Animator m_Animator;
    public Transform m_AnimRoot;
    public Transform m_TargetChest;
    public Transform m_Backpack;
    public Vector3 m_BackpackPos;
    public Quaternion m_BackpackRot;
    public bool m_DoRagdoll;
    public FTK_enemyCombat.ID m_EnemyID = FTK_enemyCombat.ID.None;
    public float m_OverworldScale = 1.0f;
    public bool m_UseLightProbe = true;
    public bool m_UpdateOffscreen;

    [System.NonSerialized]
    public CharacterOverworld m_CharacterOverworld;
    [System.NonSerialized]
    public OffscreenCamera m_OffscreenCamera;
    [System.NonSerialized]
    public DisplayLayer m_DisplayLayer;

    Transform m_WeaponHolder;
    GameObject m_Weapon;

    public void UndoRagDoll()
    {
    }

    public void InitializeOverworldHex(string _name, bool _offscreen)
    {
        gameObject.name = _name;
        m_UpdateOffscreen = _offscreen;
    }

    /// <summary>
    /// The Encounter layer puts the whole body on the layer the encounter and offscreen cameras draw.
    /// </summary>
    public void SetDisplayLayer(DisplayLayer _layer, int _layerFlag)
    {
        m_DisplayLayer = _layer;
        int layer = _layer == DisplayLayer.Encounter ? LayerMask.NameToLayer("Encounter") : LayerMask.NameToLayer("Default");
        foreach (Transform t in GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.layer = layer;
        }
    }

    public void SetVisible(bool _visible)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
        {
            r.enabled = _visible;
        }
    }

    public void CombatTrigger(CombatAnimTrigger _trigger)
    {
        if (m_Animator)
        {
            m_Animator.SetTrigger(_trigger.ToString());
        }
    }

    public void UpdateWeaponLayerWeight()
    {
        if (m_Animator)
        {
            m_Animator.SetLayerWeight(1, m_Weapon ? 1.0f : 0.0f);
        }
    }

    public void RetrieveHolders()
    {
        m_WeaponHolder = FTKUtil.FindTransformRecursive(transform, "WeaponHolder");
    }

    /// <summary>
    /// The weapon hangs in the weapon holder at its origin; with no holder found it hangs on the body's root.
    /// </summary>
    public void AssignWeapon(GameObject _weapon, bool _show)
    {
        m_Weapon = _weapon;
        _weapon.transform.SetParent(m_WeaponHolder ? m_WeaponHolder : transform, false);
        _weapon.transform.localPosition = Vector3.zero;
        _weapon.transform.localRotation = Quaternion.identity;
        _weapon.SetActive(_show);
        UpdateWeaponLayerWeight();
    }
}
