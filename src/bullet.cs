/*
 * Once seek gives it a target, the projectile flies straight at it each frame; on arrival it
 * damages the target's enemy component, leaves a two-second impact effect and removes itself, and
 * if the target is lost it removes itself at once.
 */
using UnityEngine;

public class bullet : MonoBehaviour {

	private Transform target;
	public Transform impactEffect;
	public Transform smokeEffect;
	public float speed = 60f;
	public float Damage = 60f;

	public bool isFireSmoke;
	public bool isExplosion;


	void Start()
	{

	}

	public void seek(Transform _target)
	{

		if (isFireSmoke)
		{
			if(smokeEffect != null)
			{
				smokeEffect.gameObject.SetActive(true);
				smokeEffect.GetComponent<ParticleSystem>().Play();
			}
		
		}
		target = _target;
	}

	void Update () {
		if (target == null)
		{
				Destroy(gameObject);
				return;
		}
			Vector3 dir = target.position - transform.position;

			transform.rotation = Quaternion.LookRotation(dir);

		float distanceThisFrame = speed * Time.deltaTime;
		// A step that would reach or pass the target counts as a hit, e.g. speed 60 over 0.02 s
		// covers 1.2 units.
		if(dir.magnitude <= distanceThisFrame)
		{

			hitTarget();
			return;
		}
		transform.rotation = Quaternion.LookRotation(dir);
		transform.Translate(dir.normalized * distanceThisFrame,Space.World);
		
		
	}

	void hitTarget()
	{
		target.GetComponent<enemy>().takeDamage(Damage);


		if (impactEffect != null)
		{
			
			// A copy of the effect plays where the bullet hits, so it outlives the bullet.
			GameObject effect = (GameObject)Instantiate(impactEffect.gameObject, transform.position, transform.rotation);
			effect.GetComponent<ParticleSystem>().Play();	
			Destroy(effect, 2f);
		}

		Destroy(gameObject);
	}
}
