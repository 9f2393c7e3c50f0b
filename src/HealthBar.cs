using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour {

	public Image bar;

	// Shows the share of health left, 0 to 1, as the bar's fill.
	public void updateHealthBar(float health)
	{
		bar.fillAmount = health;
	}
}
