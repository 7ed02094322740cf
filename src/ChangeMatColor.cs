/*
 * Cycles the glow colors of shared road, vehicle and obstacle materials through fixed palettes
 * while a coroutine runs. Start switches the materials to additive or self-illuminated shaders and
 * gives them a starting color. StartUpdateMatColor and StopUpdateMatColor start and halt the
 * per-frame fade, and SetDefaultColor puts road and vehicle materials back to the resting color.
 * Road and vehicle materials share one palette, and the obstacle material follows a parallel one;
 * both are indexed by the same step counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeMatColor : MonoBehaviour {

    /// <summary>
    /// Particles/Additive exposes its color as _TintColor, while the self-illuminated diffuse
    /// shader uses _Color, so each material group is written through its own property name.
    /// </summary>
    const string TINT_COLOR = "_TintColor";
    const string COLOR = "_Color";

    IEnumerator m_coUpdate         = null;

    [SerializeField]
    private List<Material> m_roadMatList;

    [SerializeField]
    private Material m_obstacleMat1;

    [SerializeField]
    private List<Material> m_vehicle_N_MatList;

    private List<Color> roadColorList = new List<Color>();
    private List<Color> Obs1ColorList = new List<Color>();
    private Color defaultColor = new Color(0,202f/255f,255f/255f);
    private int count = 0;
    private float sumDelta;
    /// <summary>
    /// Each step fades for m_changetime seconds. Color.Lerp clamps its factor to 1, so the target
    /// color then holds until m_totalTime is reached: 2 seconds of fade, then 3 of hold.
    /// </summary>
    private float m_changetime = 2;
    private float m_totalTime  = 5;

    // Use this for initialization
    void Start () {
        roadColorList.Add(new Color( 0   ,  84f / 255f, 126f / 255f)); // 파랑
        roadColorList.Add(new Color(56f / 255f, 6f / 255f, 126f / 255f)); // 보라
        roadColorList.Add(new Color( 0   , 126f / 255f,  6f / 255f)); // 초록
        roadColorList.Add(new Color(124f / 255f, 126f / 255f, 6f / 255f)); // 노랑
        roadColorList.Add(new Color(126f / 255f,  0, 0)); // 빨강
        roadColorList.Add(new Color(126f / 255f, 0, 96f / 255f)); // 자주색

        Obs1ColorList.Add(new Color( 0  , 24f / 255f, 16f / 255f));
        Obs1ColorList.Add(new Color( 28f / 255f,        14f / 255f, 126f / 255f));
        Obs1ColorList.Add(new Color(  0,      13f / 255f,  5f / 255f));
        Obs1ColorList.Add(new Color( 18f / 255f,  0,      19f / 255f));
        Obs1ColorList.Add(new Color( 19f / 255f,  1f / 255f,  0));
        Obs1ColorList.Add(new Color( 17f / 255f, 13f / 255f, 0));

        for (int i = 0; i < m_roadMatList.Count; i++)
        {
            m_roadMatList[i].shader = Shader.Find("Particles/Additive");
            m_roadMatList[i].SetColor(Shader.PropertyToID(TINT_COLOR), defaultColor);
        }

        for (int i = 0; i < m_vehicle_N_MatList.Count; i++)
        {
            m_vehicle_N_MatList[i].shader = Shader.Find("Legacy Shaders/Self-Illumin/Diffuse");
            m_vehicle_N_MatList[i].SetColor(Shader.PropertyToID(COLOR), defaultColor);
        }

        m_obstacleMat1.shader = Shader.Find("Particles/Additive");
        // The obstacle starts on the first road color rather than its own palette; the coroutine
        // moves it onto Obs1ColorList on its first frame.
        m_obstacleMat1.SetColor(Shader.PropertyToID(TINT_COLOR), roadColorList[0]);
    }

    public void StartUpdateMatColor()
    {
        // The stored enumerator doubles as a running flag, so repeated calls never start a second
        // coroutine.
        if (null != m_coUpdate) return;

        m_coUpdate = CoUpdate();
        StartCoroutine(m_coUpdate);
    }

    public void StopUpdateMatColor()
    {
        if (null == m_coUpdate) return;

        StopCoroutine(m_coUpdate);
        m_coUpdate = null;
        // count is kept, so a restart resumes from the current palette step at the start of its
        // fade.
        sumDelta = 0;
    }

    public void SetDefaultColor()
    {
        // Only road and vehicle materials are reset here, and the obstacle material keeps its last
        // color. If the coroutine is still running, it overwrites these colors on the next frame.
        for (int i = 0; i < m_roadMatList.Count; i++)
        {
            m_roadMatList[i].SetColor(Shader.PropertyToID(TINT_COLOR), defaultColor);
        }

        for (int i = 0; i < m_vehicle_N_MatList.Count; i++)
        {
            m_vehicle_N_MatList[i].SetColor(Shader.PropertyToID(COLOR), defaultColor);
        }
    }

    IEnumerator CoUpdate()
    {
        while(true)
        {
            sumDelta += Time.deltaTime;

            if(sumDelta >= m_totalTime)
            {
                // With six colors, count 5 advances to 0, and the target index (count + 1) % 6
                // wraps the same way, so the fades run 0→1 through 5→0. Each new start color
                // equals the previous target, so the step change shows no jump.
                count++;
                if (count >= roadColorList.Count)
                    count = 0;

                sumDelta = 0;
            }

            for (int i = 0; i < m_roadMatList.Count; i++)
            {
                m_roadMatList[i].SetColor(Shader.PropertyToID(TINT_COLOR),
                        Color.Lerp(roadColorList[count % roadColorList.Count], roadColorList[(count + 1) % roadColorList.Count], sumDelta / m_changetime)
                    );
            }

            for (int i = 0; i < m_vehicle_N_MatList.Count; i++)
            {
                m_vehicle_N_MatList[i].SetColor(Shader.PropertyToID(COLOR),
                        Color.Lerp(roadColorList[count % roadColorList.Count], roadColorList[(count + 1) % roadColorList.Count], sumDelta / m_changetime)
                    );
            }

            m_obstacleMat1.SetColor(Shader.PropertyToID(TINT_COLOR),
                    Color.Lerp(Obs1ColorList[count % Obs1ColorList.Count], Obs1ColorList[(count + 1) % Obs1ColorList.Count], sumDelta / m_changetime)
                );


            yield return null;
        }
    }
} // public class ChangeMatColor : MonoBehaviour {
