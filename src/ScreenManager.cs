using UnityEngine;

public static class ScreenManager
{
		// the match3 game is not part of this project
		public static void load_screen (EScreen screen)
		{
				Application.LoadLevel (screen.ToString ());
		}
}
