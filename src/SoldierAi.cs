/*
 * Moves a foot soldier: every 0.2 s UpdateTarget picks the nearest collider tagged tagef, and each
 * physics step FixedUpdate either chases and shoots that target or walks path nodes taken from its
 * own enemy component. Reaching the last node costs the player a life. The animator bools
 * shooting, idl and moving mirror which branch ran.
 */
using UnityEngine;
using System.Collections.Generic;
public class SoldierAi : MonoBehaviour
{
	
		public float rangeToShoot;
		public float rangeToFollow;
		public Transform firePoint;

		[Header("Gurd")]
		public bool cantMove;

		[Header("unity setup fields")]
		public Transform bulletObject;
		public Animator animator;
		public Transform SoundEffect;
		public Transform target;
		public enemy targetEnemy;
		public List<Transform> nodes;
		public int currantNode;

		[Header("wape attrs")]
		public string tagef = "enemy";
		public float fireRate = 1f;
		public float Damage =10f;
		/// <summary>
		/// Seconds left until the next shot; FixedUpdate reloads it with 1/fireRate once it is
		/// spent, e.g. fireRate 2 gives 0.5 s.
		/// </summary>
		private float fireCountDown = 1f;

		// Use this for initialization
		void Start ()
		{
				animator = GetComponent<Animator>();
				InvokeRepeating("UpdateTarget", 0f, 0.2f);
		}
	
		private void FixedUpdate()
		{
			// Reloading before the decrement lets followTarget see the count cross zero in the
			// step it happens, so at most one shot fires per period.
			if(fireCountDown <= 0)
			{
					fireCountDown = 1f / fireRate;
			}

			fireCountDown -= Time.deltaTime;

				if (target != null)
				{ 
						followTarget();
						
				}else if(nodes.Count <=0)
				{
						// With no target and no nodes, the soldier adopts its enemy component's
						// node list, sharing that same list object.
						setWayPoint();
			}else if(nodes.Count > 0)
				{
						goTarget();
						checkDistance();
				}
		}

		private void UpdateTarget()
		{
			float dis = Mathf.Infinity;
			int nearest = 0;
				// Candidates come from a sphere four units smaller than rangeToFollow, e.g. radius
				// 16 for rangeToFollow 20.
				Collider[] allTargetsInArea = Physics.OverlapSphere(transform.position, rangeToFollow - 4);

			// Any tagged collider off layer 9 beats the starting distance, so the nearest one is chosen.
			// Indexing assumes the sphere found at least one collider, the soldier's own included.
				for (int i = 0; i < allTargetsInArea.Length; i++)
				{

					if (allTargetsInArea[i].gameObject.CompareTag(tagef))
						{
					if (allTargetsInArea[i].gameObject.layer != 9 && Vector3.Distance(transform.position, allTargetsInArea[i].transform.position) < dis)  {
							dis = Vector3.Distance(transform.position, allTargetsInArea[i].transform.position);
							nearest = i;
											
					}

				}
				}

				// The tag is checked again because nearest stays 0 when nothing qualified; a miss
				// clears the target and two animator flags.
				if (allTargetsInArea[nearest].gameObject.CompareTag(tagef))
				{
					target = allTargetsInArea[nearest].gameObject.transform;
						targetEnemy = target.GetComponent<enemy>();
				}
				else 
				{

					target = null;
					animator.SetBool("shooting", false);
					animator.SetBool("idl", false);
				}
		}

		
		
		private void followTarget()
		{
				if (Vector3.Distance(target.position, transform.position) <= rangeToFollow+4 && target != null)
				{
						Vector3 dir = target.position - transform.position;
						dir.y = 0;
						transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), 0.1f);
						//walking animation

						

			if (dir.magnitude<rangeToFollow && dir.magnitude> rangeToShoot && !cantMove)
						{
								// Between rangeToShoot and rangeToFollow, unless cantMove is set,
								// the soldier steps 0.1 units along its own forward each physics
								// step.
								animator.SetBool("idl", false);
								animator.SetBool("shooting", false);
								animator.SetBool("moving", true);
								transform.Translate(0, 0, 0.1f);



						}
						else if (dir.magnitude < rangeToShoot)
						{
					
					if (fireCountDown <= 0f)
					{

						animator.SetBool("moving", false);
						animator.SetBool("idl", false);
						shoot();
						animator.SetBool("shooting", true);

					}
					else
					{
						animator.SetBool("shooting", false);
						animator.SetBool("idl", true);
						animator.SetBool("moving", false);
						}
					animator.SetBool("moving", false);
					}
				else
				{
						// Reached at rangeToFollow or up to four units beyond it, when cantMove
						// blocks walking, or exactly at rangeToShoot: the soldier neither walks
						// nor shoots.
						animator.SetBool("moving", false);
						animator.SetBool("shooting", false);
				}
				}else
				{
			animator.SetBool("idl", true);
						animator.SetBool("moving", false);
						animator.SetBool("shooting", false);
				}

		}
		void OnDrawGizmosSelected()
		{
				Gizmos.color = Color.red;
				Gizmos.DrawWireSphere(transform.position, rangeToShoot);
				Gizmos.color = Color.green;
				Gizmos.DrawWireSphere(transform.position, rangeToFollow);
		}
		private void shoot()
		{
				GameObject soundClone = (GameObject)Instantiate(SoundEffect.gameObject, firePoint.position, firePoint.rotation);
				GameObject bulletGo = (GameObject)Instantiate(bulletObject.gameObject, firePoint.position, firePoint.rotation);
				bullet bleet = bulletGo.GetComponent<bullet>();
				// Damage lands on the target when the shot fires; the spawned bullet is then sent
				// to seek the same target.
				targetEnemy.takeDamage(Damage);

				if (bleet != null)
				{
						bleet.seek(target);
				}

						Destroy(soundClone, 1f / fireRate);

		}

		private void goTarget()
		{
				Vector3 dir = nodes[currantNode].position - transform.position;
				dir.y = 0;
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), 0.1f);
				
				animator.SetBool("moving", true);
				animator.SetBool("idl", false);
				transform.Translate(0, 0, 0.1f);

		}

		private void checkDistance()
		{
			// Within 2 units of a node it moves on to the next one; e.g. with 5 nodes, arriving at
			// index 4 ends the walk.
			if(Vector3.Distance(transform.position, nodes[currantNode].position) < 2f)
			{
					if (currantNode == nodes.Count - 1)
					{
						PlayerStat.Lives--;
						Destroy(gameObject);
					
					}else
					{
							currantNode++;
					}
						
			}

		}
		private void setWayPoint()
		{
			enemy e = GetComponent<enemy>();
					if(e.nodes != null)
				{
					nodes = e.nodes;

				}
		}

}
