/*
 * Holds a theme index and caches its Transform; Tex searches DataManager's theme table on every
 * read and gives the first matching entry's UI texture, or null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThemaObject : MonoBehaviour
{
    public int m_idx;
    [HideInInspector]
    public Transform m_transform;

    public Texture Tex
    {
        get
        {
            List<ThemaData> table = DataManager.Instance.m_themaDataTable;
            for (int i = 0; i < table.Count; i++)
            {
                if (table[i].m_idx == m_idx)
                    return table[i].m_uiTex;
            }
            return null;
        }
    }

    void Awake()
    {
        m_transform = transform;
    }
}
