/*
 * Caches one design table per type. The first Get for a type loads it from Resources by the type's
 * name, and later calls return the cached object. A failed load logs an error and returns null
 * without caching, so the next call tries again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the design tables, each loaded from Resources/GridEditor/&lt;table type&gt; when first asked for.
/// </summary>
public class TableManager : MonoBehaviour
{
    private static TableManager gTableManager = null;
    public static TableManager Instance
    {
        get
        {
            if (gTableManager == null)
            {
                gTableManager = UnityEngine.Object.FindObjectOfType<TableManager>();
            }
            return gTableManager;
        }
    }

    private Dictionary<Type, object> m_Tables = new Dictionary<Type, object>();

    public T Get<T>() where T : class
    {
        object table;
        if (!m_Tables.TryGetValue(typeof(T), out table))
        {
            // For example, a table type named ItemTable loads from GridEditor/ItemTable.
            table = Resources.Load<T>("GridEditor/" + typeof(T).Name);
            if (table == null)
            {
                Debug.LogError("TableManager: no data for " + typeof(T).Name);
                return null;
            }
            m_Tables[typeof(T)] = table;
        }
        return (T)table;
    }
}
