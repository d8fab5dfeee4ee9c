/*
 * Moves the player platform from keyboard input and lifts it with a force while space is held. It
 * fires pellets upward and draws restart, exit and mute buttons along with a pellet count.
 */
using UnityEngine;

public class platform_movement : MonoBehaviour {

	public float sideRate = 40;
	public float ascendForce;
	public Rigidbody pelletPrefab;
	public float initialVelocity;
	private int pelletsFired;
	private bool isMute;
	
	// size of the buttons
	private float buttonWidth = 100;
	private float buttonHeight = 50;
	
	void Start () {

	}
	
	
	void Update () {
	
		if (Input.GetAxis("Horizontal") != 0){
			// Dividing by sideRate turns the axis value into a per-frame step: with the default
			// 40, a full axis value of 1 moves 0.025 units each frame, so speed depends on frame
			// rate.
			transform.Translate(Input.GetAxis("Horizontal")/sideRate,0,0, Space.World);
			
		}
		
		if (Input.GetAxis("Vertical") != 0){
			transform.Translate(0,0,Input.GetAxis("Vertical")/sideRate, Space.World);
			
		}

		if (Input.GetKey("space")){
			// Force is added on every frame the key is held, so lift builds up over time.
			rigidbody.AddForce(0,ascendForce,0);
		}
		
		if (Input.GetButtonDown("Fire1")){
			Rigidbody pelletCopy = Instantiate(pelletPrefab, transform.position + Vector3.up, Quaternion.identity) as Rigidbody;
			pelletCopy.velocity = transform.TransformDirection(Vector3.up * initialVelocity);
			pelletsFired += 1;
		}

		
	}
	
	void OnGUI()
	{
		// are we clicking the Restart button?
		if (GUI.Button (new Rect (10, 10, buttonWidth, buttonHeight), "Restart!")) {
			// load the same level again
			Application.LoadLevel("lvl1");
		}
		
		// are we clicking the Exit button?
		if (GUI.Button (new Rect (10, 70, buttonWidth, buttonHeight), "Exit!")) {
			// exit
			Application.Quit ();
		}
		GUI.Label (new Rect (150, 50, 100, 20), "Pellets: " + pelletsFired);
		if (GUI.Button (new Rect (10, 140, buttonWidth, buttonHeight), "Mute")) {
			// Each click flips the flag, pausing or resuming all audio through the listener.
			isMute = !isMute;
			AudioListener.pause = isMute;
		}
	}
}
