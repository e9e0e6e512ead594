/*
 * Exit popup handlers: ExitRoutine saves GameVar and ends the plugin session before quitting, no
 * hides the popup, and link opens a store page.
 */
using UnityEngine;
using System.Collections;

public class CtrExit : MonoBehaviour {

	IEnumerator ExitRoutine(){ 
		yield return StartCoroutine( Save() );
		yield return null;
		Application.Quit();
	}

	IEnumerator Save() {
		GameVar.Save();
		IgaworksUnityPluginAOS.Common.endSession();
		yield return null;
	}

	public void no(){
		gameObject.SetActive(false);
	}

	public void link(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=JallaNix");
	}

}
