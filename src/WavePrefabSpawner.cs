using UnityEngine;

/// <summary>
/// Spawns a grid of enemy prefabs at the spawn point whenever this object has no children left,
/// with each instance parented here. After each spawn the row count grows by one, up to
/// canGrowXTimes_Y times.
/// </summary>
public class WavePrefabSpawner : MonoBehaviour {
	public GameObject enemyPrefab;
	public int x_count;
	public int y_count;
	public int canGrowXTimes_Y = 3;
	private int grow;
	public bool IsSpawned = false;
	public GameObject Spawnpoint;
	// Use this for initialization
	void Start () {
		grow = canGrowXTimes_Y;
	}
	
	// Update is called once per frame
	void Update () {
		if(CanSpawnNew())
		{
			SpawnWave();	
			if(grow > 0)
			{
				grow--;
				y_count ++;	
			}	
		}
	}

	void SpawnWave()
	{
		this.transform.position = Spawnpoint.transform.position;
		for(int y = 0; y < y_count; y++)
		{
			for(int x = 0;x< x_count;x ++)
			{
				GameObject g = Instantiate(enemyPrefab) as GameObject;
				g.transform.parent = transform;
				// Centers the grid on the parent with 0.5 spacing; for x_count 4, the x offsets
				// are -0.75, -0.25, 0.25 and 0.75.
				g.transform.localPosition = new Vector2(-x_count * 0.25f + x*0.5f + 0.25f,-y_count * 0.25f + y*0.5f + 0.25f);
			}
		}
	}

	bool CanSpawnNew()
	{
		return transform.childCount <= 0;
	}
}
