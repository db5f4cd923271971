using UnityEngine;
using System.Collections.Generic;

public class WaveSpawner : MonoBehaviour {
	public int Direction;

	public List<GameObject> spawnPoints;
	public float SpawnRate;
	public float SpawnDiviation;
	public Quaternion directionAngle;

	float spawnTimer;
	float diviation;



	public GameObject spawnObj;

	public float hazardLevel; //level by which the spawn rate will be affected. 

	// Use this for initialization
	void Start () {
		diviation = Random.Range (0, SpawnDiviation);

		// Any value above SpawnRate plus deviation fires on the first Update.
		spawnTimer = 500;//so that they will be spawned right away

	}
	
	// Update is called once per frame
	void Update () {

		spawnTimer += Time.deltaTime;
		// The deviation is redrawn after each spawn.
		if (spawnTimer > (SpawnRate + diviation)) {
			spawnTimer = 0;
			diviation = Random.Range (0,SpawnDiviation);
			Vector3 pos = spawnPoints [Random.Range(0, spawnPoints.Count)].transform.position;
			Instantiate(spawnObj,pos,directionAngle); //spawn object
			// Not floored. With rate 3 and hazard 0.5 the interval goes 2.5, then 2. At zero or
			// below, a cat spawns every frame.
			SpawnRate -= hazardLevel;//decrease spawn by hazzard factor

		}
	}
}
