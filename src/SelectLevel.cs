/*
 * Reads the saved count of unlocked levels, gives buttons up to that count the normal sprite and
 * locks the rest; loadLevel shows a loading panel and loads the named scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class SelectLevel : MonoBehaviour
{

		public Sprite lockImage;
		public Sprite Button;
		public Transform buttonsList;
		public List<Button> buttons;
		public GameObject LoadingUi;

		
		void Start()
		{
			
				// A missing key reads as zero, so at least the first level is stored as unlocked.
				int i = PlayerPrefs.GetInt("levelUnlock");
				if (i < 1)
				{
						PlayerPrefs.SetInt("levelUnlock", 1);
				}
				int unlock = PlayerPrefs.GetInt("levelUnlock");
				Button[] btns = buttonsList.GetComponentsInChildren<Button>();
				for (int n = 1; n <= btns.Length; n++)
				{
						if (unlock >= n)
						{
								btns[n - 1].GetComponent<Image>().sprite = Button;
						}
						else
						{
							
								btns[n - 1].GetComponent<Image>().sprite = lockImage;
								btns[n - 1].enabled = false;
						}
				}
		}

		public void loadLevel(string title)
		{
				LoadingUi.SetActive(true);
				SceneManager.LoadScene(title);
		}

		
	}
