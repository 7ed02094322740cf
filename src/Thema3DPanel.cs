/*
 * Builds the 3D theme carousel once at load by cloning one ThemaScrollForm per theme data entry
 * under the grid. It exposes the scroll view, grid and centering component so ThemaPanel can drive
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Thema3DPanel : UIBase
{
 [SerializeField]
 private UIPanel m_panel;
 [SerializeField]
 [Header("ScrollView를 등록해주세요")]
 private UIScrollView m_scrollView;
 [SerializeField]
 [Header("Grid를 등록해주세요")]
 private UIGrid m_grid;
 [SerializeField]
 [Header("UICenterChild를 등록해주세요")]
 private UICenterOnChild m_CenterChild;
 [SerializeField]
 [Header("[생성할 Form를 등록해주세요]")]
 private ThemaScrollForm m_scrollForm;
 public List<ThemaScrollForm> m_formList = new List<ThemaScrollForm>();
 public override string Name { get { return gameObject.name; } }
 public override int Depth { get { return m_panel.depth; } set { m_panel.depth = value; } }
 public UIScrollView ScrollView { get { return m_scrollView; } }
 public UIGrid Grid { get { return m_grid; } }
 public UICenterOnChild CenterChild { get { return m_CenterChild; } }
 private void Awake()
 {
  // Any missing reference stops construction before any form is built, leaving m_formList empty
  // for ThemaPanel, which indexes it.
  if (!m_scrollView)
   return;
  if (!m_grid)
   return;
  if (!m_scrollForm)
   return;
  DataManager dataManager = DataManager.Instance;
  for (int i = 0; i < dataManager.m_ThemaDataList.Count; i++)
  {
   ThemaScrollForm form = Instantiate(m_scrollForm, m_grid.transform);
   form.InitWork(dataManager.m_ThemaDataList[i]);
   // Forms keep the order of m_ThemaDataList, and ThemaPanel's swipe stepping uses that order as
   // positions.
   m_formList.Add(form);
  }
 }
}
