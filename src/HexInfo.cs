/*
 * Tags a hex with its realm, and the default value, 0, is Plains.
 */
using UnityEngine;

public class HexInfo : MonoBehaviour
{
    public GridEditor.FTK_realm.ID m_Realm;
}
