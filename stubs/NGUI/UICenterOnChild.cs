// Stand-in for NGUI's UICenterOnChild: centres a scroll view on one of its children and reports it.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    public void CenterOn(Transform target)
    {
        if (onCenter != null)
            onCenter(target.gameObject);
    }
}
