/*
 * Sets up the select-screen scene around its camera for the title screen or the end of a game. It
 * shows one seasonal set of diorama objects, swaps renderer materials by season, and shows one
 * stone hero base per player. The singleton is assigned in InitializeSingleton, or found on first
 * access to Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectScreenCamera : MonoBehaviour, OnOffManager.ISingleton
{
    [System.Serializable]
    public class SeasonalDiorama
    {
        public DioramaType m_DioramaType;
        public Transform[] m_Transforms;
        /// <summary>
        /// Shows or hides every transform in this diorama set together.
        /// </summary>
        public void SetEnable(bool _b)
        {
            foreach (Transform t in m_Transforms)
            {
                t.gameObject.SetActive(_b);
            }
        }
    }
    [System.Serializable]
    public class SeasonalMaterial
    {
        public DioramaType DioramaType;
        public Material m_Material;
    }
    [System.Serializable]
    public class SeasonalRender
    {
        public Renderer m_Renderer;
        public SeasonalMaterial[] m_SeasonalMaterials;
        /// <summary>
        /// Every entry matching the season is applied, so the last match wins; with no match the
        /// material stays as it was.
        /// </summary>
        public void Set(DioramaType _season)
        {
            foreach (SeasonalMaterial sm in m_SeasonalMaterials)
            {
                if (sm.DioramaType == _season)
                {
                    m_Renderer.material = sm.m_Material;
                }
            }
        }
    }
    //Singleton
    static SelectScreenCamera gInstance;
    public static SelectScreenCamera Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = GameObject.FindObjectOfType<SelectScreenCamera>();
            }
            return gInstance;
        }
    }


    public Transform[] m_PlayerTargets;


    public Transform m_TitleSet;
    public Transform[] m_StoneHeroesTargets;
    public Transform[] m_StoneHeroBases;
    public Transform m_HideInStoneHero;

    public SeasonalDiorama[] m_SeasonalDioramas;
    public SeasonalRender[] m_SeasonalRenderers;

    [System.NonSerialized]
    public Camera m_Camera;


    /// <summary>
    /// Sets the static instance and caches the Camera on this object; m_Camera stays null until
    /// this runs.
    /// </summary>
    public void InitializeSingleton()
    {
        gInstance = this;
        m_Camera = GetComponent<Camera>();
    }

    public enum DioramaType
    {
        Normal, Xmas, Easter,
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    /// <summary>
    /// All stone hero bases are hidden and m_HideInStoneHero is shown; only the dioramas of
    /// _dioType are enabled.
    /// </summary>
    public void SetForTitle(DioramaType _dioType)
    {
        foreach (Transform t in m_StoneHeroBases)
        {
            t.gameObject.SetActive(false);
        }

        m_HideInStoneHero.gameObject.SetActive(true);

        foreach (SeasonalDiorama sd in m_SeasonalDioramas)
        {
            sd.SetEnable(sd.m_DioramaType == _dioType);
        }

        foreach (SeasonalRender sr in m_SeasonalRenderers)
        {
            sr.Set(_dioType);
        }
    }

    /// <summary>
    /// Only the first _numberOfPlayers bases in array order are shown, e.g. 2 players out of 4
    /// bases shows indexes 0 and 1. Seasonal dioramas are left untouched here, while renderers go
    /// back to Normal.
    /// </summary>
    public void SetForEndGame(int _numberOfPlayers)
    {
        int n = 0;
        foreach (Transform t in m_StoneHeroBases)
        {
            t.gameObject.SetActive(n < _numberOfPlayers);
            n++;
        }

        m_HideInStoneHero.gameObject.SetActive(false);
        foreach (SeasonalRender sr in m_SeasonalRenderers)
        {
            sr.Set(DioramaType.Normal);
        }
    }
}
