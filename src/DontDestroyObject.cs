/*
 * Keeps this object alive across scene loads when the Inspector flag is set.
 */
using UnityEngine;

public class DontDestroyObject : MonoBehaviour {

    [SerializeField]
    bool m_IsDontDestroy;

	// Use this for initialization
	void Awake () {
	    if(m_IsDontDestroy)
        {
            DontDestroyOnLoad(this);
        }
	}
}
