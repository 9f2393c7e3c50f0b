/*
 * Start stores the instance statically; showSpeed maps where a speed falls between min and max
 * onto an angle range and sets the object's z rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedMeter : MonoBehaviour {

	private Image niddle;
	private static float minAngle = 233;
	private static float maxAngle;
	private static SpeedMeter SPEEDOMETER;

	// Use this for initialization
	void Start () {
		SPEEDOMETER = this;


	}
	void FixedUpdate()
	{
		
	}

	public static void showSpeed(float speed,float min,float max)
	{
		float angle = Mathf.Lerp(minAngle, maxAngle, Mathf.InverseLerp(min, max, speed));
		SPEEDOMETER.transform.eulerAngles = new Vector3(0, 0, angle);
	}
}
