using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as Unity scripts do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	public static GameObject Launch(int seed = 1)
	{
		UnityEngine.Random.InitState(seed);
		GameObject scene = Scene.Build();
		Host.Step();
		return scene;
	}

	public static UISlotController Controller => UISlotController.instance;

	public static SlotModel Model => UISlotController.instance.model;

	public static void Send(Component target, string message, object value = null) => target.gameObject.SendMessage(message, value);

	// Frames until the controller raises OnStopEvent; returns the seconds they took.
	public static float RunUntilStopped()
	{
		bool stopped = false;
		Action onStop = () => stopped = true;
		UISlotController.OnStopEvent += onStop;
		int frames = 0;
		for (; !stopped && frames < 1000; frames++)
			Host.Step();
		UISlotController.OnStopEvent -= onStop;
		Assert.True(stopped);
		return frames * Host.dt;
	}

	// Every strip of the model becomes these entries (mark ids).
	public static void Strips(params int[][] strips)
	{
		for (int i = 0; i < strips.Length; i++)
			Model.barabans_info[i].strip = strips[i].Select(id => new KeyValuePair<byte, byte>((byte)id, 0)).ToList();
	}

	// Places marks by hand, rows 0..4 of each reel, in the spin result and on the reels' sprites.
	public static SpinResult Place(float bet, params int[][] reels)
	{
		SpinResult result = new SpinResult(Model, bet, 5);
		for (int i = 0; i < reels.Length; i++)
		{
			List<MarkInfo> marks = reels[i].Select(id => Model.marks_info[id]).ToList();
			for (int row = 0; row < marks.Count; row++)
				Controller.barabans[i].GetSpriteById(row).markInfo = marks[row];
			marks.Reverse();
			result.AddToResult(i, marks);
		}
		return result;
	}

	// Marks on line 1 (the middle row) only, empty spaces elsewhere.
	public static SpinResult Middle(int a, int b, int c, float bet = 1) => Place(bet, new[] { 1, 1, a, 1, 1 }, new[] { 1, 1, b, 1, 1 }, new[] { 1, 1, c, 1, 1 });

	public static Dictionary<int, MarkInfo[]> ResultTable =>
		(Dictionary<int, MarkInfo[]>)typeof(SpinResult).GetField("result_table", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
}
