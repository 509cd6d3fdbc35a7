using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The title scene, built in code as the saved scene would hold it.
/// </summary>
public static class TitleScene
{
    public static void Build(bool _capture = false)
    {
        SceneBuilder.Create<uiOptionsMenu>("uiOptionsMenu");
        SceneBuilder.Create<CameraCutManager>("CameraCutManager");

        CameraShakeManager shake = SceneBuilder.Create<CameraShakeManager>("MainCamera", null, typeof(Camera));
        shake.tag = "MainCamera";
        shake.m_CameraShakeLevels = new[]
        {
            new CameraShakeManager.CameraShakeInfo { m_Duration = 0.2f, m_Magnitude = 0.1f, m_Smooth = 0.2f },
            new CameraShakeManager.CameraShakeInfo { m_Duration = 0.5f, m_Magnitude = 0.3f, m_Smooth = 0.3f },
            new CameraShakeManager.CameraShakeInfo { m_Duration = 1.0f, m_Magnitude = 0.6f, m_Smooth = 0.4f },
        };
        CaptureFrame capture = shake.gameObject.AddComponent<CaptureFrame>();
        capture.m_SavePath = "Capture";
        capture.m_StartCapture = _capture;
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "..", capture.m_SavePath));

        SelectScreenCamera select = SceneBuilder.Create<SelectScreenCamera>("SelectScreenCamera", null, typeof(Camera));
        select.m_StoneHeroBases = Enumerable.Range(0, 4).Select(i => Child("StoneHeroBase" + i, select.m_TitleSet)).ToArray();
        SelectScreenCamera.DioramaType[] seasons = { SelectScreenCamera.DioramaType.Normal, SelectScreenCamera.DioramaType.Xmas, SelectScreenCamera.DioramaType.Easter };
        select.m_SeasonalDioramas = seasons.Select(s => new SelectScreenCamera.SeasonalDiorama { m_DioramaType = s, m_Transforms = new[] { Child("Diorama" + s, select.m_TitleSet) } }).ToArray();
        MeshRenderer ground = Child("Ground", select.m_TitleSet).gameObject.AddComponent<MeshRenderer>();
        ground.material = new Material { name = "GroundNormal" };
        select.m_SeasonalRenderers = new[]
        {
            new SelectScreenCamera.SeasonalRender
            {
                m_Renderer = ground,
                m_SeasonalMaterials = seasons.Select(s => new SelectScreenCamera.SeasonalMaterial { DioramaType = s, m_Material = new Material { name = "Ground" + s } }).ToArray(),
            },
        };

        SceneBuilder.Create<TableManager>("TableManager");
        SceneBuilder.Create<ContinueFSMManager>("ContinueFSMManager");
        SceneBuilder.Create<OnOffManager>("OnOffManager");
    }

    static Transform Child(string _name, Transform _parent)
    {
        Transform t = new GameObject(_name).transform;
        t.SetParent(_parent, false);
        return t;
    }
}
