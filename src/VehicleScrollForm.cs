/*
 * Binds one vehicle data entry to its pooled vehicle object and shows it inside this form's
 * container on the UI3D layer, with smoke hidden and StopEffect called.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehicleScrollForm : UIBase
{
 UIPanel m_panel;
 VehicleData m_vehicleData;
 [SerializeField]
 Transform m_container;
 VehicleObject m_vehicle;

 public override string Name { get { return gameObject.name; } }
 public override int Depth { get { return m_panel.depth; } set { m_panel.depth = value; } }
 public VehicleData VehicleData { get { return m_vehicleData; } }
 public VehicleObject Vehicle { get { return m_vehicle; } }
 void Start()
 {
  // Start runs after the OnEnable that follows instantiation, so this handler covers only later
  // enables, putting the pooled vehicle back into this container each time; InitWork does the
  // first setup.
  OnEnableEvent += () =>
  {
   if (!m_vehicle)
    return;
   int layer = LayerMask.NameToLayer("UI3D");
   m_vehicle.gameObject.layer = layer;
   NGUITools.SetChildLayer(m_vehicle.transform, layer);
   m_vehicle.SmokeEffect.gameObject.SetActive(false);
   // 자식 Transform으로 차량 삽입
   m_vehicle.m_transform.SetParent(m_container);
   m_vehicle.m_transform.localPosition = Vector3.zero;
   m_vehicle.m_transform.localRotation = Quaternion.identity;
   m_vehicle.m_transform.localScale = Vector3.one;
   m_vehicle.gameObject.SetActive(true);
   m_vehicle.StopEffect();
  };
 }
 public void InitWork(VehicleData data)
 {
  m_vehicleData = data;

  List<VehicleObject> pool = GameManager.Instance.m_vehiclePool;
  if (pool == null || pool.Count < 1)
   return;
  // The pool is searched only while nothing is bound, so repeated InitWork calls keep the first
  // vehicle whose m_idx matches.
  if (!m_vehicle)
  {
   for (int i = 0; i < pool.Count; i++)
   {
    if (pool[i].m_idx == m_vehicleData.m_idx)
    {
     m_vehicle = pool[i];
     break;
    }
   }
  }
  if (!m_vehicle)
   return;
  int layer = LayerMask.NameToLayer("UI3D");
  m_vehicle.gameObject.layer = layer;
  // Setting the root layer alone would leave child renderers on their old layer, so SetChildLayer
  // moves the whole hierarchy.
  NGUITools.SetChildLayer(m_vehicle.transform, layer);
  m_vehicle.SmokeEffect.gameObject.SetActive(false);
  // 자식 Transform으로 차량 삽입
  m_vehicle.m_transform.SetParent(m_container);
  m_vehicle.m_transform.localPosition = Vector3.zero;
  m_vehicle.m_transform.localRotation = Quaternion.identity;
  m_vehicle.m_transform.localScale = Vector3.one;
  m_vehicle.gameObject.SetActive(true);
  m_vehicle.StopEffect();
 }
}
