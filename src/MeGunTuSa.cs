using UnityEngine;

/// <summary>
/// Empty component; all gumtusa behaviour is handled in Me.
/// </summary>
public class MeGunTuSa : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
