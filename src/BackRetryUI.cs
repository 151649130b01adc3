/*
 * Retry reloads the current scene through GameManager; back quits from MainMenu and otherwise
 * returns there, and MainMenu hides retry.
 */
using UnityEngine;

public class BackRetryUI : MonoBehaviour {

	public GameObject retryButton;
	
	void Start () {
	if (Application.loadedLevelName == "MainMenu")
	{
		retryButton.SetActive(false);
	}
	}
	
	private void retry()
	{
		GameManager.instance.reloadLevel(Application.loadedLevelName);
	}
	
	private void back()
	{
		if (Application.loadedLevelName == "MainMenu")
		{
			Application.Quit();
		}else
		{
			GameManager.instance.goToMainMenu();
		}
	}
}
