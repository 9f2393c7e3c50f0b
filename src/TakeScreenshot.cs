/*
 * Each F9 press saves a screen capture as a PNG, counting up until it finds a file name not yet on
 * disk.
 */
using UnityEngine;
using System.IO;

public class TakeScreenshot : MonoBehaviour {

	private int screenshotCount;

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("f9"))
		{
			string fileName;
			do
			{
				screenshotCount++;
				fileName = "screenshot" + screenshotCount.ToString() + ".png";

			} while (File.Exists(fileName));

			Application.CaptureScreenshot(fileName);
		}
	}
}
