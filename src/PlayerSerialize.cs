using System;

[Serializable]
public class PlayerSerialize
{
    public string m_CharacterName;
}
