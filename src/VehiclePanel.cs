/*
 * Drives vehicle selection over the 3D carousel: while enabled it shows Vehicle3DPanel, centers
 * the saved vehicle and polls swipes each frame to step between forms. Each newly centered form
 * fades in its level requirement and lock icon, and an owned vehicle becomes the current choice in
 * DataManager.
 */
using System.Collections;
using UnityEngine;

public class VehiclePanel : UIBase
{
 [SerializeField]
 private UIPanel m_panel;
 [SerializeField]
 private UILabel m_level;
 [SerializeField]
 private UISprite m_lock;
 Vehicle3DPanel m_3dPanel;
 /// <summary>
 /// Set from vehicle idx values and also used by CoUpdate as a position in m_formList, clamped to
 /// its range.
 /// </summary>
 int m_centerIdx;
 public override string Name { get { return gameObject.name; } }
 public override int Depth { get { return m_panel.depth; } set { m_panel.depth = value; } }
 void Awake()
 {
  m_3dPanel = PanelManager.Instance.GetPanel<Vehicle3DPanel>();
  if (!m_3dPanel)
   return;
  OnEnableEvent += () =>
  {
   if (!m_3dPanel)
    return;
   m_3dPanel.gameObject.SetActive(true);

   DataManager dataManager = DataManager.Instance;
   m_centerIdx = dataManager.m_gamePlayData.m_curVehicleIDX;
   for (int i = 0; i < GameManager.Instance.m_vehiclePool.Count; i++)
   {
    if (m_centerIdx == m_3dPanel.m_formList[i].VehicleData.m_idx)
    {
     var panel = m_3dPanel.ScrollView.GetComponent<UIPanel>();
     // Resetting the clipped panel's position and offset first lets CenterOn work from the
     // unscrolled layout, not from wherever the last visit left it.
     panel.transform.localPosition = Vector2.zero;
     panel.clipOffset = Vector2.zero;
     m_3dPanel.ScrollView.UpdatePosition();
     m_3dPanel.CenterChild.CenterOn(m_3dPanel.m_formList[i].transform);
     break;
    }
   }
   StartCoroutine("CoUpdate");
  };
  OnDisableEvent += () =>
  {
   if (!m_3dPanel)
    return;
   m_3dPanel.gameObject.SetActive(false);
   // Stopping the polling coroutine here ends swipe handling while the panel is hidden.
   StopCoroutine("CoUpdate");
  };

  m_3dPanel.CenterChild.onCenter = (center) =>
  {
   VehicleScrollForm form = center.GetComponent<VehicleScrollForm>();
   if (!form)
    return;
   m_level.alpha = 0.0f;
   if (m_lock.alpha > 0.0f)
   {
    m_lock.alpha = 0.0f;
   }

   TweenUI(m_level.gameObject, 0.3f, 1.0f, UITweener.Method.EaseOut);
   TweenUI(m_lock.gameObject, 0.3f, 1.0f, UITweener.Method.EaseOut);



   m_level.text = string.Format("{0}", form.VehicleData.m_levelCondition);
   if (form.VehicleData.m_isGetVehicle)
   {
    m_lock.gameObject.SetActive(false);
   }
   else
   {
    m_lock.gameObject.SetActive(true);
   }
   m_centerIdx = form.VehicleData.m_idx;
   // Locked vehicles can be browsed, but only owned ones are saved as the current vehicle.
   if (form.VehicleData.m_isGetVehicle)
    DataManager.Instance.m_gamePlayData.m_curVehicleIDX = m_centerIdx;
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
     // If both directions report at once, left wins because of the else.
     if (SwipeManager.Instance.SwipeLeft)
      m_centerIdx += 1;
     else if (SwipeManager.Instance.SwipeRight)
      m_centerIdx -= 1;

     // Clamps to the list: with four forms, left at index 3 stays at 3 and right at 0 stays at 0.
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
