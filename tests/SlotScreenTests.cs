using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SlotScreenTests
{
	static UISpinButton Button(GameObject scene) => scene.GetComponentInChildren<UISpinButton>();

	static void AssertReelsShowTheResult()
	{
		foreach (UIBaraban reel in Game.Controller.barabans)
			for (int row = 0; row < 5; row++)
			{
				Assert.Same(Game.ResultTable[reel.id][row], reel.GetSpriteById(row).markInfo);
				Assert.Equal(reel.GetSpriteLocalPosition(row).y, reel.GetSpriteById(row).transform.localPosition.y, 2);
			}
	}

	[Fact]
	public void StartGeneratesOneReelPerStripWithItsSprites()
	{
		Game.Launch();

		Assert.Equal(3, Game.Controller.barabans.Length);
		Assert.All(Game.Model.marks_info.Values, m => Assert.Equal((World.GameAtlas, World.BlurAtlas), (m.spriteAtlas, m.blurspriteAtlas)));
		foreach (UIBaraban reel in Game.Controller.barabans)
		{
			Assert.Equal(6, reel.transform.childCount);
			Assert.Equal(reel.GetSpriteLocalPosition(0).y, reel.GetSpriteById(0).transform.localPosition.y, 2);
		}
	}

	[Fact]
	public void SpinRotatesStopsOnTheResultAndPaysTheWin()
	{
		GameObject scene = Game.Launch(3);
		for (int spin = 0; spin < 4; spin++)
		{
			float coins = World.player.get_coins();
			Game.Send(Button(scene), "OnClick");
			Assert.Equal(coins - 5, World.player.get_coins());
			Host.Run(0.5f);
			Assert.Contains(Game.Controller.barabans.SelectMany(r => r.gameObject.GetComponentsInChildren<UIBarabanSprite>()), s => s.atlas == World.BlurAtlas);

			Game.RunUntilStopped();

			AssertReelsShowTheResult();
			float won = Game.Model.GetSpinResult().GetWonLines().Sum(l => l.score);
			Assert.Equal(coins - 5 + won, World.player.get_coins());
			Assert.Equal(won.ToString("0.##"), scene.GetComponentInChildren<WinManager>().label_win_coins.text);
			Host.Run(2);
		}
	}

	[Fact]
	public void SpinButtonTurnsToStopAndStopsTheReelsEarly()
	{
		GameObject scene = Game.Launch();
		UISpinButton button = Button(scene);

		Game.Send(button, "OnClick");
		Assert.Equal(("STOP", false, true), (button.labelSpin.text, button.labelHold.activeSelf, button._collider.enabled));
		Host.Step();
		Game.Send(button, "OnClick");
		float early = Game.RunUntilStopped();
		Assert.Equal(("SPIN", true, true), (button.labelSpin.text, button.labelHold.activeSelf, button._collider.enabled));
		AssertReelsShowTheResult();

		Game.Send(button, "OnClick");
		Assert.True(Game.RunUntilStopped() > early + 1);
	}

	[Fact]
	public void HeldSpinButtonTurnsAutoModeOnAndSpinsAfterEachStop()
	{
		GameObject scene = Game.Launch();
		UISpinButton button = Button(scene);

		Game.Send(button, "OnPress", true);
		Host.Run(1.1f);
		Game.Send(button, "OnPress", false);
		// the release's click is not a second one
		Game.Send(button, "OnClick");

		Assert.True(UISpinButton.AutoMode);
		Game.RunUntilStopped();
		Game.RunUntilStopped();
		Assert.True(UISpinButton.AutoMode);
	}

	[Fact]
	public void SpinNeedsAFreeSpinOrCoinsForBetTimesLines()
	{
		GameObject scene = Game.Launch();
		World.player.add_coins(-996);

		Game.Send(Button(scene), "OnClick");
		Assert.Equal(4, World.player.get_coins());
		Assert.True(Button(scene)._collider.enabled);
		Assert.Null(Game.Controller.barabans[0].GetComponent<TweenValue>());

		World.player.set_free_spins_count(1);
		Game.Send(Button(scene), "OnClick");
		Assert.Equal((4f, 0), (World.player.get_coins(), World.player.get_free_spins_count()));
		Assert.NotNull(Game.Controller.barabans[0].GetComponent<TweenValue>());
	}

	[Fact]
	public void TwoBonusMarksProlongTheLaterReelsWithTheBonusSound()
	{
		GameObject scene = Game.Launch();
		// two bonus marks in view on the first reel, none on the others
		Game.Strips(new[] { 1, 3, 3 }, new[] { 4, 1 }, new[] { 4, 1 });
		List<float> stops = new List<float>();
		string sound = null;
		float time = 0;
		UIBaraban.EventBaraban onStop = reel =>
		{
			stops.Add(time);
			if (reel.id == 0)
				sound = SoundManager.longFx.clip.name;
		};
		UIBaraban.OnBarabanStop += onStop;

		Game.Send(Button(scene), "OnClick");
		for (; stops.Count < 3 && time < 20; time += Host.dt)
			Host.Step();
		UIBaraban.OnBarabanStop -= onStop;

		Assert.Equal("bonus_rotation", sound);
		Assert.InRange(stops[1] - stops[0], 2.4f, 3f);
		Assert.InRange(stops[2] - stops[1], 0.3f, 0.7f);
	}

	[Fact]
	public void ThreeBonusMarksShineAndOpenTheMysteryBonus()
	{
		GameObject scene = Game.Launch();
		Game.Strips(new[] { 3 }, new[] { 3 }, new[] { 3 });
		UISpinButton.AutoMode = true;

		Game.Send(Button(scene), "OnClick");
		Game.RunUntilStopped();

		Assert.All(Game.Controller.barabans, reel => Assert.All(reel.GetSpritesResult(), s => Assert.NotNull(s.GetComponent<TweenMarkShine>())));
		Assert.NotNull(scene.GetComponentInChildren<Window_BonusMystery>());
		Assert.False(UISpinButton.AutoMode);
	}

	[Fact]
	public void LinesManagerAnimatesEachWonLineInTurn()
	{
		GameObject scene = Game.Launch();
		// sevens everywhere: all five lines won
		Game.Strips(new[] { 6 }, new[] { 6 }, new[] { 6 });
		UIBarabanSprite Sprite(int reel, int row) => Game.Controller.barabans[reel].GetSpriteById(row);

		Game.Send(Button(scene), "OnClick");
		Game.RunUntilStopped();
		Assert.Equal(5, Game.Model.GetSpinResult().GetWonLines().Count);
		// line 1 is the middle row
		Assert.NotNull(Sprite(0, 2).GetComponent<TweenMark>());
		Assert.Null(Sprite(0, 1).GetComponent<TweenMark>());

		Host.Run(0.4f);
		Assert.Equal(15, Sprite(1, 2).depth);
		Assert.NotNull(Sprite(1, 2).GetComponent<TweenColor>());

		Host.Run(0.45f);
		Assert.NotNull(Sprite(0, 1).GetComponent<TweenMark>());
		Assert.Null(Sprite(1, 2).GetComponent<TweenMark>());
		Assert.Equal((5, Color.white), (Sprite(1, 2).depth, Sprite(1, 2).color));
	}

	[Fact]
	public void WinManagerShowsTheFreeSpinsWhileThereAreAny()
	{
		GameObject scene = Game.Launch();
		WinManager win = scene.GetComponentInChildren<WinManager>();
		Assert.False(win.label_free_spins.gameObject.activeSelf);

		World.player.set_free_spins_count(3);
		Assert.Equal((true, "free spins x3", 76), (win.label_free_spins.gameObject.activeSelf, win.label_free_spins.text, win.label_win_coins.fontSize));

		World.player.set_free_spins_count(0);
		Assert.Equal((false, 102), (win.label_free_spins.gameObject.activeSelf, win.label_win_coins.fontSize));
	}

	[Fact]
	public void PauseAndFocusLossHoldTheReelsTween()
	{
		GameObject scene = Game.Launch();
		Game.Send(Button(scene), "OnClick");
		Host.Run(0.3f);
		UIBaraban reel = Game.Controller.barabans[0];
		Transform sprite = reel.GetSpriteById(0).transform;

		Game.Send(reel, "OnApplicationPause", true);
		float y = sprite.localPosition.y;
		Host.Run(0.3f);
		Assert.Equal(y, sprite.localPosition.y);
		Game.Send(reel, "OnApplicationPause", false);
		Host.Step();
		Assert.NotEqual(y, sprite.localPosition.y);

		Game.Send(reel, "OnApplicationFocus", false);
		Assert.False(reel.GetComponent<TweenValue>().enabled);
		Game.Send(reel, "OnApplicationFocus", true);
		Game.RunUntilStopped();
		AssertReelsShowTheResult();
	}
}
