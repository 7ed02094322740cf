/*
 * Shows a short message that pops in on enable and closes itself after two seconds, or earlier
 * when the backdrop button is tapped. Closing goes through UIBase.RunFinishAndInactive, so the
 * shrink animation runs before the panel is deactivated.
 */
using System.Collections;
using UnityEngine;

public class ToastMessagePanel : UIBase
{
 [SerializeField]
 private UIPanel m_panel;
 [SerializeField]
 private UIWidget m_container;
 [SerializeField]
 private UILabel m_subject;
 [SerializeField]
 private UIButton m_btnBlack;
 /// <summary>
 /// Cached so each showing reuses one two-second wait.
 /// </summary>
 WaitForSeconds m_wfs = new WaitForSeconds(2.0f);
 public override string Name { get { return gameObject.name; } }
 public override int Depth { get { return m_panel.depth; } set { m_panel.depth = value; } }
 private void Awake()
 {
  if (!m_subject)
   return;
  OnEnableEvent += () =>
  {
   m_container.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
   var tweenScale = TweenScale.Begin(m_container.gameObject, 0.15f, Vector3.one);
   tweenScale.method = UITweener.Method.EaseOut;
   StartCoroutine("CoCloseUI");
  };
  OnFinishedEvent += () =>
  {
   var tweenScale = TweenScale.Begin(m_container.gameObject, 0.15f, new Vector3(0.2f, 0.2f, 0.2f));
   tweenScale.SetOnFinished(new EventDelegate(() =>
   {
    SetActive(false);
   }));
  };
  m_btnBlack.onClick.Add(new EventDelegate(() =>
  {
   // Stopping the timer first keeps it from triggering a second close while the shrink tween is
   // still running.
   StopCoroutine("CoCloseUI");
   RunFinishAndInactive();
  }));
 }
 IEnumerator CoCloseUI()
 {
  yield return m_wfs;
  RunFinishAndInactive();
 }
 public void SetMessage(string text)
 {
  m_subject.text = text;
 }
}
