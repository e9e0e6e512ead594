/*
 * A popup with a TextMesh message that hides itself when ok is called.
 */
using UnityEngine;

public class CtrPopup : MonoBehaviour
{
	public TextMesh txt;

	void SetText(string s)
	{		
		txt.text = s;
	}

	public void ok()
	{
		gameObject.SetActive (false);
	}
}
