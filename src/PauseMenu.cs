/*
 * Escape shows or hides the pause panel, stopping game time while it is shown; retry and menu save
 * through GameManager, then load a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PauseMenu : MonoBehaviour
{
		public GameObject ui;
		

		void Update()
		{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
						Toggle();
				}
		}

	public void Toggle()
	{
			ui.SetActive(!ui.activeSelf);
			if (ui.activeSelf)
			{
					Time.timeScale = 0f;
			}
			else
			{
					Time.timeScale = 1f;
			}
	}
	public  void Retry()
	{
			GameManager.instance.saveData();
			// Hiding the panel sets time scale back to one before the reload.
			Toggle();
			
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		
	}

	public void menu()
	{
			Time.timeScale = 1f;
			GameManager.instance.saveData();
			SceneManager.LoadScene("mainScene");
	}
}
