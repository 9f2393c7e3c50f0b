using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Path follower with health, a floating health bar and four forward raycasts that set avoidance
/// for the vehicle controllers.
/// </summary>
public class enemy : MonoBehaviour
{

		public float speed = 10f;
		public float health = 100;
		public Transform pathToFollow;
		public PlayerStat playerstats;
		//the way way point will follow
		public List<Transform> nodes;
		[Header("health Bar settings")]
		public GameObject healthBar;
		public Vector3 healthBarOffSet;
        //ai sensors
        [Header("sensors")]
        [Header("AI controllers")]
        public float sensorLenght = 10f;
		public bool avoiding;
		public float multiplier;
		public Vector3 frontSensorPos = new Vector3(0, -0.5f, 0); 
		public float sideSensorPos = 1f;
		public float frontSensorAngle = 30f;
        private float starHealth;
		[Header("unity Setup fields")]
		public bool islovmotion;
        public GameObject explosionObject;
        public Transform[] explosionLocations;
        public bool detroyed;
        //the current place in the array of the way way point
        public int currantNode;

		// Use this for initialization
		void Start()
		{
            starHealth = health;
					if(healthBar != null)
					{
							// Replaces the prefab reference with a scene copy, so later updates
							// and the Destroy call on death act on the copy.
							healthBar = (GameObject)Instantiate(healthBar, transform.position+ healthBarOffSet, healthBar.transform.rotation);

					}

					if (pathToFollow != null)
					{
							setPathPoints();
					}

		}

		// Update is called once per frame
		void Update()
		{
				// function to move in the path
			if (GameManager.GameIsOver)
			{
				// Destroy takes effect at the end of the frame, so the rest of this Update still
				// runs.
				Destroy(gameObject);
			}

				sensor();
				updateHealthBar();

				if (nodes.Count >= 1)
				{
						checkDistance();
					
				}

		}

		public void takeDamage(float amount)
		{
				//takedamag function takes the ammont that the enemy is damaged
				// An enemy already dead waits for the end of the frame and takes no more hits.
				if (health <= 0) return;
				health -= amount;
				if (health <= 0)
				{

						if (healthBar != null)
						{
								Destroy(healthBar);
						}
						// Only objects tagged enemy count as kills, but every death pays 10 money.
						if (gameObject.tag == "enemy")
						{
								PlayerStat.kills++;
						}
						PlayerStat.Money += 10;
						// No early return, so the explosion and bar code below still runs during
						// the killing hit.
						Destroy(gameObject);

				}

				// Fires once, the first time health falls below 40 percent; with 100 start health,
				// 39 triggers it and each location gets an explosion parented to the body.
				if (health / starHealth < 0.4f && detroyed == false)
				{
						detroyed = true;
						for (int i = 0; i < explosionLocations.Length; i++)
						{
								GameObject explosionClone = (GameObject)Instantiate(explosionObject, explosionLocations[i].position, explosionLocations[i].rotation);
								explosionClone.transform.SetParent(transform);
						}
				}


				if (healthBar != null)
				{
						updateHealthBar();
				}
		}
		void sensor()
		{
				// Left sensors push right (+1 straight, +0.5 angled) and right sensors push left;
				// terrain hits are ignored.
				multiplier = 0f;
				RaycastHit hit;
				Vector3 sensorStartPos = transform.position;
				sensorStartPos += transform.up * frontSensorPos.y;
				sensorStartPos += transform.forward * frontSensorPos.z;
				avoiding = false;
				//front sensor
				sensorStartPos += transform.right * sideSensorPos;

				if (Physics.Raycast(sensorStartPos, transform.forward, out hit, sensorLenght))
				{
						Debug.DrawLine(sensorStartPos, hit.point);
						if (!hit.collider.CompareTag("Terrain"))
						{
								avoiding = true;
								multiplier--;
						}

				}

				//front right sensor
				if (Physics.Raycast(sensorStartPos, Quaternion.AngleAxis(frontSensorAngle, transform.up) * transform.forward, out hit, sensorLenght)) 
				{
						Debug.DrawLine(sensorStartPos, hit.point);
						if (!hit.collider.CompareTag("Terrain"))
						{
								avoiding = true;
								multiplier -= 0.5f;
						}

				}
				//front left sensor
					sensorStartPos -= transform.right * sideSensorPos * 2;

				if (Physics.Raycast(sensorStartPos, transform.forward, out hit, sensorLenght))
				{
						Debug.DrawLine(sensorStartPos, hit.point);
						if (!hit.collider.CompareTag("Terrain"))
						{
								avoiding = true;
								multiplier++;
						}

				}
				//front left angle sensor

				if (Physics.Raycast(sensorStartPos, Quaternion.AngleAxis(-frontSensorAngle, transform.up) * transform.forward, out hit, sensorLenght)) {
						Debug.DrawLine(sensorStartPos, hit.point);
						if (!hit.collider.CompareTag("Terrain"))
						{
								avoiding = true;
								multiplier += 0.5f;
						}

				}

				// When both sides cancel out, a centre ray decides and steers right by default.
				if (avoiding && multiplier == 0)
				{
						 sensorStartPos = transform.position;
						sensorStartPos += transform.up * frontSensorPos.y;
						sensorStartPos += transform.forward * frontSensorPos.z;
						if (Physics.Raycast(sensorStartPos, transform.forward, out hit, sensorLenght))
						{
								Debug.DrawLine(sensorStartPos, hit.point);
								if (!hit.collider.CompareTag("Terrain"))
								{
										avoiding = true;
										multiplier++;
								}

						}
				}
		}
		public void selectPath(Transform path)
	{
		pathToFollow = path;
	}



	void setPathPoints()
	{
			if(pathToFollow == null)
			{
				return;
			}
		// GetComponentsInChildren includes the root, which is skipped; nodes follow child order,
		// so their order sets the route.
		Transform[] allPathTransforms = pathToFollow.GetComponentsInChildren<Transform>();
		nodes = new List<Transform>();
		for (int i=0; i<allPathTransforms.Length; i++)
		{
			if(allPathTransforms[i].transform != pathToFollow.transform)
			nodes.Add(allPathTransforms[i]);



		}
	}

		void updateHealthBar()
		{
				if (healthBar != null)
				{
				healthBar.transform.position = transform.position + healthBarOffSet;

						healthBar.GetComponent<HealthBar>().updateHealthBar(health / starHealth);

				}
		}

		void checkDistance()
		{
				//check the distance between the ai and each point from the array of nodes
				if (Vector3.Distance(transform.position, nodes[currantNode].position) < 2f)
				{
						if (currantNode == nodes.Count - 1)
						{
						// The last node costs one life and removes the enemy; a soldier's SoldierAi
						// walks to it and does both itself, so the life is counted once.
						if (GetComponent<SoldierAi>() != null) return;
						PlayerStat.Lives--;
						Destroy(gameObject);


						}else
						{
								currantNode++;
						}
				}
		}
}
