using UnityEngine;

[System.Serializable]
public class TabArrowHandler : MonoBehaviour
{
	public static TabArrowHandler instance;

	public void Awake()
	{
		instance = this;
	}

	// The arrows are this object's children.
	public void showArrow(bool isShow)
	{
		gameObject.SetActive(isShow);
	}
}
