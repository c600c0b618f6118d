// Stand-in for the UnityScript runtime that converted UnityScript code calls.
using System;

namespace UnityScript.Lang
{
	public class Array
	{
		object[] items;
		public Array(int length) { items = new object[length]; }
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public int length => items.Length;
		public void Sort(Comparison<object> comparison) => System.Array.Sort(items, comparison);
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string s) => int.Parse(s);
	}
}
