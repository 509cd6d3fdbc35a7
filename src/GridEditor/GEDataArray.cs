/*
 * Keeps a table's rows in m_Array and indexes them lazily. The first lookup runs each row's m_ID
 * through the subclass's GetIntFromID and fills a dictionary that every later lookup reuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GridEditor
{
    /// <summary>
    /// A design table: the rows of its data file, each keyed by the integer GetIntFromID gives its
    /// m_ID.
    /// </summary>
    public abstract class GEDataArray<T> : ScriptableObject where T : GEDataBase
    {
        public T[] m_Array;

        /// <summary>
        /// The index is built once and never refreshed, so rows added to m_Array after the first
        /// lookup are not seen.
        /// </summary>
        private Dictionary<int, T> m_Entries;

        public abstract int GetIntFromID(string _id);

        public bool IsContainInt(int _id)
        {
            return GetEntries().ContainsKey(_id);
        }

        public T GetEntryByInt(int _id)
        {
            T entry;
            if (!GetEntries().TryGetValue(_id, out entry))
            {
                throw new ArgumentException(_id + " is not a key of " + GetType().Name);
            }
            return entry;
        }

        private Dictionary<int, T> GetEntries()
        {
            if (m_Entries == null)
            {
                m_Entries = new Dictionary<int, T>();
                foreach (T entry in m_Array)
                {
                    // Indexer assignment lets a later row replace an earlier one that has the same
                    // key, so two ids that both parse to 3 leave only the second row.
                    m_Entries[GetIntFromID(entry.m_ID)] = entry;
                }
            }
            return m_Entries;
        }
    }
}
