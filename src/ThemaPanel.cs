/*
 * Drives theme selection over the 3D carousel: while enabled it shows Thema3DPanel, centers the
 * saved theme and polls swipes every frame to step between forms. Whenever a form becomes
 * centered, the level requirement and lock icon fade in, and an owned theme is written back to
 * DataManager as the current choice.
 */
using System.Collections;
using UnityEngine;

public class ThemaPanel : UIBase
{
 [SerializeField]
 private UIPanel m_panel;
 [SerializeField]
 private UILabel m_level;
 [SerializeField]
 private UISprite m_lock;
 Thema3DPanel m_3dPanel;
 /// <summary>
 /// Set from theme idx values and also used by CoUpdate as a position in m_formList, clamped to its
 /// range.
 /// </summary>
 int m_centerIdx;
 public override string Name { get { return gameObject.name; } }
 public override int Depth { get { return m_panel.depth; } set { m_panel.depth = value; } }
 void Awake()
 {
  m_3dPanel = PanelManager.Instance.GetPanel<Thema3DPanel>();
  if (!m_3dPanel)
   return;
  OnEnableEvent += () =>
  {
   if (!m_3dPanel)
    return;
   m_3dPanel.gameObject.SetActive(true);

   DataManager dataManager = DataManager.Instance;
   m_centerIdx = dataManager.m_gamePlayData.m_curThemaIDX;
   for (int i = 0; i < GameManager.Instance.m_themaPool.Count; i++)
   {
    if (m_centerIdx == m_3dPanel.m_formList[i].ThemaData.m_idx)
    {
     var panel = m_3dPanel.ScrollView.GetComponent<UIPanel>();
     // Resetting the clipped panel's position and offset first lets CenterOn start from the
     // unscrolled layout rather than wherever the last visit left it.
     panel.transform.localPosition = Vector2.zero;
     panel.clipOffset = Vector2.zero;
     m_3dPanel.ScrollView.UpdatePosition();
     m_3dPanel.CenterChild.CenterOn(m_3dPanel.m_formList[i].transform);
     break;
    }
   }
   // Started by name so OnDisableEvent can stop it with StopCoroutine(string).
   StartCoroutine("CoUpdate");
  };
  OnDisableEvent += () =>
  {
   if (!m_3dPanel)
    return;
   m_3dPanel.gameObject.SetActive(false);
   StopCoroutine("CoUpdate");
  };

  m_3dPanel.CenterChild.onCenter = (center) =>
  {
   ThemaScrollForm form = center.GetComponent<ThemaScrollForm>();
   if (!form)
    return;
   // Both widgets are made transparent and then faded to full alpha over 0.3 seconds, so each
   // newly centered form replays the fade-in.
   m_level.alpha = 0.0f;
   if (m_lock.alpha > 0.0f)
   {
    m_lock.alpha = 0.0f;
   }

   TweenUI(m_level.gameObject, 0.3f, 1.0f, UITweener.Method.EaseOut);
   TweenUI(m_lock.gameObject, 0.3f, 1.0f, UITweener.Method.EaseOut);



   m_level.text = string.Format("{0}", form.ThemaData.m_levelCondition);
   if (form.ThemaData.m_isGetThema)
   {
    m_lock.gameObject.SetActive(false);
   }
   else
   {
    m_lock.gameObject.SetActive(true);
   }
   m_centerIdx = form.ThemaData.m_idx;
   // Locked themes can be browsed, but only owned ones are saved as the current theme.
   if (form.ThemaData.m_isGetThema)
    DataManager.Instance.m_gamePlayData.m_curThemaIDX = form.ThemaData.m_idx;
  };
 }

 private void TweenUI(GameObject go, float duration, float alpha, UITweener.Method type)
 {
  TweenAlpha ta = TweenAlpha.Begin(go, duration, alpha);
  ta.method = type;
 }

 IEnumerator CoUpdate()
 {
  while (true)
  {
   if (SwipeManager.Instance.Swipe)
   {
    if (SwipeManager.Instance.SwipeLeft || SwipeManager.Instance.SwipeRight)
    {
     if (SwipeManager.Instance.SwipeLeft)
      m_centerIdx += 1;
     if (SwipeManager.Instance.SwipeRight)
      m_centerIdx -= 1;

     // Clamps to the list: with five forms, a left swipe at index 4 stays at 4 and a right swipe
     // at 0 stays at 0.
     if (m_centerIdx > m_3dPanel.m_formList.Count - 1)
      m_centerIdx = m_3dPanel.m_formList.Count - 1;
     if (m_centerIdx < 0)
      m_centerIdx = 0;
     m_3dPanel.CenterChild.CenterOn(m_3dPanel.m_formList[m_centerIdx].transform);
     SoundManager.Instance.Play("scroll_click", SoundType.SE, SoundPlayType.Cut);
    }
   }
   yield return null;
  }
 }
}
