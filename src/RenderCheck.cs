/*
 * Trigger volume that shows listed spawned objects while they are inside it and hides them when
 * they leave. Only the six exact clone names in RenderCheckMenu qualify, and each enter or exit
 * picks which renderers to toggle by name.
 */
using UnityEngine;

public class RenderCheck : MonoBehaviour {

	GameObject Obj;
	bool r;

	void OnTriggerEnter(Collider c){
		Obj = c.gameObject;
		if(RenderCheckMenu(Obj.name)){
			if(Obj.name.Equals("pTower(Clone)")){
				// Towers toggle both the child "a" and the root renderer, RockC toggles only the
				// grandchild "a/b", and the turret toggles its Body and Head children. Any other
				// listed name toggles the root renderer.
				Obj.gameObject.transform.FindChild("a").gameObject.renderer.enabled = true;
				Obj.gameObject.renderer.enabled = true;
			}else if(Obj.name.Equals("RockC(Clone)")){
				Obj.gameObject.transform.FindChild("a").FindChild("b").gameObject.renderer.enabled = true;
			}else if(Obj.name.Equals("mTurret01(Clone)")){
				Obj.gameObject.transform.FindChild("Body").gameObject.renderer.enabled = true;
				Obj.gameObject.transform.FindChild("Head").gameObject.renderer.enabled = true;
			}else{
				Obj.gameObject.renderer.enabled = true;
			}
		}
	}
	
	void OnTriggerExit(Collider c){
		Obj = c.gameObject;
		if(RenderCheckMenu(Obj.name)){
			// Must mirror OnTriggerEnter so that each renderer turned on is turned off again.
			if(Obj.name.Equals("pTower(Clone)")){
				Obj.gameObject.transform.FindChild("a").gameObject.renderer.enabled = false;
				Obj.gameObject.renderer.enabled = false;
			}else if(Obj.name.Equals("RockC(Clone)")){
				Obj.gameObject.transform.FindChild("a").FindChild("b").gameObject.renderer.enabled = false;
			}else if(Obj.name.Equals("mTurret01(Clone)")){
				Obj.gameObject.transform.FindChild("Body").gameObject.renderer.enabled = false;
				Obj.gameObject.transform.FindChild("Head").gameObject.renderer.enabled = false;
			}else{
				Obj.gameObject.renderer.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Matching is on exact instance names including "(Clone)", so a renamed object is never
	/// toggled.
	/// </summary>
	bool RenderCheckMenu (string _name){
		r = false;
		if(_name.Equals("pTrees(Clone)")){
			r = true;
		}else if(_name.Equals("pBigtrees(Clone)")){
			r = true;
		}else if(_name.Equals("pTower(Clone)")){
			r = true;
		}else if(_name.Equals("pBigTower(Clone)")){
			r = true;
		}else if(_name.Equals("RockC(Clone)")){
			r = true;
		}else if(_name.Equals("mTurret01(Clone)")){
			r = true;
		}
		
		return r;
	}
	
}
