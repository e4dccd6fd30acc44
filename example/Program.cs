/*
 * Runs the slot screen as a console program. It builds the scene, then clicks the spin button once
 * per spin and calls Host.Step until the controller's OnStopEvent reports that every reel has
 * stopped. After each spin it prints each reel's visible marks, the won lines, the win label and
 * the player's coins.
 */
using System;
using UnityEngine;

// Starts the game from the scene and clicks the spin button a few times (count from args, default 3).
public static class Program
{
	public static void Main(string[] args)
	{
		int spins = args.Length > 0 ? int.Parse(args[0]) : 3;
		// A fixed seed makes the reel stops, and so the printed results, repeat from run to run.
		UnityEngine.Random.InitState(7);
		GameObject scene = Scene.Build();
		bool stopped = false;
		UISlotController.OnStopEvent += () => stopped = true;
		Host.Step();

		UISlotController controller = UISlotController.instance;
		for (int spin = 1; spin <= spins; spin++)
		{
			stopped = false;
			scene.GetComponentInChildren<UISpinButton>().gameObject.SendMessage("OnClick");
			// Each spin gets at most 3000 steps, and the loop ends as soon as the OnStopEvent
			// handler sets stopped.
			for (int frame = 0; !stopped && frame < 3000; frame++)
				Host.Step();

			Console.WriteLine("spin " + spin);
			foreach (UIBaraban baraban in controller.barabans)
			{
				string marks = "";
				for (int row = 0; row < baraban.sprite_count; row++)
					marks += " " + baraban.GetSpriteById(row).markInfo.spriteName;
				Console.WriteLine("  reel " + baraban.id + ":" + marks);
			}
			foreach (SpinResult.WonLineInfo line in controller.model.GetSpinResult().GetWonLines())
				Console.WriteLine("  won line " + line.line_id + ": " + line.score + " (" + line.leadMark.spriteName + ")");
			Console.WriteLine("  win " + scene.GetComponentInChildren<WinManager>().label_win_coins.text + ", coins " + World.player.get_coins());
			Host.Run(3);
		}
	}
}
