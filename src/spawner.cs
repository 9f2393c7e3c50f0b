using UnityEngine;

public class spawner : MonoBehaviour
{
		public Transform[] enemyPrefab;
		//enemy prefap to spawn
		public Transform[] spawnPoint;
		// the place to spawn the enemy
		private int diffulty;

		public float timeToSpawn = 5f;
		//time to spawn each enemy
		public float timeCounter = 2f;
		//the time to speawn the enemy

		private int currantDiffulty = 1;
		public bool canMultiP = true;
	// Use this for initialization
	void Start ()
		{
			// Reads GameManager from this same object; the stored value is not used afterwards.
			diffulty = GetComponent<GameManager>().difficulty - 1;
	}
	
	// Update is called once per frame
	void Update ()
		{
			//the function stop the spawner if the game is over
			if (GameManager.GameIsOver)
			{
					
				return; 
			}
			 //the function keep making a new enemy for timeToSpawn iteration
			if (timeCounter <= 0)
			{
				
					// Each wave makes the next gap one second longer: 5, then 6, 7 and so on,
					// after a first wave at 2 seconds.
					timeToSpawn++;
					spawnEnemy();
					timeCounter = timeToSpawn;
			}
			timeCounter -= Time.deltaTime;
	}

	void spawnEnemy()
	{
			int place = Random.Range(0, spawnPoint.Length);
		//randome place to spawn a number
			int enemyIndex = Random.Range(0  , enemyPrefab.Length);
			//randome enemy to spawn
			for (int j = 0; j < currantDiffulty; j++)
			{
				// Without multi-spawn, j jumps to the limit, so only one row spawns per wave.
				if(!canMultiP)
				{
						j = currantDiffulty;
				}
					// Each spawn point also serves as the path its enemies follow; extra rows are
					// offset by j on x and 10 times j on z.
					for (int i = 0; i < spawnPoint.Length; i++)
					{
						
							GameObject enemyClone = (GameObject)Instantiate(enemyPrefab[enemyIndex].gameObject,
							spawnPoint[i].position + new Vector3(j,0,j*10),
							Quaternion.identity);
							enemy ene = enemyClone.GetComponent<enemy>();
							ene.selectPath(spawnPoint[i]);
						
					}
			
			}

					// The row count grows by one per wave until it reaches the difficulty value.
					if (currantDiffulty <= GetComponent<GameManager>().difficulty - 1)
					{
							currantDiffulty++;
					}

			PlayerStat.Rounds++;

	}
}
