/*
 * A stand-in for the Unity engine (not Unity's code): the keys and mouse of one frame. The example
 * and the tests set them before a frame; the player loop clears them after it.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Space, S, X, Y, Z, RightArrow
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		static readonly HashSet<int> buttons = new HashSet<int>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
		public static bool GetKeyUp(KeyCode key) => released.Contains(key);
		public static bool GetMouseButton(int button) => buttons.Contains(button);

		public static void Hold(KeyCode key) => held.Add(key);
		public static void Release(KeyCode key) => released.Add(key);
		public static void HoldMouseButton(int button) => buttons.Add(button);

		internal static void Clear()
		{
			held.Clear();
			released.Clear();
			buttons.Clear();
		}
	}
}
