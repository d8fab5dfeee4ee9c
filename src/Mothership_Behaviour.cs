/*
 * Spawns enemy ships in an endless cycle of waves: octopus, then frog, then spider, then octopus
 * again. It also counts the objects that hit it. Update runs the cycle with a single countdown. At
 * the start of a wave the countdown is set to timeBetweenWave, and after each spawn it is set to
 * timeBetweenRelease. waveCounter holds how many ships of the current kind are still to come. Each
 * ship appears two units below this object.
 */
using UnityEngine;

public class Mothership_Behaviour : MonoBehaviour {

	private int hits = 0;
	public Transform octopusShip;
	public Transform frogShip;
	public Transform spiderShip;

	public int octopusNumber;
	public int frogNumber;
	public int spiderNumber;

	private int waveCounter;
	private float tempTimeBetweenRelease;

	public float timeBetweenRelease;
	public float timeBetweenWave;


	private string shipType;

	void Start() {
		shipType = "octopus";
		waveCounter = octopusNumber;
		// The first octopus ship appears only after the wave delay, not on the first frame.
		tempTimeBetweenRelease = timeBetweenWave;
	}

	void OnCollisionEnter(Collision collision) {
		// Every collision counts as a hit, and the colliding object is destroyed whatever its tag.
		hits += 1;
		Destroy(collision.gameObject);

	}

	void Update() {
		tempTimeBetweenRelease -= Time.deltaTime;
		if (shipType == "octopus"){
			if (waveCounter>0){
				if (tempTimeBetweenRelease <= 0){
					spawnOctopus();
					tempTimeBetweenRelease = timeBetweenRelease;
					waveCounter -=1;				
				}
			}
			else{
				// Switching kinds uses up one frame without spawning; if frogNumber is zero or
				// less, the next frame moves straight on to spiders.
				shipType = "frog";
				waveCounter = frogNumber;
				tempTimeBetweenRelease = timeBetweenWave;
			}	
		}
		
		else if (shipType == "frog"){
			if (waveCounter>0){
				if (tempTimeBetweenRelease <= 0){
					spawnFrog();
					tempTimeBetweenRelease = timeBetweenRelease;
					waveCounter -=1;				
				}
			}
			else{
				shipType = "spider";
				waveCounter = spiderNumber;
				tempTimeBetweenRelease = timeBetweenWave;
			}	
		}
		
		else if (shipType == "spider"){
			if (waveCounter>0){
				if (tempTimeBetweenRelease <= 0){
					spawnSpider();
					tempTimeBetweenRelease = timeBetweenRelease;
					waveCounter -=1;				
				}
			}
			else{
				shipType = "octopus";
				waveCounter = octopusNumber;
				tempTimeBetweenRelease = timeBetweenWave;
			}	
		}
	}
	
	void spawnOctopus() {
		Instantiate (octopusShip, transform.position + new Vector3(0,-2,0), octopusShip.rotation);
	}
	
	void spawnFrog() {
		Instantiate (frogShip, transform.position + new Vector3(0,-2,0), frogShip.rotation);
	}
	
	void spawnSpider() {
		Instantiate (spiderShip, transform.position + new Vector3(0,-2,0), spiderShip.rotation);
	}

	void OnGUI()
	{
		GUI.Label (new Rect (150, 10, 100, 20), "Hits: " + hits);

	}

}
