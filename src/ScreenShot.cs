using UnityEngine;
using System.IO;

/// <summary>
/// A simple test script.
/// Saves a screen shot of every frame into a new folder.
/// </summary>
public class ScreenShot : MonoBehaviour {
	public string folder = "ScreenshotFolder";
	/// <summary>
	/// Game time then advances 1/frameRate per frame, however long rendering takes, so every frame
	/// is captured.
	/// </summary>
	public int frameRate = 25;

	string realFolder = string.Empty;

	/// <summary>
	/// Sets Time.captureFramerate and creates a new folder to save the screenshots in,
	/// numbering it if the name is already taken.
	/// </summary>
	void Start () {
		// set the desired frame rate for recording.
		Time.captureFramerate = frameRate;

		realFolder = folder;

		int count = 1;
		// Appends 1, 2, ... until the name is free: ScreenshotFolder, then ScreenshotFolder1, then
		// ScreenshotFolder2.
		while (Directory.Exists(realFolder))
		{
			realFolder = folder + count;
			++count;
		}

		// Make the new folder to save the screenshots.
		Directory.CreateDirectory(realFolder);
	}
	
	/// <summary>
	/// Saves the screenshots to the assigned folder and makes a picture from each rendered frame
	/// </summary>
	void Update () 
	{
		//Set the path to save the next screenshot at.
		string name = string.Format("{0}/{1:D04} shot.png", realFolder, Time.frameCount);
		
		//Take a screenshot and write it to the next free space in the assigned folder
		Application.CaptureScreenshot(name); // in 3.4+
	}
}
