/*
 * Binds one theme data entry to its pooled 3D theme object and parents that object inside this
 * form's container.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThemaScrollForm : UIBase
{
 UIPanel m_panel;
 ThemaData m_themaData;
 [SerializeField]
 Transform m_container;
 ThemaObject m_thema;

 public override string Name { get { return gameObject.name; } }
 public override int Depth { get { return m_panel.depth; } set { m_panel.depth = value; } }
 public ThemaData ThemaData { get { return m_themaData; } }
 public ThemaObject Thema { get { return m_thema; } }
 public void InitWork(ThemaData data)
 {
  m_themaData = data;

  List<ThemaObject> pool = GameManager.Instance.m_themaPool;
  if (pool == null || pool.Count < 1)
   return;
  // The pool is searched for a matching m_idx only while nothing is bound, so repeated calls keep
  // the first match.
  if (!m_thema)
  {
   for (int i = 0; i < pool.Count; i++)
   {
    if (pool[i].m_idx == m_themaData.m_idx)
    {
     m_thema = pool[i];
     break;
    }
   }
  }
  if (!m_thema)
   return;
  // 자식 Transform으로 테마 삽입
  m_thema.m_transform.SetParent(m_container);
  // An identity local transform places the theme exactly at the container's origin, at its own
  // scale.
  m_thema.m_transform.localPosition = Vector3.zero;
  m_thema.m_transform.localRotation = Quaternion.identity;
  m_thema.m_transform.localScale = Vector3.one;
  m_thema.gameObject.SetActive(true);
 }
}
