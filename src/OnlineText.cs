/*
 * Describes display text by what it refers to instead of its finished words, so each multiplayer
 * client can build it from its own localization and game state. An OnlineText holds Data parts and
 * a FormatType that says how to join them. Each Data resolves to a string through a localization
 * table, a hex land's point of interest or realm, an item, a character or a game message.
 * Serialize and Deserialize turn the whole text into a flat Photon byte array and back, and
 * GetText produces the final string.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using GridEditor;
using UnityEngine;
using Google2u;

/// <summary>
/// Used for any strings that might be different between MP clients
/// </summary>
public class OnlineText
{
	/// <summary>
	/// Written into serialized text as an int, so these numeric values must match on every client.
	/// </summary>
	public enum FormatType
	{
		None = 0,
		Format = 1,
		FormatItalic = 2,
		PortraitMessageObjective = 3,
		QuestParam = 4,
	}
    /// <summary>Each one is a string that can be built</summary>
    public class Data
    {

        /// <summary>what kind type of string is this</summary>
        public enum Type
        {
			/// <summary>
			/// Also written as an int, as is LocTable, so the numbers must match across clients.
			/// </summary>
			None = 0,
			POIDisplay = 1,
			POIDLocked = 2,
			RealmDisplay = 3,
			DevoteSanctum = 4,
			TributeStoneHero = 5,
			ItemDisplay = 6,
			CharacterName = 7,
			CharacterNameGained = 8,
			LastChaos = 9,
			QuestHasFailed = 10,
        }

        public enum LocTable
        {
			None = 0,
			TextMisc = 1,
			TextItem = 2,
			TextCharacters = 3,
			TextMenu = 4,
        }
        /// <summary>
        /// what kind type of string is this, using Enum Type
        /// </summary>
        public Type m_Type;

        /// <summary>
        /// Read only when m_Type is None, to choose the table that m_StrID is looked up in;
        /// LocTable.None shows the string unchanged.
        /// </summary>
        public LocTable m_LocTable = LocTable.TextMisc;
        /// <summary>
        /// Whether the text is wrapped as key info rich text
        /// </summary>
        public bool m_KeyInfoRichText;

		// -- using depending on type
		public string m_StrID = string.Empty;
		/// <summary>
		/// Only the field that matches m_Type is used or serialized, and the others keep these
		/// defaults on the receiving side.
		/// </summary>
		public HexLandID m_HexLand = null;
		public FTK_itembase.ID m_ItemID = FTK_itembase.ID.None;
		public FTKPlayerID m_PlayerID = FTKPlayerID.DefaultEnemy;

        /// <summary>
        /// Used by Deserialize, which fills in every field.
        /// </summary>
        public Data()
        {
        }

        /// <summary>
        /// A plain string part: with m_Type None, GetText looks _str up in the table _loc.
        /// </summary>
        public Data(string _str, bool _keyInfoRT = false, LocTable _loc = LocTable.TextMisc)
        {
            m_LocTable = _loc;
            m_Type = Type.None;
            m_KeyInfoRichText = _keyInfoRT;
            m_StrID = _str;
        }

        public Data(Type _type, object _obj, bool _keyInfoRT = false, LocTable _loc = LocTable.TextMisc)
        {
            m_LocTable = _loc;
            m_Type = _type;
            m_KeyInfoRichText = _keyInfoRT;

            // Casts _obj into the field for the type, and an object of another type makes the cast
            // throw. LastChaos and QuestHasFailed ignore _obj.
            switch(m_Type)
            {
			case Type.None:
                m_StrID = (string)_obj;
				break;

			case Type.POIDisplay:
			case Type.POIDLocked:
			case Type.RealmDisplay:
			case Type.DevoteSanctum:
			case Type.TributeStoneHero:
                m_HexLand = (HexLandID)_obj;
				break;

			case Type.ItemDisplay:
                m_ItemID = (FTK_itembase.ID)_obj;
				break;

			case Type.CharacterName:
			case Type.CharacterNameGained:
                m_PlayerID = (FTKPlayerID)_obj;
				break;
            }
        }
        /// <summary>
        /// gets the text of the current instance
        /// </summary>
        public string GetText()
        {
            string text = string.Empty;
            // Each type reads state on the calling client at the time of the call, so the result
            // can differ between clients and between calls.
            switch(m_Type)
            {
			case Type.None:
                text = GetLocText(m_LocTable, m_StrID);
				break;

			case Type.POIDisplay:
                text = m_HexLand.GetHexLand().GetPOI().GetPOIDisplayValue();
				break;

			case Type.POIDLocked:
                text = m_HexLand.GetHexLand().GetPOI().GetPoiLockedDisplayString();
				break;

			case Type.DevoteSanctum:
                // The cast throws if the hex's point of interest is not a sanctum;
                // TributeStoneHero has the same requirement for a stone hero.
                MiniHexSanctum sanctum = (MiniHexSanctum)m_HexLand.GetHexLand().GetPOI();
                text = MiniHexSanctum.GetModDisplay(sanctum.m_ID, sanctum.m_Grand, false);
				break;

			case Type.TributeStoneHero:
                MiniHexStoneHero stoneHero = (MiniHexStoneHero)m_HexLand.GetHexLand().GetPOI();
                text = MiniHexStoneHero.GetTributeRewardString(stoneHero.m_StoneHeroType, m_HexLand.GetHexLand().GetRealm());
				break;

			case Type.RealmDisplay:
                text = m_HexLand.GetHexLand().GetRealmDisplayValue();
				break;

			case Type.ItemDisplay:
                text = FTKHub.Instance.GetItemDisplayName(m_ItemID);
				break;

			case Type.CharacterName:
                text = m_PlayerID.GetCow().m_CharacterStats.m_CharacterName;
				break;

			case Type.CharacterNameGained:
                // The localized phrase is used as a format string with the character name as its
                // only argument.
                string youHaveGained = FTKHub.Localized<TextMisc>(FTK.TextMisc.STR_YouHaveGained);
                text = string.Format(youHaveGained, m_PlayerID.GetCow().m_CharacterStats.m_CharacterName);
				break;

			case Type.LastChaos:
                text = GameDefinition.Instance.GetLastChaosWarning();
				break;

			case Type.QuestHasFailed:
                text = GameDefinition.Instance.GetQuestHasFailedMsg();
				break;
            }

            // Wrapping in the story quest colour happens after any type has been resolved.
            if(m_KeyInfoRichText)
            {
                text = FTKUI.GetKeyInfoRichText((Color32)VisualParams.Instance.m_ColorTints.m_StoryQuestColor, true, text);
            }
            return text;
        }

        private static string GetLocText(LocTable _locTable, string _str)
        {
            switch(_locTable)
            {
            case LocTable.None: return _str;
            case LocTable.TextMisc: return FTKHub.Localized<TextMisc>(_str);
            case LocTable.TextItem: return FTKHub.Localized<TextItems>(_str);
            case LocTable.TextCharacters: return FTKHub.Localized<TextCharacters>(_str);
            case LocTable.TextMenu: return FTKHub.Localized<TextMenu>(_str);
            // An unknown table value is logged and the raw string returned.
            default:
                Debug.LogError("Error GetLocText " + _str);
                return _str;
            }
        }
        /// <summary>
        /// Writes a 4-byte length prefix, then the already serialized string bytes, and moves the
        /// offset past both.
        /// </summary>
        private static void SerializeString(byte[] _bytes, byte[] _strBytes, ref int _offset)
        {
            Protocol.Serialize(_strBytes.Length, _bytes, ref _offset);
            Array.Copy(_strBytes, 0, _bytes, _offset, _strBytes.Length);
            _offset = _offset + _strBytes.Length;
        }
        private static string DeserializeString(byte[] _bytes, ref int _offset)
        {
            int nLen;
            Protocol.Deserialize(out nLen, _bytes, ref _offset);
            // A negative length, or one longer than the bytes left, throws instead of reading past
            // the array. Example: with 20 bytes left after the prefix, lengths 0 to 20 pass.
            if(nLen < 0 || nLen > _bytes.Length - _offset)
            {
                throw new ArgumentOutOfRangeException("nLen", "String length " + nLen + " exceeds the available data");
            }
            byte[] targetStr = new byte[nLen];
            System.Array.Copy(_bytes, _offset, targetStr, 0, nLen);
            _offset = _offset + nLen;

            // The bytes are Photon's own serialized string, so Protocol.Deserialize turns them
            // back into a string.
            string str = (string)Protocol.Deserialize(targetStr);
            return str;
        }

        /// <summary>
        /// Builds only the type-specific payload, and Serialize adds the header. LastChaos and
        /// QuestHasFailed have no payload and return null.
        /// </summary>
        private byte[] SerializeFormatData()
        {
            int nOffset = 0;
            switch(m_Type)
            {
			case Type.None:
                {
                    // Sized for the 4-byte prefix plus the string bytes. Example: a string that
                    // serializes to 12 bytes gives a 16-byte payload.
                    byte[] strBytes = Protocol.Serialize(m_StrID);
                    byte[] retValue = new byte[4 + strBytes.Length];
                    SerializeString(retValue, strBytes, ref nOffset);
                    return retValue;
                }
			case Type.POIDisplay:
			case Type.POIDLocked:
			case Type.RealmDisplay:
			case Type.DevoteSanctum:
			case Type.TributeStoneHero:
                return HexLandID.Serialize(m_HexLand);

			case Type.ItemDisplay:
                {
                    byte[] retValue = new byte[4];
                    Protocol.Serialize((int)m_ItemID, retValue, ref nOffset);

                    return retValue;
                }
			case Type.CharacterName:
			case Type.CharacterNameGained:
                return FTKPlayerID.Serialize(m_PlayerID);
            }
            return null;
        }

        /// <summary>
        /// Reads the payload in the per-type layout that SerializeFormatData wrote, starting at
        /// _offset.
        /// </summary>
        private void DeserializeFormatData(byte[] _bytes, ref int _offset)
        {
            switch(m_Type)
            {
			case Type.None:
                m_StrID = DeserializeString(_bytes, ref _offset);
				break;

			case Type.POIDisplay:
			case Type.POIDLocked:
			case Type.RealmDisplay:
			case Type.DevoteSanctum:
			case Type.TributeStoneHero:
                m_HexLand = (HexLandID)HexLandID.Deserialize(_bytes, ref _offset);
				break;

			case Type.ItemDisplay:
				{
					int iTemp = 0;
					Protocol.Deserialize(out iTemp, _bytes, ref _offset);
					m_ItemID = (FTK_itembase.ID)iTemp;
				}

				break;

			case Type.CharacterName:
			case Type.CharacterNameGained:
				m_PlayerID = (FTKPlayerID)FTKPlayerID.Deserialize(_bytes, ref _offset);
				break;
            }
        }

        /// <summary>
        /// Layout is the type as an int, the table as an int, the rich-text flag as a 2-byte short,
        /// then the payload; 4 + 4 + 2 makes the 10-byte header. Example: an ItemDisplay part takes
        /// 10 + 4 = 14 bytes.
        /// </summary>
        public byte[] Serialize()
        {
            byte[] bytes = SerializeFormatData();
            byte[] retValue = new byte[10 + (bytes == null ? 0 : bytes.Length)];
            int nOffset = 0;
            Protocol.Serialize((int)m_Type, retValue, ref nOffset);
            Protocol.Serialize((int)m_LocTable, retValue, ref nOffset);
            Protocol.Serialize(m_KeyInfoRichText ? (short)1 : (short)0, retValue, ref nOffset);
            // A part without a payload is just the header.
            if(bytes != null)
            {
                Array.Copy(bytes, 0, retValue, nOffset, bytes.Length);
            }
            return retValue;
        }

        /// <summary>
        /// Reads the header in the order Serialize wrote it; m_Type has to be set first because
        /// DeserializeFormatData chooses the payload layout from it.
        /// </summary>
        public void Deserialize(byte[] _bytes, ref int _offset)
        {
            int iTemp = 0;
            Protocol.Deserialize(out iTemp, _bytes, ref _offset);
            m_Type = (Type)iTemp;
            Protocol.Deserialize(out iTemp, _bytes, ref _offset);
            m_LocTable = (LocTable)iTemp;
            short sTemp = 0;
            Protocol.Deserialize(out sTemp, _bytes, ref _offset);
            m_KeyInfoRichText = sTemp != 0;

            DeserializeFormatData(_bytes, ref _offset);
        }
    }

    /// <summary>how to format the strings</summary>
    public FormatType m_FormatType;
    /// <summary>
    /// Read only by FormatType.QuestParam, as the key into the quest table.
    /// </summary>
    public int m_ExtraID = 0;

    /// <summary>the strings</summary>
    public Data[] m_Data;

    public OnlineText()
    {
    }

    public OnlineText(string _str, FormatType _format = FormatType.None, int _extraID = 0)
    {
        m_FormatType = _format;
        m_ExtraID = _extraID;
        m_Data = new Data[]
            {
                new Data(_str)
            };
    }
    public OnlineText(Data _data, FormatType _format = FormatType.None, int _extraID = 0)
    {
        m_FormatType = _format;
        m_ExtraID = _extraID;
        m_Data = new Data[]
            {
                _data
            };
    }

    /// <summary>
    /// Two- and three-part texts default to Format and leave m_ExtraID at 0.
    /// </summary>
    public OnlineText(Data _data0, Data _data1, FormatType _format = FormatType.Format)
    {
        m_FormatType = _format;
        m_Data = new Data[]
            {
                _data0,
                _data1
            };
    }

    public OnlineText(Data _data0, Data _data1, Data _data2, FormatType _format = FormatType.Format)
    {
        m_FormatType = _format;
        m_Data = new Data[]
            {
                _data0,
                _data1,
                _data2
            };
    }
    /// <summary>
    /// Get The String
    /// </summary>
    public string GetText()
    {
        // -- MP: need to serialized the string and send it over
        if( GameLogic.Instance.IsMultiplayer() )
        {
            return FormatText();
        }

        // -- not supposed to serialized in SP
        // -- emulate it by serialized if Dev Build
        if( FTKVersion.Instance.m_IsDevelopment )
        {
            // A single-player development build sends the text through a serialize and deserialize
            // round trip first, so errors in the byte layout show up without a second client.
            byte[] bytes = OnlineText.Serialize(this);
            OnlineText serializeVersion = (OnlineText)OnlineText.Deserialize(bytes);
            return serializeVersion.FormatText();
        }
        else
        {
            return FormatText();
        }
    }

    private string FormatText()
    {
        switch(m_FormatType)
        {
        case FormatType.None:
            {
                // None shows only the first part, and any further parts are ignored.
                return m_Data[0].GetText();
            }
        case FormatType.Format:
        case FormatType.FormatItalic:
            {
                string formattedString = string.Empty;
                // Exactly two parts give one format argument. Any other count reads three parts,
                // so the array must then hold at least three. Example: parts resolving to "Gained
                // {0}" and "Gold" give "Gained Gold".
                if(m_Data.Length == 2)
                {
                    formattedString = string.Format(m_Data[0].GetText(), m_Data[1].GetText());
                }
                else
                {
                    formattedString = string.Format(m_Data[0].GetText(), m_Data[1].GetText(), m_Data[2].GetText());
                }


                if(m_FormatType == FormatType.FormatItalic)
                {
                    // The italic form also ends with a newline.
                    return "<i>" + formattedString + "</i>\n";
                }
                return formattedString;
            }
        case FormatType.PortraitMessageObjective:
            {
                string portraitText = FTKUI.GetPortraitMessageObjectiveString(m_Data[0].GetText(), m_Data[1].GetText(), m_Data[2].GetText());
                return portraitText;
            }
        case FormatType.QuestParam:
            {
                // m_ExtraID picks the quest whose message parameters fill the placeholders in the
                // first part.
                Quest quest = GameLogic.Instance.m_QuestTable[m_ExtraID];
                return string.Format(m_Data[0].GetText(), quest.m_MessageParams);
            }
        }
        // Any other format value gives an empty string.
        return string.Empty;
    }

    /// <summary>
    /// Layout is the format type, the extra ID and the part count as 4-byte ints, 12 bytes in all,
    /// then each part's bytes back to back. Example: one Type.None part whose string serializes to
    /// 8 bytes makes 12 + 10 + 4 + 8 = 34 bytes.
    /// </summary>
    public static byte[] Serialize(System.Object _obj)
    {
        OnlineText onlineText = (OnlineText)_obj;
        List<byte[]> dataBytesList = new List<byte[]>();
        int nDataLen = 0;
        foreach (OnlineText.Data data in onlineText.m_Data)
        {
            byte[] dataBytes = data.Serialize();
            dataBytesList.Add(dataBytes);
            nDataLen += dataBytes.Length;
        }

        // Sized from the part lengths gathered above, so the copy loop never needs to resize.
        byte[] retValue = new byte[12 + nDataLen];
        int nOffset = 0;
        Protocol.Serialize((int)onlineText.m_FormatType, retValue, ref nOffset);
        Protocol.Serialize(onlineText.m_ExtraID, retValue, ref nOffset);
        Protocol.Serialize(dataBytesList.Count, retValue, ref nOffset);
        foreach (byte[] bytes in dataBytesList)
        {
            Array.Copy(bytes, 0, retValue, nOffset, bytes.Length);
            nOffset += bytes.Length;
        }

        return retValue;
    }

    public static System.Object Deserialize(byte[] _bytes)
    {
        // Built empty and filled field by field in the order Serialize wrote them.
        OnlineText retOnlineText = new OnlineText();

        int iTemp = 0;
        int nOffset = 0;
        Protocol.Deserialize(out iTemp, _bytes, ref nOffset);
        retOnlineText.m_FormatType = (OnlineText.FormatType)iTemp;
        Protocol.Deserialize(out retOnlineText.m_ExtraID, _bytes, ref nOffset);
        
        int nDataCount;
        // Example: a 34-byte array leaves 22 bytes after the 12-byte header, so the check below
        // lets through at most 2 parts.
        Protocol.Deserialize(out nDataCount, _bytes, ref nOffset);
        // -- each serialized Data holds at least a 10 byte header
        if(nDataCount < 0 || nDataCount > (_bytes.Length - nOffset) / 10)
        {
            throw new ArgumentOutOfRangeException("nDataCount", "Data count " + nDataCount + " exceeds the available data");
        }
        retOnlineText.m_Data = new Data[nDataCount];
        // Parts are read in order from one running offset, so each part starts where the previous
        // part's read left nOffset.
        for(iTemp = 0; iTemp < nDataCount; ++iTemp)
        {
            retOnlineText.m_Data[iTemp] = new Data();
            retOnlineText.m_Data[iTemp].Deserialize(_bytes, ref nOffset);
        }
        return retOnlineText;
    }

}
