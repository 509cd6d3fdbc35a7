/*
 * Gives scene-wide access to the hub through a lazily found singleton, and offers helpers that
 * read the generated text tables, the item and enemy databases and the board's hex hierarchy.
 * EnterFahrul switches from the title set to the board and, on the master client alone, starts the
 * current character's turn on every client by RPC. Fields marked NonSerialized are filled at run
 * time by other code and are not saved with the scene.
 */
using System.Collections.Generic;
using Google2u;
using UnityEngine;

/// <summary>
/// The game's hub: the scene's shared objects and the text lookup.
/// </summary>
public class FTKHub : MonoBehaviour
{
    static FTKHub gInstance;
    public static FTKHub Instance
    {
        get
        {
            // The result is cached, and FindObjectOfType runs again only while the cache is null,
            // as before the hub exists or after it is destroyed.
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<FTKHub>();
            }
            return gInstance;
        }
    }

    public GameObject m_GuiMain;
    public GameObject m_PlayerPrefab;
    public Camera m_OverworldCamera;
    public Movement m_Movement;
    public GameObject m_DioramaObjects;
    public int m_OffscreenAA = 2;
    public CameraShakeManager m_CameraShakeManager;

    [System.NonSerialized]
    public Diorama m_ActiveDiorama;
    [System.NonSerialized]
    public TimeOfDayProperties m_TimeOfDayProperties;
    [System.NonSerialized]
    public MiniHexInfo m_StartPOI;
    [System.NonSerialized]
    public List<CharacterOverworld> m_CharacterOverworlds = new List<CharacterOverworld>();
    [System.NonSerialized]
    public System.Collections.Hashtable m_ItemIconTable = new System.Collections.Hashtable();

    public static string Localized<T>(string _key) where T : IGoogle2uDB
    {
        // Reads the static Instance property of table type T by reflection, so T must declare a
        // public static Instance for this lookup to work.
        IGoogle2uDB table = (IGoogle2uDB)typeof(T).GetProperty("Instance").GetValue(null);
        IGoogle2uRow row = table.GetGenRow(_key);
        // A missing row falls back to the key itself, so an unknown key is shown as its raw text
        // rather than failing.
        return row != null ? row._EN : _key;
    }

    public string GetItemDisplayName(GridEditor.FTK_itembase.ID _id)
    {
        // The key is built from the enum name, so the ID X looks up the row STR_X in TextItems.
        return Localized<TextItems>("STR_" + _id);
    }

    /// <summary>
    /// A copy of the item's model, parked inactive under the hub until the caller shows it.
    /// </summary>
    public Transform CreateLootDisplayObject(GridEditor.FTK_itembase.ID _id)
    {
        GameObject display = Instantiate(GridEditor.FTK_itembase.GetItemBase(_id).m_Prefab, transform);
        display.SetActive(false);
        return display.transform;
    }

    public GameObject GetEnemyPrefab(string _id)
    {
        return GridEditor.FTK_enemyCombatDB.Get(GridEditor.FTK_enemyCombat.GetEnum(_id)).m_EnemyAsset.gameObject;
    }

    public static void SetEncounterLayer(GameObject _go)
    {
        int layer = LayerMask.NameToLayer("Encounter");
        // Passing true includes inactive children, so the whole hierarchy, the root included,
        // moves to the layer.
        foreach (Transform t in _go.GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.layer = layer;
        }
    }

    public CharacterOverworld GetCharacterOverworldByFID(FTKPlayerID _id)
    {
        return m_CharacterOverworlds.Find(c => c.m_FTKPlayerID == _id);
    }

    public bool AnyDeadPlayers()
    {
        return m_CharacterOverworlds.Exists(_cow => _cow.m_WaitForRespawn);
    }

    public HexLand GetHexLand(HexLandID _id)
    {
        // The board's children are big groups, each holding small hexes; the ID's two indices pick
        // the child at each level in turn.
        return GameStart.Instance.m_Board.GetChild(_id.m_BigIndex).GetChild(_id.m_SmallIndex).GetComponent<HexLand>();
    }

    /// <summary>
    /// The title set gives way to the board: the overworld camera and the players' huds come on,
    /// the round's time of day is lit, the screen fades back in and the current character's turn
    /// begins.
    /// </summary>
    public void EnterFahrul(bool _isResuming)
    {
        SelectScreenCamera.Instance.m_TitleSet.gameObject.SetActive(false);
        SelectScreenCamera.Instance.gameObject.SetActive(false);
        m_OverworldCamera.gameObject.SetActive(true);
        m_OverworldCamera.enabled = true;
        // The time of day is derived from the round count rather than kept separately.
        m_TimeOfDayProperties.HardSetTimeOfDay(GameFlow.Instance.m_RoundCount);
        FTKUI.Instance.m_FadeScreen.alpha = 0.0f;
        FTKUI.Instance.m_FadeScreen.gameObject.SetActive(false);
        foreach (CharacterOverworld cow in m_CharacterOverworlds)
        {
            cow.m_UIPlayMainHud.gameObject.SetActive(true);
            cow.m_UIPlayMainHud.UpdateHud();
        }
        // Only the master client sends BeginTurn, and it goes to all clients including itself, so
        // each client starts the turn once.
        if (PhotonNetwork.isMasterClient)
        {
            GameFlowMC.Instance.m_PlayerCurrentTurn.GetCow().RPCAllSelf("BeginTurn", _isResuming);
        }
    }

    public void CleanupDioramaObjects(bool _keepPlayers)
    {
    }
}
