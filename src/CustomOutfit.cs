/*
 * Sets a character's outfit as three IDs and resolves each one through its database on demand. The
 * armor ID supplies both a female and a male variant.
 */
using GridEditor;
using UnityEngine;

[System.Serializable]
public class CustomOutfit
{
    public FTK_customizeHelmet.ID m_HelmetID = FTK_customizeHelmet.ID.None;
    public FTK_customizeBackpack.ID m_BackpackID = FTK_customizeBackpack.ID.None;
    public FTK_customizeArmor.ID m_ArmorID = FTK_customizeArmor.ID.None;

    public Helmet GetHelmet()
    {
        // Each getter runs a fresh database lookup with the stored ID, including the None default.
        return FTK_customizeHelmetDB.Get(m_HelmetID).m_Helmet;
    }

    public GameObject GetBackpack()
    {
        return FTK_customizeBackpackDB.Get(m_BackpackID).m_Backpack;
    }

    public Armor GetFemaleArmor()
    {
        return FTK_customizeArmorDB.Get(m_ArmorID).m_Female;
    }

    public Armor GetMaleArmor()
    {
        return FTK_customizeArmorDB.Get(m_ArmorID).m_Male;
    }
}
