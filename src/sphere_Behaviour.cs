/*
 * Shrinks this object when an enemy ship or a pellet hits it, then destroys the object that hit it
 * and plays a sound.
 */
using UnityEngine;

public class sphere_Behaviour : MonoBehaviour {
		
	private float originalX; //save original values to support mesh scaling
	private float originalY;
	private float originalZ;
	
	
	void Start () {
	
		originalX = transform.localScale.x;
		originalY = transform.localScale.y;
		originalZ = transform.localScale.z;
	
	}
	
	void OnCollisionEnter(Collision collisionInfo) {
	
		//reduce size on collision with an enemy
		if (collisionInfo.gameObject.tag == "enemyShip"){
		       	// An enemy hit removes 1% of the starting scale and a pellet 0.1%, so ten pellets
		       	// equal one enemy hit and the shrinking is linear, not compounding.
		       	transform.localScale -= new Vector3(0.01f*originalX, 0.01f*originalY, 0.01f*originalZ);
			Destroy(collisionInfo.gameObject);
			audio.Play();
		}
		
		else if (collisionInfo.gameObject.tag == "pellet"){
		       	transform.localScale -= new Vector3(0.001f*originalX, 0.001f*originalY, 0.001f*originalZ);
			Destroy(collisionInfo.gameObject);
			audio.Play();
		}
		
	}
	

	void Update () {
	
	}
}
