/*
 * Destroys the ship after maxHealth collisions of any kind; only pellets among the objects that
 * hit it are removed.
 */
using UnityEngine;

public class ships_Behaviour : MonoBehaviour {
	
	private int hits = 0;
	public int maxHealth;

	void Start () {
	
	}
	
	void OnCollisionEnter(Collision collision) {
	
		hits += 1;
		
		if (collision.gameObject.tag == "pellet"){
			Destroy(collision.gameObject);
		}
		
		if (hits >= maxHealth){
			Destroy(gameObject);
		}
	}
	
	void Update () {
	
	}
}
