using UnityEngine;

public class ShipSpawner : MonoBehaviour 
{
	public GameObject Prefab;
	//spawns - how many units are spawned during one run
	public float maxSpawn = 1;
	private float spawns;
	
	//spawnTimer - Spawn after TIME run out.
	//respawnAfterZero - should the spawner be reset
	//delaySpawntime - TimeDelay between each spawn
	public float firstSpawnAfterTime;
	public float spawnTimer = 5;
	public bool respawnAfterZero = false;
	private float delaySpawnTime;
	
	// f.e. a formation of 3 units which are seperated
	public float delayByOneByOneSpawn = 0.5f;
	
	//Infinite..
	public float spawnUnitsXTime = 1;
	public float spawnAfterTime;
	
	
	void Start () 
	{
		// The inspector spawnTimer is overwritten; firstSpawnAfterTime sets the first wait.
		spawnTimer = firstSpawnAfterTime;
		spawns = maxSpawn;
	}
	
	void Update () 
	{
		if(spawnTimer > 0)
		{
			spawnTimer-=Time.deltaTime;
		}
		else
		{
			// With maxSpawn at 1 or less the delay is skipped, so one spawns each frame until
			// spawns run out.
			if(delaySpawnTime < Time.time || maxSpawn <= 1)
			{
				delaySpawnTime = delayByOneByOneSpawn + Time.time;
				Instantiate(Prefab,transform.position,transform.rotation);
				spawns--;
			}
			
			// A finished batch either waits spawnAfterTime and refills, or disables the spawner
			// for good.
			if(spawns <= 0)
			{
				if(respawnAfterZero)
				{
					spawnTimer = spawnAfterTime;
					spawns = maxSpawn;
				}
				else gameObject.SetActive(false);
			}
		}

	}
}
