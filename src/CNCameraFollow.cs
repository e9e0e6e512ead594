using UnityEngine;

/// <summary>
/// On "Main Camera": shows the hero for GameVar.mCharacter (the girl "hunter", else "gumtusa"),
/// hides the other, and follows the one shown from above.
/// </summary>
public class CNCameraFollow : MonoBehaviour {

	public GameObject hunter;
	public GameObject gumtusa;
	public Vector3 offset;
	Transform target;

	void Start () {
		ChangeCharacter();
	}

	void LateUpdate () {
		transform.position = target.position + offset;
	}

	public void ChangeCharacter(){
		bool girl = GameVar.mCharacter == "girl";
		// The new hero takes over where the one shown now stands.
		if(!girl && hunter.activeSelf){
			gumtusa.transform.position = hunter.transform.position;
		}
		hunter.SetActive(girl);
		gumtusa.SetActive(!girl);
		target = girl ? hunter.transform : gumtusa.transform;
	}
}
