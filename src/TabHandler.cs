/*
 * Records the clicked tab by its position in tabs, or -1 if it is not there, then forwards the
 * click to messageTarget.
 */
using UnityEngine;

[System.Serializable]
public class TabHandler : MonoBehaviour
{
	public GameObject[] tabs;
	public GameObject messageTarget;
	public int tabIndex;

	public int getTabIndex()
	{
		return tabIndex;
	}

	public void OnClickTab(GameObject gameObject)
	{
		tabIndex = System.Array.IndexOf(tabs, gameObject);
		messageTarget.SendMessage("OnClickTab", gameObject);
	}
}
