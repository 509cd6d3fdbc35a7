/*
 * Holds one player slot's choices before the game starts: name, class, body type, colour indices
 * into the inspector-set palettes, ready state, claimed device and network ID. The setters change
 * a choice and refresh the class label and ready mark. SetReady also tells the start screen and
 * shows its enter button only while that screen reports all slots ready. CreatePlayer spawns the
 * slot's character over the network with these choices and asks every client to finish loading its
 * state.
 */
using GridEditor;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player slot's create panel.
/// </summary>
public class uiQuickPlayerCreate : MonoBehaviour
{
    public Color[] m_MainColorArray;
    public Color[] m_SkinColorArray;
    public Color[] m_HairColorArray;
    public FTKInputFocus m_InputFocus;
    public FTKInputFieldSelectable m_PlayerNameInput;
    public Text m_ClassName;
    public GameObject m_ReadyMark;

    [System.NonSerialized]
    public int m_TurnIndex;
    /// <summary>
    /// Stays -1 until AssignPhotonID gives the slot an ID.
    /// </summary>
    [System.NonSerialized]
    public int m_PhotonID = -1;
    [System.NonSerialized]
    public bool m_IsReady;
    [System.NonSerialized]
    public string m_SerializedData;
    [System.NonSerialized]
    public AssignDevice m_ClaimDevice = new AssignDevice(AssignDevice.Type.None);
    [System.NonSerialized]
    public Player m_RewiredPlayer;
    [System.NonSerialized]
    public FTK_playerGameStart.ID m_PlayerClass = FTK_playerGameStart.ID.blacksmith;
    [System.NonSerialized]
    public FTK_playerGameStart.SkinType m_SkinType;
    [System.NonSerialized]
    public int m_MainColor;
    [System.NonSerialized]
    public int m_SkinColor;
    [System.NonSerialized]
    public int m_HairColor;

    public static string GetCharacterName(int _slot)
    {
        // Slot numbers start at 0, so slot 0 shows as the localized player word followed by 1.
        return FTKHub.Localized<Google2u.TextMisc>("STR_Player") + " " + (_slot + 1);
    }

    public void AssignPhotonID(int _photonID, AssignDevice.Type _type, int _devID = 0)
    {
        m_PhotonID = _photonID;
        m_ClaimDevice = new AssignDevice(_type, _devID);
    }

    public void SetName(string _name)
    {
        m_PlayerNameInput.text = _name;
    }

    public void SetClass(FTK_playerGameStart.ID _class)
    {
        m_PlayerClass = _class;
        UpdateDisplay();
    }

    /// <summary>
    /// A random class, body and colours for the slot; the name stays.
    /// </summary>
    public void Randomize()
    {
        FTK_playerGameStart[] classes = FTK_playerGameStartDB.GetDB().m_Array;
        // Picks a random entry of the class table and converts its ID to the enum through
        // GetIntFromID, not through the array index.
        m_PlayerClass = (FTK_playerGameStart.ID)FTK_playerGameStartDB.GetDB().GetIntFromID(classes[Random.Range(0, classes.Length)].m_ID);
        // Integer Random.Range excludes its upper bound, so this gives only 0 or 1.
        m_SkinType = (FTK_playerGameStart.SkinType)Random.Range(0, 2);
        // Colours are kept as indices, and CreatePlayer reads them back from these same arrays.
        m_MainColor = Random.Range(0, m_MainColorArray.Length);
        m_SkinColor = Random.Range(0, m_SkinColorArray.Length);
        m_HairColor = Random.Range(0, m_HairColorArray.Length);
        UpdateDisplay();
    }

    /// <summary>
    /// Once every slot is ready, the way into the world opens.
    /// </summary>
    public void SetReady(bool _ready)
    {
        m_IsReady = _ready;
        UpdateDisplay();
        uiStartGame.Instance.OnPlayerReady();
        uiStartGame.Instance.m_EnterFahrulButton.gameObject.SetActive(uiStartGame.Instance.GetAllPlayersReady());
    }

    public void UpdateDisplay()
    {
        m_ClassName.text = FTKHub.Localized<Google2u.TextMisc>("STR_" + m_PlayerClass);
        m_ReadyMark.SetActive(m_IsReady);
    }

    /// <summary>
    /// Makes the slot's character on the start town's hex, a resumed one from its saved data; when
    /// it is made, the next slot's follows.
    /// </summary>
    public void CreatePlayer(int _turnIndex)
    {
        // A slot with saved data is resumed rather than new; both that flag and its negation go
        // into the spawn data.
        bool resumed = !string.IsNullOrEmpty(m_SerializedData);
        HexLand start = FTKHub.Instance.m_StartPOI.m_HexLand;
        // Whoever reads the spawn data sees only this array, so adding or reordering entries
        // changes what each position holds.
        GameObject go = PhotonNetwork.Instantiate(FTKHub.Instance.m_PlayerPrefab.name, Vector3.zero, Quaternion.identity, 0, new object[]
        {
            resumed,
            _turnIndex,
            m_PhotonID,
            m_PlayerNameInput.text,
            m_PlayerClass,
            start.m_ParentIndex,
            start.m_Index,
            m_MainColorArray[m_MainColor],
            m_SkinColorArray[m_SkinColor],
            m_HairColorArray[m_HairColor],
            !resumed,
            m_SkinType,
            FTK_customizeHelmet.ID.None,
            FTK_customizeBackpack.ID.None,
            FTK_customizeArmor.ID.None
        });
        if (resumed)
        {
            // Only a resumed character loads saved state. Every character then gets the done calls
            // on its stats and overworld parts, and the start screen is told that this slot is
            // made.
            go.GetComponent<CharacterStats>().RPCAllSelf("StateDataDeserialize", m_SerializedData);
        }
        go.GetComponent<CharacterStats>().RPCAllSelf("StateDataDeserializeDone", null);
        go.GetComponent<CharacterOverworld>().RPCAllSelf("StateDataDeserializeDone", null);
        uiStartGame.Instance.RPCAllSelf("CreatePlayerFinishedRPC", null);
    }
}
