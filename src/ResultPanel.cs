/*
 * Shows the end-of-race results: each time the panel is enabled it fades in a black overlay, then
 * fills in the score and elapsed time from GameManager and plays the result animation. Its buttons
 * go through AdManager and GameManager: reward ads gate reviving and the experience ending, while
 * share, home and retry act at once.
 */
using static AdCom;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ResultPanel : UIBase
{
 [SerializeField]
 private UIPanel m_panel;
 [SerializeField]
 private UILabel m_labelLastTime;
 [SerializeField]
 private UILabel m_labelLastScore;
 [SerializeField]
 private UIButton m_btnRevive;
 [SerializeField]
 private UIButton m_btnExp;
 [SerializeField]
 private UIButton m_btnShare;
 [SerializeField]
 private UIButton m_btnHome;
 [SerializeField]
 private UIButton m_btnRetry;
 [SerializeField]
 private UISprite m_imgBlack;
 [SerializeField]
 private Animator m_ani;
 public override string Name { get { return gameObject.name; } }
 public override int Depth { get { return m_panel.depth; } set { m_panel.depth = value; } }
 void Awake()
 {
  // 활성화 이벤트 함수 등록.
  OnEnableEvent += () =>
  {
   // Reset before the fade so each showing starts from a transparent overlay and the default
   // animation pose.
   m_imgBlack.alpha = 0.0f;
   m_ani.Play("OnDisableDefault");


   // Fades the overlay to full opacity over half a second with no delay; the result labels are
   // filled only once it finishes.
   TweenAlpha.Begin(m_imgBlack.gameObject, 0.5f, 1.0f, 0.0f).SetOnFinished(new EventDelegate(() =>
   {

    // Once the play counter reaches three, a video ad is shown and the counter resets at once,
    // without waiting on the empty callback.
    if (GameManager.Instance.m_curGamePlayCount >= 3)
    {
     AdManager.Instance.showPackage(eAdType.Video, (eCallBackResult result, eAdCom adCom) =>
     {
     });

     GameManager.Instance.m_curGamePlayCount = 0;
    }

    m_labelLastScore.text = GameManager.Instance.m_IngameScore.ToString();

    float time = GameManager.Instance.Timer.ElapsedTime;
    // Elapsed time is truncated, not rounded: 12.9 seconds shows as "12 sec".
    m_labelLastTime.text = string.Format("{0} sec", (int)time);

    m_ani.Play("OnEnable");
   }));
  };
  // 버튼에 클릭 이벤트 함수 연결
  m_btnRevive.onClick.Add(new EventDelegate(() =>
  {
   SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut);


   //이벤트 보상형 광고 쇼우
   AdManager.Instance.showPackage(eAdType.Reward, (eCallBackResult result, eAdCom adCom) =>
   {
    // The touch blocker is lifted for any ad result, so a skipped or failed ad still frees the
    // screen; only Done revives the race.
    PanelManager.Instance.GetPanel<CommonPanel>().SetActiveNoneTouchArea(false);

    if (eCallBackResult.Done == result)
    {
     GameManager.Instance.ContinueRace();
    }
   });
  }));

  //경험치 버튼 클릭
  m_btnExp.onClick.Add(new EventDelegate(() =>
  {
	  SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut);

	  
	  //이벤트 보상형 광고 쇼우
	  AdManager.Instance.showPackage(eAdType.Reward, (eCallBackResult result, eAdCom adCom) =>
	  {
		  PanelManager.Instance.GetPanel<CommonPanel>().SetActiveNoneTouchArea(false);

		  // Same flow as revive, but a completed ad ends the race with the experience reward type.
		  if (eCallBackResult.Done == result)
		  {
			  GameManager.Instance.EndRace(EndRaceType.EXP);
		  }
	  });
  }));

  // 공유하기
  m_btnShare.onClick.Add(new EventDelegate(() =>
  {
   SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut);
   AppController.Instance.OpenImageShare();
  }));
  // 메뉴로
  m_btnHome.onClick.Add(new EventDelegate(ClickBtnHome));
  // 다시하기
  m_btnRetry.onClick.Add(new EventDelegate(() =>
  {
   SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut);
   GameManager.Instance.StartRace();
  }));

 }

 /// <summary>
 /// 메뉴로 갈 수 있는 코드
 /// </summary>
 public void ClickBtnHome()
 {
  SoundManager.Instance.Play("nomal_click", SoundType.SE, SoundPlayType.Cut);
  GameManager.Instance.EndRace(EndRaceType.CLEAR);
 }
}
