// Stand-in for the maker's utility library Paladin.Util, written from the game's calls.
using UnityEngine;

namespace Paladin.Util
{
	public static class Utility
	{
		// True on the frame the back key (Escape on Android) goes down.
		public static bool onBack_check() => Input.GetKeyDown(KeyCode.Escape);
	}

	public static class ScreenParameter
	{
		// NGUI's scale of the screen height against the UI's design height of 480.
		public static float getRealScaleY() => Screen.height / 480f;
	}
}
