/*
 * Builds an inactive "Prefabs" root holding one bare object per path the scripts load. These are
 * two enemy bodies, two weapons, an item per non-negative item ID, helmets, backpacks, armor in
 * female and male forms, the bandit camp with its art, and the offscreen camera. Make parents each
 * object under the root, names it by the last path segment and registers it by the full path. The
 * root is returned so TitleScene can give OffscreenCamManager the camera under it.
 */
using System;
using System.Linq;
using GridEditor;
using UnityEngine;
using static TitleScene;

/// <summary>
/// The project's prefabs the scripts instantiate, held inactive under "Prefabs" and registered in Resources by their paths.
/// </summary>
public static class Prefabs
{
    public static Transform Build()
    {
        Transform root = new GameObject("Prefabs").transform;
        root.gameObject.SetActive(false);

        Body("Enemies/wolf", root, FTK_enemyCombat.ID.wolfA);
        Body("Enemies/bandit", root, FTK_enemyCombat.ID.bandit);
        foreach (string weapon in new[] { "claws", "sword" })
        {
            Make<Weapon>("Weapons/" + weapon, root, typeof(MeshRenderer));
        }
        foreach (FTK_itembase.ID item in Ids<FTK_itembase.ID>())
        {
            Make<MeshRenderer>("Items/" + item, root);
        }
        // helmetNone is skipped, so no outfit object exists for it.
        foreach (FTK_customizeHelmet.ID helmet in Ids<FTK_customizeHelmet.ID>().Where(h => h != FTK_customizeHelmet.ID.helmetNone))
        {
            Make<Helmet>("Outfits/" + helmet, root, typeof(MeshRenderer));
        }
        foreach (FTK_customizeBackpack.ID backpack in Ids<FTK_customizeBackpack.ID>())
        {
            Make<MeshRenderer>("Outfits/" + backpack, root);
        }
        foreach (FTK_customizeArmor.ID armor in Ids<FTK_customizeArmor.ID>())
        {
            // Each armor ID yields two objects, for example "Outfits/<id>Female" and
            // "Outfits/<id>Male".
            Make<Armor>("Outfits/" + armor + "Female", root, typeof(SkinnedMeshRenderer));
            Make<Armor>("Outfits/" + armor + "Male", root, typeof(SkinnedMeshRenderer));
        }

        CharacterEventListener campArt = Body("Locations/banditCampArt", root, FTK_enemyCombat.ID.None);
        HideInOverworld hide = campArt.gameObject.AddComponent<HideInOverworld>();
        // The Tents child is stored on HideInOverworld and starts inactive.
        hide.m_HideInOverworld = Child("Tents", campArt.transform).gameObject;
        hide.m_HideInOverworld.SetActive(false);
        Child("LocationCam", Child("CameraRoot", campArt.transform));
        MiniHexInfo camp = Make<MiniHexInfo>("Locations/banditCamp", root);
        camp.m_MiniHexType = MiniHexInfo.MiniHexType.EnemyCamp;
        // The camp object is a separate registered object with the art attached to it.
        camp.AttachGameObject(campArt.gameObject);

        // Make returns the component, not the object, so the target node is found again by name
        // under the root.
        Make<OffscreenCamera>("OffscreenCamera", root, typeof(Camera), typeof(Colorful.Grayscale)).m_TargetTransform = Child("Target", root.Find("OffscreenCamera"));
        return root;
    }

    static T[] Ids<T>() where T : Enum
    {
        // Values whose integer form is negative are dropped. For example, an enum with None = -1,
        // a = 0 and b = 1 yields only a and b.
        return ((T[])Enum.GetValues(typeof(T))).Where(id => Convert.ToInt32(id) >= 0).ToArray();
    }

    static T Make<T>(string _path, Transform _root, params Type[] _also) where T : Component
    {
        // The object takes the last path segment as its name: "Enemies/wolf" becomes "wolf".
        GameObject go = new GameObject(_path.Split('/').Last());
        go.transform.SetParent(_root, false);
        foreach (Type t in _also)
        {
            go.AddComponent(t);
        }
        Resources.Register(_path, go);
        // If T is one of the extra types, the component already added is returned rather than a
        // second copy. Make<Weapon> with MeshRenderer adds the MeshRenderer first and then the
        // Weapon.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// A character's body: its animator with the portrait clip, its mesh, the weapon holder in the hand and the portrait camera node.
    /// </summary>
    static CharacterEventListener Body(string _path, Transform _root, FTK_enemyCombat.ID _enemy)
    {
        // The Animator comes in through the extra types, so GetComponent on the next lines finds
        // it.
        CharacterEventListener body = Make<CharacterEventListener>(_path, _root, typeof(Animator));
        body.m_EnemyID = _enemy;
        body.m_OverworldScale = 0.5f;
        body.m_Animator = body.GetComponent<Animator>();
        // The controller holds one clip named "portrait".
        body.m_Animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "portrait" } } };
        body.m_AnimRoot = Child("Root", body.transform);
        Child("Mesh", body.transform).gameObject.AddComponent<SkinnedMeshRenderer>();
        // The hierarchy runs Root/Hand/WeaponHolder under the body, with Mesh and Portrait
        // directly under it.
        Child("WeaponHolder", Child("Hand", body.m_AnimRoot));
        Child("Portrait", body.transform);
        return body;
    }
}
