/*
 * Destroys every object that collides with this one, whatever it is.
 */
using UnityEngine;

public class Limit_Behaviour : MonoBehaviour {

	void Start () {
	
	}
	
	void OnCollisionEnter(Collision collision) {
		Destroy(collision.gameObject);
	}
	void Update () {
	
	}
}
