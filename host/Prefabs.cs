using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The project's prefab assets: panels fetched on demand, carousel forms, obstacles, and the bikes and
/// roads registered under their tables' m_resPath; plus the shared materials.
/// </summary>
public static class Prefabs
{
    // Collider sizes: the rider (0.5 wide, 1.4 high, 1 deep) sits at x = ±1.5 in the guide's frame.
    // A fence or a pickup only overlaps the rider of its own lane; the down fence spans both lanes
    // from y 1.0 to 1.5, above the sliding rider (rolled 65°, top at y 0.82) but not the upright one.
    public static readonly Vector3 RiderCenter = new Vector3(0f, 0.7f, 0f);
    public static readonly Vector3 RiderSize = new Vector3(0.5f, 1.4f, 1f);

    public static List<UIBase> Panels;
    public static ThemaScrollForm ThemaForm;
    public static VehicleScrollForm VehicleForm;
    public static List<Obstacle> Obstacles;
    public static Material RoadMat;
    public static Material ObstacleMat;
    public static List<Material> VehicleMats;

    public static void Build()
    {
        RoadMat = NewMaterial("Road");
        ObstacleMat = NewMaterial("Obstacle");
        VehicleMats = new List<Material> { NewMaterial("Vehicle_N") };

        Panels = new List<UIBase>
        {
            ToastMessage(), ItemMessage(), ReviewConfirm(), PausePopUp(), Result(), Tutorial()
        };
        ThemaForm = Form<ThemaScrollForm>();
        VehicleForm = Form<VehicleScrollForm>();
        Obstacles = new List<Obstacle>
        {
            Obstacle(ObstacleType.Score, "Score", new Vector3(0f, 0.5f, 0f), new Vector3(0.8f, 0.8f, 0.8f)),
            Obstacle(ObstacleType.Fence, "Obstacle", new Vector3(0f, 0.75f, 0f), new Vector3(1f, 1.5f, 0.5f)),
            Obstacle(ObstacleType.DownFence, "Obstacle", new Vector3(0f, 1.25f, 0f), new Vector3(4.5f, 0.5f, 0.5f)),
        };

        foreach (VehicleData data in Resources.LoadAll<VehicleData>("VehicleDataTable"))
        {
            GameObject go = Make.Root(Path.GetFileName(data.m_resPath));
            VehicleObject vehicle = go.AddComponent<VehicleObject>();
            vehicle.m_idx = data.m_idx;
            Make.Part<ParticleSystem>(vehicle, "m_smokeEffect", null, false);
            Resources.Register(data.m_resPath, Asset(go, true));
        }
        foreach (ThemaData data in Resources.LoadAll<ThemaData>("ThemaDataTable"))
        {
            GameObject go = Make.Root(Path.GetFileName(data.m_resPath));
            go.AddComponent<ThemaObject>().m_idx = data.m_idx;
            Resources.Register(data.m_resPath, Asset(go, true));
        }
    }

    static Material NewMaterial(string name)
    {
        Material mat = new Material(Shader.Find("Standard"));
        mat.name = name;
        return mat;
    }

    static GameObject Asset(GameObject go, bool active)
    {
        Engine.MakePrefab(go);
        go.SetActive(active);
        return go;
    }

    static Obstacle Obstacle(ObstacleType type, string tag, Vector3 center, Vector3 size)
    {
        GameObject go = Make.Root(type.ToString());
        go.tag = tag;
        Make.Box(go, center, size);
        Obstacle obstacle = go.AddComponent<Obstacle>();
        obstacle.m_obstacleType = type;
        Asset(go, true);
        return obstacle;
    }

    static T Form<T>() where T : UIBase
    {
        GameObject go = Make.Root(typeof(T).Name);
        T form = go.AddComponent<T>();
        Make.Anchor(form, "m_container");
        Asset(go, true);
        return form;
    }

    static UIBase ToastMessage()
    {
        ToastMessagePanel p = Make.Panel<ToastMessagePanel>(null, false);
        MessageParts(p, "m_btnBlack", "");
        Asset(p.gameObject, false);
        return p;
    }

    static UIBase ItemMessage()
    {
        ItemMessagePanel p = Make.Panel<ItemMessagePanel>(null, false);
        Transform container = MessageParts(p, "m_btnTouch", "NEW");
        Make.Label(p, "m_subject2", "", container);
        Make.Part<UITexture>(p, "m_tex", container);
        Asset(p.gameObject, false);
        return p;
    }

    /// <summary>
    /// The full-screen button, and the container with the subject label.
    /// </summary>
    static Transform MessageParts(UIBase p, string button, string subject)
    {
        Make.Button(p, button);
        Transform container = Make.Part<UIWidget>(p, "m_container").transform;
        Make.Label(p, "m_subject", subject, container);
        return container;
    }

    static UIBase ReviewConfirm()
    {
        ReviewConfirmPanel p = Make.Panel<ReviewConfirmPanel>(null, false);
        Scenes.ConfirmParts(p);
        Asset(p.gameObject, false);
        return p;
    }

    static UIBase PausePopUp()
    {
        PausePopUpPanel p = Make.Panel<PausePopUpPanel>(null, false);
        Make.Button(p, "m_btnResume");
        Make.Button(p, "m_btnHome");
        Asset(p.gameObject, false);
        return p;
    }

    static UIBase Result()
    {
        ResultPanel p = Make.Panel<ResultPanel>(null, false);
        Make.Part<UISprite>(p, "m_imgBlack");
        Make.Label(p, "m_labelLastScore", "0");
        Make.Label(p, "m_labelLastTime", "0 sec");
        Make.Button(p, "m_btnRevive");
        Make.Button(p, "m_btnExp");
        Make.Button(p, "m_btnShare");
        Make.Button(p, "m_btnHome");
        Make.Button(p, "m_btnRetry");
        Make.Part<Animator>(p, "m_ani");
        Asset(p.gameObject, false);
        return p;
    }

    static UIBase Tutorial()
    {
        TutorialPanel p = Make.Panel<TutorialPanel>(null, false);
        UIWidget container = Make.Part<UIWidget>(p, "m_container");
        Make.Part<UISprite>(p, "m_tuto1", container.transform, false);
        Make.Part<UISprite>(p, "m_tuto2", container.transform, false);
        Asset(p.gameObject, false);
        return p;
    }
}
