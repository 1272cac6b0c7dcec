/*
 * Spawns shooting-star and asteroid prefabs as children of this object, at random positions, on
 * two repeating timers. Start records the active scene and this object's position, then schedules
 * SpawnStars and SpawnAsteroids to begin after 1 second at their own inspector-set intervals. In
 * the start-menu scene, objects appear in a box offset from this object. In other scenes they use
 * fixed world ranges chosen by ToggleViews.instance.isClose, and successive spawns alternate
 * between two z bands.
 */
using UnityEngine;

using UnityEngine.SceneManagement;


public class ShootingStarSpawner : MonoBehaviour {

	private Vector3 starSpawnPos;
	private Vector3 asteroidSpawnPos;

	private Vector3 parentLocation;

	public GameObject shootingStar;
	public GameObject asteroid;
	public float SpawnStarFrequency;
	public float SpawnAsteroidFrequency;

	private float starAngle;
	/// <summary>
	/// These counters only drive the odd/even z alternation and grow by one per spawn.
	/// </summary>
	private int spawnStarCounter = 0;
	private int spawnAsteroidCounter = 0;

	private Scene currentScene;

	// Use this for initialization
	void Start () {
		currentScene = SceneManager.GetActiveScene ();
		// Cached once, so moving this object later does not shift the start-menu spawn box.
		parentLocation = transform.position;
		// InvokeRepeating looks methods up by name, so renaming SpawnStars or SpawnAsteroids stops
		// spawning without a compile error.
		InvokeRepeating ("SpawnStars", 1f, SpawnStarFrequency);
		InvokeRepeating ("SpawnAsteroids", 1f, SpawnAsteroidFrequency);
	}



	void SpawnStars ()
	{
		spawnStarCounter += 1;
		GameObject newStar;
		// Menu layout: for a parent at (0,0,0), x is −100, y falls in −50..50 and z in 0..100,
		// with a tilt of 60 to 80 degrees about z.
		if (currentScene.name == "00 Start Menu") {
			starSpawnPos.x = parentLocation.x - 100f;
			starSpawnPos.y = parentLocation.y + Random.Range (-50f, 50f);
			starSpawnPos.z = parentLocation.z + Random.Range (0f, 100f); 
			starSpawnPos = new Vector3 (starSpawnPos.x, starSpawnPos.y, starSpawnPos.z);
			starAngle = Random.Range (60f, 80f);
			newStar = Instantiate (shootingStar, starSpawnPos, Quaternion.Euler (0f, 0f, starAngle)); 
			// Assigning transform.parent keeps the world position given to Instantiate, so the
			// spawn coordinates are unchanged.
			newStar.transform.parent = transform;
			return;
		}

		// The counter alternates sides, e.g. the first spawn (counter 1, odd) uses z between −140
		// and −80 and the second uses z 20 to 80.
		if (ToggleViews.instance.isClose) {
			starSpawnPos.x = Random.Range (-300f, -100f);
			starSpawnPos.y = Random.Range (50f, 200f);
			if (spawnStarCounter % 2 == 0) {
				starSpawnPos.z = Random.Range (20f, 80f); 
			} else {
				starSpawnPos.z = Random.Range (-80f, -140f); 
			}
			starSpawnPos = new Vector3 (starSpawnPos.x, starSpawnPos.y, starSpawnPos.z);
			starAngle = Random.Range (60f, 90f);
			newStar = Instantiate (shootingStar, starSpawnPos, Quaternion.Euler (0f, 0f, starAngle)); 
			newStar.transform.parent = transform;
		} else {

			// In the far view both z bands move toward negative z: even spawns use −10 to 50 and
			// odd spawns −170 to −110.
			starSpawnPos.x = Random.Range (-300f, -100f);
			starSpawnPos.y = Random.Range (50f, 200f);
			if (spawnStarCounter % 2 == 0) {
				starSpawnPos.z = Random.Range (-10f, 50f); 
			} else {
				starSpawnPos.z = Random.Range (-110f, -170f); 
			}
			starSpawnPos = new Vector3 (starSpawnPos.x, starSpawnPos.y, starSpawnPos.z);
		starAngle = Random.Range (60f, 90f);
			newStar = Instantiate (shootingStar, starSpawnPos, Quaternion.Euler (0f, 0f, starAngle)); 
			newStar.transform.parent = transform;
		}




	}

	/// <summary>
	/// Same layout as SpawnStars but farther out. starSpawnPos is overwritten here too, though the
	/// asteroid is placed at asteroidSpawnPos.
	/// </summary>
	void SpawnAsteroids ()
	{
		spawnAsteroidCounter += 1;
		GameObject newAsteroid;

		if (currentScene.name == "00 Start Menu") {
			asteroidSpawnPos.x = parentLocation.x - 100f;
			asteroidSpawnPos.y = parentLocation.y + Random.Range (-50f, 50f);
			asteroidSpawnPos.z = parentLocation.z + Random.Range (0f, 100f); 
			starSpawnPos = new Vector3 (asteroidSpawnPos.x, asteroidSpawnPos.y, asteroidSpawnPos.z);
			starAngle = Random.Range (60f, 80f);
			newAsteroid = Instantiate (asteroid, asteroidSpawnPos, Quaternion.Euler (0f, 0f, starAngle)); 
			newAsteroid.transform.parent = transform;
			return;
		}
		// Asteroids spawn higher and farther out than stars, at x −300 to −200 and y 100 to 300,
		// with close-view z bands of 100 to 200 or −230 to −130.
		if (ToggleViews.instance.isClose) {
			asteroidSpawnPos.x = Random.Range (-300f, -200f);
			asteroidSpawnPos.y = Random.Range (100f, 300f);
			if (spawnAsteroidCounter % 2 == 0) {
				asteroidSpawnPos.z = Random.Range (100f, 200f); 
			} else {
				asteroidSpawnPos.z = Random.Range (-130f, -230f);
			}
			starSpawnPos = new Vector3 (asteroidSpawnPos.x, asteroidSpawnPos.y, asteroidSpawnPos.z);
			starAngle = Random.Range (60f, 80f);
			newAsteroid = Instantiate (asteroid, asteroidSpawnPos, Quaternion.Euler (0f, 0f, starAngle)); 
			newAsteroid.transform.parent = transform;
		} else {

			// Far-view asteroid z bands: even spawns 70 to 170, odd spawns −260 to −160.
			asteroidSpawnPos.x = Random.Range (-300f, -200f);
			asteroidSpawnPos.y = Random.Range (100f, 300f);
			if (spawnAsteroidCounter % 2 == 0) {
				asteroidSpawnPos.z = Random.Range (70f, 170f); 
			} else {
				asteroidSpawnPos.z = Random.Range (-160f, -260f);
			}
			starSpawnPos = new Vector3 (asteroidSpawnPos.x, asteroidSpawnPos.y, asteroidSpawnPos.z);
			starAngle = Random.Range (60f, 80f);
			newAsteroid = Instantiate (asteroid, asteroidSpawnPos, Quaternion.Euler (0f, 0f, starAngle)); 
			newAsteroid.transform.parent = transform;
		}
	}
}
