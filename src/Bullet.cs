/*
 * Projectile that lives at most seven seconds and is destroyed on its first collision, damaging
 * Player-tagged targets through GameVar.UpdateMyHP.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	void Start () {

		Destroy (this.gameObject,7.0f);
		
	}
	
	//충돌처리
	void OnCollisionEnter( Collision other )   
	{  
		if( other.transform.CompareTag("Player") ){
		
			GameVar.UpdateMyHP("Bullet");
		}
		
		Destroy(transform.gameObject);
	}
}
