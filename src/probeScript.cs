/*
 * Sweeps the object's colour back and forth between colorStart and colorEnd, taking duration
 * seconds for each one-way pass.
 */
using UnityEngine;

public class probeScript : MonoBehaviour 
{
	public Color colorStart = Color.red;
	public Color colorEnd = Color.black;
	
	public float duration = 1.0F;
	
	void Update()
	{
		float t = Mathf.PingPong(Time.time, duration) / duration;
		renderer.material.color = Color.Lerp(colorStart, colorEnd, t);
	}
}
