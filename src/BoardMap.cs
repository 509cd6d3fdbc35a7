using System;
using GridEditor;
using Newtonsoft.Json.Linq;

/// <summary>
/// A board as its map data file holds it: the lands (one realm each) with their hexes on axial
/// coordinates, and the points of interest placed on them with their instantiation data.
/// </summary>
[Serializable]
public class BoardMap
{
    [Serializable]
    public class Hex
    {
        public int m_Q;
        public int m_R;
        public HexLand.Type m_Type = HexLand.Type.Land;
    }

    [Serializable]
    public class Land
    {
        public FTK_realm.ID m_Realm;
        public Hex[] m_Hexes = new Hex[0];
    }

    /// <summary>
    /// m_Data holds the kind's own instantiation slots: true/false, whole numbers, plain strings,
    /// "Type.Enum:Value" for an enum value and {"Type": [ints]} for a value made from ints.
    /// </summary>
    [Serializable]
    public class Place
    {
        public string m_Script;
        public MiniHexInfo.MiniHexType m_Type;
        public int m_Land;
        public int m_Hex;
        public JToken[] m_Data = new JToken[0];
    }

    public Land[] m_Lands = new Land[0];
    public Place[] m_Places = new Place[0];
}
