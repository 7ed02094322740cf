/*
 * Shows up to two tutorial pages, one each time the panel is enabled, pausing the game while
 * visible and closing after two real seconds. Each close decrements a counter, and once both pages
 * have been shown, disabling clears the tutorial flag in DataManager.
 */
using System.Collections;
using UnityEngine;
public class TutorialPanel : UIBase
{
 [SerializeField]
 private UIPanel m_panel;
 [SerializeField]
 private UIButton m_btnTouch;
 [SerializeField]
 private UIWidget m_container;
 [SerializeField]
 private UISprite m_tuto1;
 [SerializeField]
 private UISprite m_tuto2;
 [SerializeField]
 private Animator m_ani;
 /// <summary>
 /// Counts down once per close: 2 selects m_tuto1, 1 selects m_tuto2, and 0 means both pages have
 /// been seen.
 /// </summary>
 private int m_tutorialCount = 2;
 public override string Name { get { return gameObject.name; } }
 public override int Depth { get { return m_panel.depth; } set { m_panel.depth = value; } }
 private void Awake()
 {
  OnEnableEvent += () =>
  {
   Time.timeScale = 0.0f;
   m_container.alpha = 0.0f;
   m_container.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
   TweenAlpha.Begin(m_container.gameObject, 0.15f, 1.0f, 0.0f);
   var tweenScale = TweenScale.Begin(m_container.gameObject, 0.15f, Vector3.one);
   tweenScale.method = UITweener.Method.EaseOut;
   StartCoroutine("CoCloseUI");
   if (m_tutorialCount == 2)
   {
    m_tuto1.gameObject.SetActive(true);
   }
   if (m_tutorialCount == 1)
   {
    m_tuto2.gameObject.SetActive(true);
   }

  };
  OnFinishedEvent += () =>
  {
   m_container.alpha = 1.0f;
   TweenAlpha.Begin(m_container.gameObject, 0.15f, 0.0f, 0f);
   var tweenScale = TweenScale.Begin(m_container.gameObject, 0.15f, new Vector3(0.1f, 0.1f, 0.1f));
   tweenScale.SetOnFinished(new EventDelegate(() =>
   {
    m_tutorialCount--;
    SetActive(false);
   }));
  };
  OnDisableEvent += () =>
  {
   // After the second close the counter is 0 here, so the flag is cleared; the first close leaves
   // it at 1.
   if (m_tutorialCount <= 0)
   {
    DataManager.Instance.m_gamePlayData.m_isTutorial = false;

   }
   m_tuto1.gameObject.SetActive(false);
   m_tuto2.gameObject.SetActive(false);
   Time.timeScale = 1.0f;
  };
 }
 IEnumerator CoCloseUI()
 {
  float sumDelta = 0.0f;
  while (true)
  {
   // Unscaled time is needed because timeScale is zero while this panel is up, so scaled waits
   // would never elapse.
   sumDelta += Time.unscaledDeltaTime;
   if (sumDelta >= 2.0f)
   {
    RunFinishAndInactive();
    yield break;
   }
   yield return null;
  }
 }
}
