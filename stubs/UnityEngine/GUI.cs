// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout): nothing is drawn. The host sends an OnGUI pass through
// Player.SendGUI, naming the button label it clicks and the texts it types into the text fields (by their order in the
// pass); in that pass a button with that label returns true and those fields return the typed text.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		internal static string clicked;
		internal static string[] typed = new string[0];
		internal static int field;

		public static bool Button(Rect position, string text) { return text == clicked; }

		/// <summary>The window's contents are laid out in the same pass.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			func(id);
			return clientRect;
		}

		internal static string TextField(string text)
		{
			int index = field++;
			return index < typed.Length && typed[index] != null ? typed[index] : text;
		}
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }

		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(text); }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }

		public static void EndHorizontal() { }

		public static void BeginVertical(params GUILayoutOption[] options) { }

		public static void EndVertical() { }
	}
}
