/*
 * When the lobby 3D panel is enabled, it shows the currently selected vehicle and road theme. It
 * finds the pooled vehicle whose index matches the saved selection and makes it the player's
 * vehicle. The vehicle is moved under the display anchor, put on the UI3D layer and placed at the
 * anchor. The panel also applies the selected theme's texture to the main road material. If no
 * pool entry matches, that part is left unchanged.
 */
using UnityEngine;

public class Lobby3DPanel : UIBase
{
    [SerializeField]
    private UIPanel m_panel;

    [SerializeField]
    private Transform m_road;

    [SerializeField]
    private Transform m_vehicle;

    public override string Name
    {
        get
        {
            return gameObject.name;
        }
    }

    public override int Depth
    {
        get
        {
            return m_panel.depth;
        }
        set
        {
            m_panel.depth = value;
        }
    }

    // Use this for initialization
    void Awake()
    {
        OnEnableEvent += () =>
        {
            for (int i = 0; i < GameManager.Instance.m_vehiclePool.Count; i++)
            {
                if (DataManager.Instance.m_gamePlayData.m_curVehicleIDX ==
                    GameManager.Instance.m_vehiclePool[i].m_idx)
                {
                    VehicleObject vehicle = GameManager.Instance.m_vehiclePool[i];
                    GameManager.Instance.m_player.Vehicle = vehicle;
                    // SetParent is called with world position kept by default, so the local
                    // position, rotation and scale are reset below to place the vehicle exactly at
                    // the anchor.
                    vehicle.m_transform.SetParent(m_vehicle);

                    int uiLayer = LayerMask.NameToLayer("UI3D");
                    vehicle.gameObject.layer = uiLayer;
                    // The layer is set on the root and on all children, so every part of the model
                    // is on UI3D.
                    NGUITools.SetChildLayer(vehicle.transform, uiLayer);
                    vehicle.gameObject.SetActive(true);
                    vehicle.StopEffect();
                    vehicle.m_transform.localPosition = Vector3.zero;
                    vehicle.m_transform.localRotation = Quaternion.identity;
                    vehicle.m_transform.localScale = Vector3.one;
                    break;
                }
            }
            for (int i = 0; i < GameManager.Instance.m_themaPool.Count; ++i)
            {
                if (DataManager.Instance.m_gamePlayData.m_curThemaIDX ==
                    GameManager.Instance.m_themaPool[i].m_idx)
                {
                    // The selected theme's texture is written into the shared road material's
                    // _MainTex, so every renderer using that material changes.
                    RoadManager.Instance.MainRoadMat.SetTexture(Shader.PropertyToID("_MainTex"), GameManager.Instance.m_themaPool[i].Tex);
                    break;
                }
            }
        };

    }

}
