/*
 * The help button plays the click sound, hides the menu panel and shows the help page. webURL
 * holds the game's links.
 */
using UnityEngine;
using System;

[Serializable]
public class MainMenuHandler : MonoBehaviour
{
	// Index 2 is the mail link.
	public static String[] webURL = new String[] { "http://www.example.com", "http://www.example.com/fans", "mailto:service@example.com" };
	public UIPanel menuPanel;
	public HelpHandler helpHandler;

	public virtual void showPage(bool isShow)
	{
		menuPanel.gameObject.SetActive(isShow);
	}

	// callback event
	public virtual void OnButtonHelp(GameObject gameObject)
	{
		ConstInstance.PlaySound(0);
		if (Debug.isDebugBuild)
		{
			Debug.Log("MainMenuHandler OnButtonHelp()");
		}
		showPage(false);
		helpHandler.showPage(true);
	}
}
