/*
 * Checks the offscreen camera that renders locations, characters and items into textures, and also
 * the bestiary setup and outfit asset lookups. The constructor reloads the title scene before each
 * test. Shell commands reach the camera by its path under the manager. SetTargetObject places a
 * prefab before the camera with a mode and display layer, StopStream removes it, and Snapshot
 * fills a given texture and leaves no target behind.
 */
using System.IO;
using System.Linq;
using GridEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PicturesTests
{
    /// <summary>
    /// Path of the cloned camera object under its manager, as the shell commands address it.
    /// </summary>
    const string c_Cam = "OffscreenCamManager/OffscreenCamera(Clone)";

    public PicturesTests()
    {
        Scene.Title();
    }

    static GameObject Target(OffscreenCamera _cam)
    {
        return _cam.m_TargetObject;
    }

    [Fact]
    public void OffscreenCameraShowsALocationACharacterAndAnItemAndSnapshotsAtTheAskedSize()
    {
        OffscreenCamera cam = OffscreenCamManager.Instance.GetOSC("Enemy", 256, 256);
        // GetOSC returns the same camera for the same key and size, and a different one when the
        // size changes.
        Assert.Same(cam, OffscreenCamManager.Instance.GetOSC("Enemy", 256, 256));
        Assert.NotSame(cam, OffscreenCamManager.Instance.GetOSC("Enemy", 128, 128));

        // The location prefab is placed two levels under the camera, with its tents shown and its
        // mesh on the Encounter layer.
        new Shell().Execute(c_Cam + "#0 SetTargetObject Prefabs/banditCamp LocationCam Encounter");
        GameObject camp = Target(cam);
        Assert.Equal("banditCampArt(Clone)", camp.name);
        Assert.Same(cam.transform, camp.transform.parent.parent);
        Assert.True(camp.transform.Find("Tents").gameObject.activeSelf);
        Assert.Equal(LayerMask.NameToLayer("Encounter"), camp.transform.Find("Mesh").gameObject.layer);

        RawImage image = new GameObject("Preview").AddComponent<RawImage>();
        // The stream is the camera's own render texture at the requested 256 width, also set as
        // the Camera's target.
        image.texture = cam.StartRenderStream(image);
        Assert.Same(cam.m_RenderTexture, image.texture);
        Assert.Equal(256, image.texture.width);
        Assert.Same(image.texture, cam.GetComponent<Camera>().targetTexture);
        new Shell().Execute(c_Cam + "#0 StopStream");
        // Stopping destroys the placed object, which Unity's == reports as null, and ends
        // rendering.
        Assert.True(camp == null && !cam.m_IsRendering);

        // In Portrait mode a character gets a listener linked back to this camera, an animator
        // that keeps animating when culled, and the Portrait state.
        new Shell().Execute(c_Cam + "#0 SetTargetObject Prefabs/bandit Portrait Encounter 0 true");
        CharacterEventListener bandit = Target(cam).GetComponent<CharacterEventListener>();
        Assert.Equal("bandit", bandit.name);
        Assert.Same(cam, bandit.m_OffscreenCamera);
        Assert.Equal(AnimatorCullingMode.AlwaysAnimate, bandit.m_Animator.cullingMode);
        Assert.True(bandit.m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Portrait"));
        cam.StopStream();

        // A nested prefab path with a final false still gets a target, and StopStream destroys it.
        new Shell().Execute(c_Cam + "#0 SetTargetObject Prefabs/banditCamp/banditCampArt EncounterCam Encounter 0 false");
        GameObject unplaced = Target(cam);
        new Shell().Execute(c_Cam + "#0 StopStream");
        Assert.True(unplaced == null);

        // An item ID alone is placed under the target transform, which is left empty after
        // StopStream.
        new Shell().Execute(c_Cam + "#0 SetTargetObject conPrismaticFish");
        Assert.Same(cam.m_TargetTransform, Target(cam).transform.parent);
        new Shell().Execute(c_Cam + "#0 StopStream");
        Assert.Empty(cam.m_TargetTransform.Cast<Transform>());

        Texture2D shot = new Texture2D(64, 32);
        // Snapshot keeps the texture's 64 by 32 size. The encoded PNG's header gives 64 × 32 =
        // 2048 pixels, and afterwards no target remains.
        cam.Snapshot(FTK_enemyCombatDB.Get(FTK_enemyCombat.ID.wolfA), shot, "Portrait", null, CharacterEventListener.DisplayLayer.Encounter, 0, true);
        Assert.Equal((64, 32), (shot.width, shot.height));
        Assert.Equal(64 * 32, PngPixels(shot.EncodeToPNG()));
        Assert.Null(Target(cam));
    }

    [Fact]
    public void EveryItemRowShowsItsModelBeforeTheCamera()
    {
        OffscreenCamera cam = OffscreenCamManager.Instance.GetOSC("Item", 64, 64);
        // The item and weapon tables are joined, and each ID must place a model named after it,
        // for example 'conPrismaticFish(Clone)'.
        foreach (string id in FTK_itemsDB.GetDB().m_Array.Concat<FTK_itembase>(FTK_weaponStats2DB.GetDB().m_Array).Select(i => i.m_ID))
        {
            new Shell().Execute(c_Cam + " SetTargetObject " + id);
            Assert.Equal(id + "(Clone)", Target(cam).name);
            cam.StopStream();
        }
    }

    /// <summary>
    /// Reads a PNG's width and height from its IHDR chunk: after the 8-byte signature, the 4-byte
    /// length and the 4-byte type, width is the big-endian int at 16 and height is the one at 20.
    /// Returns their product.
    /// </summary>
    static int PngPixels(byte[] _png)
    {
        int Int(int _at) => (_png[_at] << 24) | (_png[_at + 1] << 16) | (_png[_at + 2] << 8) | _png[_at + 3];
        return Int(16) * Int(20);
    }

    [Fact]
    public void BestiaryReadsTheListRetryingWithATheSetsUpEachEnemyWithItsWeapon()
    {
        // A temporary folder copies the project layout so that the list file sits at its relative
        // path. The working directory is switched there and restored in finally, even if Process
        // throws.
        string root = Path.Combine(Path.GetTempPath(), "ftk-tests", Path.GetRandomFileName());
        string dir = Path.Combine(root, "Assets", "code", "Tools", "BestiaryScreenshot");
        Directory.CreateDirectory(dir);
        File.WriteAllLines(Path.Combine(dir, "ScreenShotList.txt"), new[] { "wolf", "dragon", "bandit" });
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(root);
        try
        {
            new Shell().Execute("ProcessBestiary Process");
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
        ProcessBestiary bestiary = Object.FindObjectOfType<ProcessBestiary>();
        // 'wolf' maps to wolfA, 'dragon' to None and 'bandit' to bandit, kept in file order.
        Assert.Equal(new[] { FTK_enemyCombat.ID.wolfA, FTK_enemyCombat.ID.None, FTK_enemyCombat.ID.bandit }, bestiary.m_Info.m_List.Select(i => i.m_Enemy));

        // Three calls move the index to 3. The None entry poses nothing, so two root-level
        // characters stand at the origin, each holding its weapon under WeaponHolder.
        new Shell().Execute("ProcessBestiary SetupNext");
        new Shell().Execute("ProcessBestiary SetupNext");
        new Shell().Execute("ProcessBestiary SetupNext");
        Assert.Equal(3, bestiary.m_Index);
        CharacterEventListener[] posed = Object.FindObjectsOfType<CharacterEventListener>().Where(c => c.transform.parent == null).ToArray();
        Assert.Equal(new[] { "wolf(Clone)", "bandit(Clone)" }, posed.Select(c => c.name));
        Assert.Equal(new[] { "claws(Clone)", "sword(Clone)" }, posed.Select(c => c.GetComponentInChildren<Weapon>().name));
        Assert.All(posed, c => Assert.Equal("WeaponHolder", c.GetComponentInChildren<Weapon>().transform.parent.name));
        Assert.All(posed, c => Assert.Equal(Vector3.zero, c.transform.position));
    }

    [Fact]
    public void CustomOutfitGivesTheTableAssetsAndNothingForNone()
    {
        // Each ID loads the asset with the same name from Outfits, and armor comes as female and
        // male variants. helmetNone and the other fields' defaults give null for every part.
        CustomOutfit outfit = new CustomOutfit { m_HelmetID = FTK_customizeHelmet.ID.helmetMoose, m_BackpackID = FTK_customizeBackpack.ID.backpackPelt, m_ArmorID = FTK_customizeArmor.ID.noble };
        Assert.Same(Resources.Load<Helmet>("Outfits/helmetMoose"), outfit.GetHelmet());
        Assert.Same(Resources.Load<GameObject>("Outfits/backpackPelt"), outfit.GetBackpack());
        Assert.Equal(("nobleFemale", "nobleMale"), (outfit.GetFemaleArmor().name, outfit.GetMaleArmor().name));

        CustomOutfit none = new CustomOutfit { m_HelmetID = FTK_customizeHelmet.ID.helmetNone };
        Assert.Null(none.GetHelmet());
        Assert.Null(none.GetBackpack());
        Assert.Null(none.GetFemaleArmor());
        Assert.Null(none.GetMaleArmor());
    }
}
