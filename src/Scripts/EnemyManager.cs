/*
 * Clones enemy at a random spawn point, first after spawnTime seconds and then every spawnTime
 * seconds.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

	public GameObject enemy;
	public Transform[] spawnPoints;

	public float spawnTime =100f;

	// Use this for initialization
	void Start () {

		InvokeRepeating ("Spawn", spawnTime, spawnTime);
	}

	void Spawn () {

		// Integer Random.Range excludes the maximum, so the index runs from 0 to Length-1; at
		// least one spawn point is needed.
		int spawnPointIndex = Random.Range (0, spawnPoints.Length);
		Instantiate(enemy , spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
	}
}
