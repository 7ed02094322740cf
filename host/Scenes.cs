using System.Collections.Generic;
using Battlehub.SplineEditor;
using UnityEngine;

/// <summary>
/// The three scenes, as their scene files would hold them: each is built inactive, wired, then activated.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Length of the road loop: a lap takes about 15.8 s at the guide's 35 units per second (rising),
    /// so that the quarter events meet Easy (under 5 s), Normal (5-15 s) and Hard (after) placements.
    /// </summary>
    public const float RoadLength = 560f;

    public static void BuildLogo()
    {
        GameObject keep = Make.Root("DontDestroyObject");
        GameHost.Wire(keep.AddComponent<DontDestroyObject>(), "m_IsDontDestroy", true);
        Transform k = keep.transform;
        Make.Add<DataManager>(k, "DataManager");
        AppController app = Make.Add<AppController>(k, "AppController");
        Make.Part<ClientVersionChecker>(app, "m_versionChecker");
        Make.Add<CustomSceneManager>(k, "CustomSceneManager");
        Make.Add<SoundManager>(k, "SoundManager");
        Make.Add<AchievementManager>(k, "AchievementManager");
        Make.Add<AdManager>(k, "AdManager");
        Make.Add<SwipeManager>(k, "SwipeManager");
        Make.Add<SocialManager>(k, "SocialManager");
        Make.Add<AndroidNativeManager>(k, "AndroidNativeManager");
        Make.Add<Fps>(k, "Fps");

        GameObject ui = Make.Root("UI Root");
        Make.Panel<LogoPanel>(ui.transform, true);

        keep.SetActive(true);
        ui.SetActive(true);
    }

    public static void BuildIntro()
    {
        GameObject ui = Make.Root("UI Root");
        IntroPanel intro = Make.Panel<IntroPanel>(ui.transform, true);
        Make.Part<UISprite>(intro, "m_title");
        UIWidget progress = Make.Part<UIWidget>(intro, "m_widgetProgress");
        Make.Part<UIProgressBar>(intro, "m_progress", progress.transform);
        Make.Label(intro, "m_labelLoading", "loading", progress.transform);
        Make.Part<UISprite>(intro, "m_black", null, false);
        ConfirmPanel confirm = Make.Panel<ConfirmPanel>(intro.transform, false, "m_confirmPanel");
        ConfirmParts(confirm);
        GameHost.Wire(intro, "m_confirmPanel", confirm);
        ui.SetActive(true);
    }

    public static void ConfirmParts(ConfirmPanel p)
    {
        Make.Label(p, "m_labelSubject", "");
        Make.Label(p, "m_labelMessage", "");
        UIButton no = Make.Button(p, "m_btnNo");
        Make.Label(p, "m_labelNo", "", no.transform);
        UIButton yes = Make.Button(p, "m_btnYes");
        Make.Label(p, "m_labelYes", "", yes.transform);
    }

    public static void BuildInGame()
    {
        GameObject root = Make.Root("InGame");
        Transform r = root.transform;

        GameManager gm = Make.Add<GameManager>(r, "GameManager");

        PanelManager pm = Make.Add<PanelManager>(r, "PanelManager");
        Transform holder = Make.Anchor(pm, "parentHolder");
        GameHost.Wire(pm, "panelPrefabs", new List<UIBase>(Prefabs.Panels));
        GameHost.Wire(pm, "usePanelList", new List<UIBase>
        {
            Common(holder), LobbyBottom(holder), LobbyR(holder), Lobby3D(holder),
            Picker<ThemaPanel>(holder), Carousel<Thema3DPanel>(holder, Prefabs.ThemaForm),
            Picker<VehiclePanel>(holder), Carousel<Vehicle3DPanel>(holder, Prefabs.VehicleForm),
            Record(holder), Option(holder), InGameHud(holder),
        });

        RoadManager rm = Make.Add<RoadManager>(r, "RoadManager");
        rm.m_obstaclePrefabs = new List<Obstacle>(Prefabs.Obstacles);
        GameHost.Wire(rm, "m_mainRoadMat", Prefabs.RoadMat);
        Road road = Make.Part<Road>(rm, "m_curRoad");
        SplineBase spline = Make.Part<SplineBase>(road, "m_spline");
        spline.SetControlPoints(Loop(RoadLength / (2f * Mathf.PI)), true);

        ChangeMatColor colors = Make.Part<ChangeMatColor>(gm, "m_changeMatColor", r);
        GameHost.Wire(colors, "m_roadMatList", new List<Material> { Prefabs.RoadMat });
        GameHost.Wire(colors, "m_obstacleMat1", Prefabs.ObstacleMat);
        GameHost.Wire(colors, "m_vehicle_N_MatList", new List<Material>(Prefabs.VehicleMats));

        PlayerGuide guide = Make.Part<PlayerGuide>(gm, "m_playerGuide", r);
        PlayerObject player = Make.Part<PlayerObject>(gm, "m_player", guide.transform);
        player.gameObject.AddComponent<Rigidbody>();
        Make.Box(player.gameObject, Prefabs.RiderCenter, Prefabs.RiderSize);
        Make.Part<ParticleSystem>(player, "m_dieEffect", null, false);
        Make.Part<ParticleSystem>(player, "m_ScoreEffect", null, false);

        CameraMan cameraMan = Make.Part<CameraMan>(gm, "m_cameraMan", guide.transform);
        GameObject cam = Make.Child(cameraMan.transform, "Main Camera");
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0f, 2.5f, -6f);
        cam.AddComponent<Camera>();

        root.SetActive(true);
    }

    /// <summary>
    /// A closed circle of radius r in the XZ plane from four cubic Bézier curves.
    /// </summary>
    static Vector3[] Loop(float r)
    {
        float k = 0.5523f * r;
        return new[]
        {
            new Vector3(r, 0f, 0f), new Vector3(r, 0f, k), new Vector3(k, 0f, r),
            new Vector3(0f, 0f, r), new Vector3(-k, 0f, r), new Vector3(-r, 0f, k),
            new Vector3(-r, 0f, 0f), new Vector3(-r, 0f, -k), new Vector3(-k, 0f, -r),
            new Vector3(0f, 0f, -r), new Vector3(k, 0f, -r), new Vector3(r, 0f, -k),
            new Vector3(r, 0f, 0f),
        };
    }

    static UIBase Common(Transform holder)
    {
        CommonPanel p = Make.Panel<CommonPanel>(holder, true);
        Make.Part<UISprite>(p, "m_black", null, false);
        Make.Part<UIWidget>(p, "m_noneTouchArea", null, false);
        return p;
    }

    static UIBase LobbyBottom(Transform holder)
    {
        LobbyBottomPanel p = Make.Panel<LobbyBottomPanel>(holder, true);
        // The Start button is the start toggle of the menu's group: one object, named after the button.
        UIToggle start = Make.Toggle(p, "m_toggleStart", 1, true);
        start.gameObject.name = "m_btnStart";
        GameHost.Wire(p, "m_btnStart", start.gameObject.AddComponent<UIButton>());
        Make.Toggle(p, "m_toggleThema", 1, false);
        Make.Toggle(p, "m_toggleVehicle", 1, false);
        Make.Toggle(p, "m_toggleRecord", 1, false);
        Make.Toggle(p, "m_toggleOption", 1, false);
        Make.Part<Animator>(p, "m_ani");
        return p;
    }

    static UIBase LobbyR(Transform holder)
    {
        LobbyRPanel p = Make.Panel<LobbyRPanel>(holder, false);
        Make.Label(p, "m_bestScore", "0");
        Make.Label(p, "m_bestDriveTime", "0 sec");
        Make.Label(p, "m_lastScore", "0");
        Make.Label(p, "m_lastDriveTime", "0 sec");
        Make.Part<UISpriteAnimation>(p, "m_sequenceMF");
        Make.Button(p, "m_btnMFSequnce");
        Make.Part<Animator>(p, "m_ani");
        return p;
    }

    static UIBase Lobby3D(Transform holder)
    {
        Lobby3DPanel p = Make.Panel<Lobby3DPanel>(holder, false);
        Make.Anchor(p, "m_vehicle");
        return p;
    }

    /// <summary>
    /// The road or bike picker's level label and lock.
    /// </summary>
    static UIBase Picker<T>(Transform holder) where T : UIBase
    {
        T p = Make.Panel<T>(holder, false);
        Make.Label(p, "m_level", "");
        Make.Part<UISprite>(p, "m_lock");
        return p;
    }

    /// <summary>
    /// A scroll view (with its clipping UIPanel) holding the grid, which carries the centring script as in
    /// NGUI; form is the prefab of its items.
    /// </summary>
    static UIBase Carousel<T>(Transform holder, UIBase form) where T : UIBase
    {
        T p = Make.Panel<T>(holder, false);
        UIScrollView view = Make.Part<UIScrollView>(p, "m_scrollView");
        view.gameObject.AddComponent<UIPanel>();
        UIGrid grid = Make.Part<UIGrid>(p, "m_grid", view.transform);
        GameHost.Wire(p, "m_CenterChild", grid.gameObject.AddComponent<UICenterOnChild>());
        GameHost.Wire(p, "m_scrollForm", form);
        return p;
    }

    static UIBase Record(Transform holder)
    {
        RecordPanel p = Make.Panel<RecordPanel>(holder, false);
        Make.Label(p, "m_playCount", "0");
        Make.Label(p, "m_totalScore", "0");
        Make.Label(p, "m_bestScore", "0");
        Make.Label(p, "m_bestDriveTime", "0 sec");
        Make.Label(p, "m_themaCount", "");
        Make.Label(p, "m_vehicleCount", "");
        Make.Button(p, "m_btnAchivement");
        Make.Button(p, "m_btnLeaderBoard");
        return p;
    }

    static UIBase Option(Transform holder)
    {
        OptionPanel p = Make.Panel<OptionPanel>(holder, false);
        Make.Button(p, "m_btnBgmOn");
        Make.Button(p, "m_btnBgmOff");
        Make.Button(p, "m_btnSoundOn");
        Make.Button(p, "m_btnSoundOff");
        Make.Button(p, "m_btnMoreGame");
        Make.Button(p, "m_btnFaceBook");
        return p;
    }

    static UIBase InGameHud(Transform holder)
    {
        InGamePanel p = Make.Panel<InGamePanel>(holder, false);
        Make.Label(p, "m_scoreLabel", "0");
        Make.Part<UISprite>(p, "m_imgScore");
        Make.Label(p, "m_distanceLabel", "0:00");
        Make.Button(p, "m_btnPause");
        Make.Label(p, "m_labelOver", "", null, false);
        Make.Part<ParticleSystem>(p, "m_overParticle", null, false);
        Make.Part<ParticleSystem>(p, "m_scoreParticel", null, false);
        return p;
    }
}
