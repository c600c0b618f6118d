// Stand-in for the UnityScript and Boo runtimes that converted UnityScript code calls.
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

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
		public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);
	}
}
