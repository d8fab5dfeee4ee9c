using UnityEngine;
using System.Collections.Generic;

//use waveDelay & startOnVelocity to tweak start & frequency of waves
public class WaterThreadingEffect_beings : MonoBehaviour
{
	public Transform prefabWave;
	public Transform prefabWaveGreen;
	private float waterfxDelta = 0.1f;

	/// <summary>
	/// waveS and waveSLife are parallel lists; an index refers to the same wave in both.
	/// </summary>
	private List<Transform> waveS = new List<Transform>();
	private List<float> waveSLife = new List<float>();
	
	private Vector3 previousPosition;

	public float life = 2f;// life before deletion
	public float waveDelay; //change this to release waves less frequently
	public float staticWaveDelay;//delay when object is not moving
	private float tempStatic;
	public float startOnVelocity; //wave generation starts when velocity crosses this value
	
	private Transform tempObj;


	void Start ()
	{
			previousPosition = transform.position;

	}




	void OnCollisionEnter(Collision collisionInfo) {
	
		//switch to green waves on contact with the player or a being
		if (collisionInfo.gameObject.name == "PLayer" || collisionInfo.gameObject.tag == "being"){
			// Once switched, later waves stay green for the life of this object.
			prefabWave = prefabWaveGreen;
		}
	}
	
	void Update ()
	{
		Vector3 velocity = transform.rigidbody.velocity;
		// While moving, a wave is released each time the distance travelled reaches waveDelay;
		// while slow, one is released every staticWaveDelay seconds.
		if (velocity.magnitude > startOnVelocity) {
			waterfxDelta += Mathf.Abs ((transform.position-previousPosition).magnitude);
			if (waterfxDelta >= waveDelay) {
				tempObj = Instantiate (prefabWave, new Vector3(transform.position.x,0,transform.position.z), prefabWave.rotation) as Transform;
				waveS.Add (tempObj);
				waveSLife.Add(life);
				waterfxDelta = 0;
			}
		}
		else{
			tempStatic += Time.deltaTime;
			if (tempStatic >= staticWaveDelay){
				tempObj = Instantiate (prefabWave, new Vector3(transform.position.x,0,transform.position.z), prefabWave.rotation) as Transform;
				tempObj.GetComponent<ParticleSystem>().startLifetime = life;
				waveS.Add (tempObj);
				waveSLife.Add(life);
				tempStatic = 0;
			}
		}
		

		
		previousPosition = transform.position;
		
		if (waveS.Count > 0) {
			for (int i = 0; i < waveS.Count; i++) {
				//change wave color
				waveS[i].renderer.material.SetColor("_TintColor", waveS[i].renderer.material.GetColor("_TintColor") - new Color(0, 0, 0, Time.deltaTime * (1/life)));

				waveSLife[i] = waveSLife[i] - Time.deltaTime;
				if (waveSLife[i] <= 0f) {
					DestroyImmediate(waveS[i].renderer.material);
					Destroy(waveS[i].gameObject);
					// Removing at i shifts the next wave into slot i, and it skips its update this
					// frame.
					waveS.RemoveAt(i);
					waveS.TrimExcess();
					waveSLife.RemoveAt(i);
					waveSLife.TrimExcess();
				}
			}
		}

	}

}
