/*
 * Base class for the UI panels: it exposes enable, finish, disable and destroy as events that
 * subclasses hook, and routes closing through an optional finish handler.
 */
using System;
using UnityEngine;
public abstract class UIBase : MonoBehaviour
{
 public abstract string Name { get; }
 public abstract int Depth { get; set; }
 public bool IsActive { get { return gameObject.activeSelf; } }
 public event Action OnEnableEvent;
 public event Action OnFinishedEvent;
 public event Action OnDisableEvent;
 public event Action OnDestroyEvent;
 public void SetActive(bool value)
 {
  gameObject.SetActive(value);
 }
 public void RunFinishAndInactive()
 {
  if (!IsActive)
   return;
  // A finish handler takes over closing and must call SetActive(false) itself; without one the
  // panel hides at once.
  if (OnFinishedEvent != null)
   OnFinishedEvent();
  else
   SetActive(false);
 }
 protected virtual void OnEnable()
 {
  if (OnEnableEvent != null)
   OnEnableEvent();
 }
 protected virtual void OnDisable()
 {
  if (OnDisableEvent != null)
   OnDisableEvent();
 }
 protected virtual void OnDestroy()
 {
  if (OnDestroyEvent != null)
   OnDestroyEvent();
  Destroy(this);
 }
}
