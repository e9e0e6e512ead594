/*
 * Shows the store's item and price objects while a Player is within 5 units. It polls every 0.3 s,
 * starting after 1 s, rather than every frame. HideStuff hides them all and sets CLOSE for 5
 * seconds. While CLOSE is set, CheckPlayer does nothing, so the display stays hidden even with the
 * player standing nearby.
 */
using UnityEngine;
using System.Collections;

public class CtrStore : MonoBehaviour {
	public GameObject GumtusaItem;
	public GameObject PriceLight;
	public GameObject PriceGumtusa;
	public GameObject PriceGokkang;
  public GameObject PriceHP;
	public GameObject HPItem;
	public GameObject PriceRubi;
	public GameObject PriceBomb;
	public GameObject PriceGod;
	bool CLOSE;

	void Start () {
		GumtusaItem.SetActive(false);
		PriceLight.SetActive(false);
		PriceGumtusa.SetActive(false);
		PriceGokkang.SetActive(false);
        PriceHP.SetActive(false);
		HPItem.SetActive(false);
		PriceRubi.SetActive(false);
		PriceBomb.SetActive(false);
		PriceGod.SetActive(false);
		// Guards against a second InvokeRepeating schedule, which would run CheckPlayer twice per
		// period.
		if(!IsInvoking("CheckPlayer")){	
			InvokeRepeating("CheckPlayer", 1, 0.3f);
		} 
	}
	public void HideStuff(){
		GumtusaItem.SetActive(false);
		PriceLight.SetActive(false);
		PriceGumtusa.SetActive(false);
		PriceGokkang.SetActive(false);
		PriceHP.SetActive(false);
		HPItem.SetActive(false);
		PriceRubi.SetActive(false);
		PriceBomb.SetActive(false);
		PriceGod.SetActive(false);
		CLOSE = true;
	    // Each call starts its own 5 s timer, and the first timer to finish clears CLOSE.
	    StartCoroutine("delay");
	}
    IEnumerator delay(){
		yield return new WaitForSeconds(5);
		CLOSE = false;
    }
	// 상점소지캐릭터 반경
	public void CheckPlayer(){
		if(!CLOSE){
			bool found = false;
			// With several Player colliders in range, the first match is enough, so the loop
			// breaks there.
			Collider[] col = Physics.OverlapSphere(transform.position, 5);
		    
			foreach(Collider c in col){
			    if(c.CompareTag("Player")){
				found = true;
				break;
			    }
			}
			if(found){
				GumtusaItem.SetActive(true);
				PriceLight.SetActive(true);
				PriceGumtusa.SetActive(true);
				PriceGokkang.SetActive(true);
				PriceHP.SetActive(true);
				HPItem.SetActive(true);
				PriceRubi.SetActive(true);
				PriceBomb.SetActive(true);
				PriceGod.SetActive(true);
			}else{
				GumtusaItem.SetActive(false);
				PriceLight.SetActive(false);
				PriceGumtusa.SetActive(false);
				PriceGokkang.SetActive(false);
				PriceHP.SetActive(false);
				HPItem.SetActive(false);
				PriceRubi.SetActive(false);
				PriceBomb.SetActive(false);
				PriceGod.SetActive(false);
			}
		}
	}
}
