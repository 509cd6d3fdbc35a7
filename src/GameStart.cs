/*
 * Turns a BoardMap into scene objects under one Board transform. Each land's hexes become HexLand
 * objects linked to their axial neighbours, and every empty neighbour position gets a border hex.
 * Each place becomes a point of interest whose script type and data are found by reflection from
 * the map's names and JSON values. CreateGameBoard drives this whole path. The POI map data and
 * map info are computed only after every point of interest exists, and each point is initialized
 * after that, before the map is flagged ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Builds the game board when a game starts.
/// </summary>
public class GameStart : MonoBehaviour
{
    static GameStart gInstance;
    /// <summary>
    /// Looked up in the scene on first use and then cached; while none exists, each get searches
    /// again and returns null.
    /// </summary>
    public static GameStart Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<GameStart>();
            }
            return gInstance;
        }
    }

    /// <summary>
    /// The six axial (q, r) offsets of a hex's neighbours; a border hex found through offset n is
    /// turned 60 × n degrees.
    /// </summary>
    static readonly int[,] gAxialNeighbors = { { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 } };

    [NonSerialized]
    public Transform m_Board;

    public string GetUserName()
    {
        return System.Environment.UserName;
    }

    /// <summary>
    /// Converts axial coordinates to a position on the XZ plane, with 0.8660254 being √3/2: q=1,
    /// r=2 gives x = 2 × HEX_UNIT and z ≈ 1.732 × HEX_UNIT.
    /// </summary>
    public static Vector3 HexPosition(int _q, int _r)
    {
        return new Vector3((_q + _r * 0.5f) * GameLogic.HEX_UNIT, 0.0f, _r * 0.8660254f * GameLogic.HEX_UNIT);
    }

    /// <summary>
    /// Builds the board from the map data given, else from the chosen adventure's map data file:
    /// the hexes with their neighbours, the border around them and the points of interest, then
    /// marks the map ready.
    /// </summary>
    public void CreateGameBoard(BoardMap _map = null)
    {
        // A given map takes precedence; without one, the map is loaded from Resources/Maps under
        // the definition's map name. CreateGameBoardNoMap then replaces any earlier board.
        BoardMap map = _map ?? Resources.Load<BoardMap>("Maps/" + GameDefinition.Instance.m_Map);
        CreateGameBoardNoMap();

        // Cells are keyed by axial (q, r) across all lands; a later hex at the same coordinates
        // replaces the earlier one here, so only it gets linked.
        Dictionary<(int, int), HexLand> cells = new Dictionary<(int, int), HexLand>();
        for (int land = 0; land < map.m_Lands.Length; ++land)
        {
            Transform landRoot = new GameObject("Land" + land).transform;
            landRoot.SetParent(m_Board, false);
            for (int i = 0; i < map.m_Lands[land].m_Hexes.Length; ++i)
            {
                BoardMap.Hex hex = map.m_Lands[land].m_Hexes[i];
                GameObject go = new GameObject("Hex" + i);
                go.transform.SetParent(landRoot, false);
                go.transform.position = HexPosition(hex.m_Q, hex.m_R);
                HexLand hl = go.AddComponent<HexLand>();
                hl.m_ParentIndex = land;
                hl.m_Index = i;
                hl.m_Type = hex.m_Type;
                hl.m_HexInfo = go.AddComponent<HexInfo>();
                hl.m_HexInfo.m_Realm = map.m_Lands[land].m_Realm;
                go.AddComponent<SphereCollider>().enabled = false;
                cells[(hex.m_Q, hex.m_R)] = hl;
            }
        }

        List<Vector3> borderPos = new List<Vector3>();
        List<float> borderRot = new List<float>();
        // Each cell checks its six offsets: a hex found there becomes a neighbour, and an absent
        // one becomes a border position.
        foreach (KeyValuePair<(int, int), HexLand> cell in cells)
        {
            for (int n = 0; n < gAxialNeighbors.GetLength(0); ++n)
            {
                (int q, int r) near = (cell.Key.Item1 + gAxialNeighbors[n, 0], cell.Key.Item2 + gAxialNeighbors[n, 1]);
                HexLand neighbor;
                if (cells.TryGetValue(near, out neighbor))
                {
                    cell.Value.m_Neighbors.Add(neighbor);
                }
                else if (!borderPos.Contains(HexPosition(near.q, near.r)))
                {
                    // A gap touching several cells is added once and keeps the rotation of the
                    // first offset that reached it, so borderPos and borderRot stay index-aligned.
                    borderPos.Add(HexPosition(near.q, near.r));
                    borderRot.Add(60.0f * n);
                }
            }
        }
        HexGenerator.Instance.SpawnAllBorderHex(borderPos.ToArray(), borderRot.ToArray());

        List<MiniHexInfo> placed = new List<MiniHexInfo>();
        foreach (BoardMap.Place place in map.m_Places)
        {
            MiniHexInfo poi = Place(place);
            if (poi != null)
            {
                placed.Add(poi);
            }
        }

        // These calls run only after every place exists. Placed points are initialized after the
        // map info is computed, and then shops and managers are set up before m_IsMapReady is
        // raised.
        GameLogic.Instance.InitializePOIMapData();
        GameDefinition.Instance.ComputeMapInfo();
        foreach (MiniHexInfo poi in placed)
        {
            poi.Initialize();
        }
        GameLogic.Instance.m_TownManager.InitializeShops();
        GameLogic.Instance.InitializeManagers(false);
        GameFlowMC.Instance.m_IsMapReady = true;
    }

    /// <summary>
    /// A point of interest of a kind in the build, made as the network makes it: its view holds the
    /// hex, the kind and the place's own slots. A kind with no table naming its art takes the art held
    /// under Locations/&lt;kind&gt;Art, as its prefab would hold it.
    /// </summary>
    MiniHexInfo Place(BoardMap.Place _place)
    {
        // A place is skipped, returning null, when its script type or any typed value in its data
        // is not found in this assembly.
        Type script = FindType(_place.m_Script);
        object[] own = _place.m_Data.Select(DataValue).ToArray();
        if (script == null || own.Contains(null))
        {
            Debug.Log("GameStart: " + _place.m_Script + " is not in the build; not placed");
            return null;
        }
        // The instantiation data begins with false, the land index and the hex index, followed by
        // the place's own values in order. OnPhotonInstantiate is then called directly with a
        // message from the local player, with no network spawn.
        object[] data = new object[] { false, _place.m_Land, _place.m_Hex }.Concat(own).ToArray();
        GameObject go = new GameObject(_place.m_Script);
        go.AddComponent<PhotonView>().instantiationData = data;
        MiniHexInfo poi = (MiniHexInfo)go.AddComponent(script);
        poi.m_MiniHexType = _place.m_Type;
        poi.m_FollowHelper = go.AddComponent<FollowHelper>();
        poi.OnPhotonInstantiate(new PhotonMessageInfo(PhotonNetwork.player));
        GameObject art = Resources.Load<GameObject>("Locations/" + _place.m_Type + "Art");
        if (art != null)
        {
            poi.AttachGameObject(Instantiate(art));
        }
        return poi;
    }

    /// <summary>
    /// Maps one JSON value of a place to an object. Booleans and integers pass through as they are,
    /// an object {"Type":[1,2]} becomes new Type(1, 2), a string "Type:Name" becomes that enum
    /// value, and any other string stays as text. Null means the named type is not in the build.
    /// </summary>
    static object DataValue(JToken _token)
    {
        switch (_token.Type)
        {
            case JTokenType.Boolean:
                return (bool)_token;
            case JTokenType.Integer:
                return (int)_token;
            case JTokenType.Object:
                JProperty made = ((JObject)_token).Properties().First();
                Type type = FindType(made.Name);
                return type == null ? null : Activator.CreateInstance(type, made.Value.Select(v => (object)(int)v).ToArray());
            default:
                string text = (string)_token;
                int colon = text.IndexOf(':');
                if (colon < 0)
                {
                    return text;
                }
                // For example, "FTK_itembase.ID:herbRed" finds GridEditor.FTK_itembase+ID and
                // parses herbRed case-sensitively; an unknown value name throws.
                Type enumType = FindType(text.Substring(0, colon));
                return enumType == null ? null : Enum.Parse(enumType, text.Substring(colon + 1));
        }
    }

    /// <summary>
    /// Returns the first type in this assembly whose full name, with '+' read as '.', equals the
    /// name or ends with "." plus the name; every call scans all types.
    /// </summary>
    static Type FindType(string _name)
    {
        return typeof(GameStart).Assembly.GetTypes().FirstOrDefault(t => t.FullName.Replace('+', '.') == _name || t.FullName.Replace('+', '.').EndsWith("." + _name));
    }

    public void CreateGameBoardNoMap()
    {
        // Destroy takes effect at the end of the frame, so the old board lingers until then while
        // m_Board already points at the new one.
        if (m_Board != null)
        {
            Destroy(m_Board.gameObject);
        }
        m_Board = new GameObject("Board").transform;
    }
}
