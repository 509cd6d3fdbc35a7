using Rewired;
using UnityEngine;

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

    [System.NonSerialized]
    public int m_TurnIndex;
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

    public static string GetCharacterName(int _slot)
    {
        return FTKHub.Localized<Google2u.TextMisc>("STR_Player") + " " + (_slot + 1);
    }

    public void AssignPhotonID(int _photonID, AssignDevice.Type _type, int _devID = 0)
    {
        m_PhotonID = _photonID;
        m_ClaimDevice = new AssignDevice(_type, _devID);
    }

    public void CreatePlayer(int _turnIndex)
    {
        throw new System.NotImplementedException();
    }
}
