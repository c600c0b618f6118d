using System.Collections;
using UnityEngine;

[System.Serializable]
public class LevelLoadFade : MonoBehaviour
{
	public float fadeTime = 0.5f;

	public void FadeAndLoadLevel(string levelName)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("LevelLoadFade FadeAndLoadLevel " + levelName);
		}
		StartCoroutine(Fade(levelName));
	}

	IEnumerator Fade(string levelName)
	{
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel(GetSceneVersion(levelName));
	}

	// Every build ships one version of each scene, under its own name.
	public static string GetSceneVersion(string levelName)
	{
		return levelName;
	}
}
