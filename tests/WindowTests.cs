using System.Linq;
using UnityEngine;
using Xunit;

public class WindowTests
{
	[Fact]
	public void WindowOpensWithTweenAndSoundClosesOnBackAndShowsTheAdBanner()
	{
		Game.Launch();

		WindowBase window = WindowManager.ShowWindow(EGameWindow.wnd_settings, null);
		Assert.Equal("window-open", SoundManager.fx.clip.name);
		Assert.Null(WindowManager.ShowWindow(EGameWindow.wnd_settings, null));
		Host.Run(0.4f);
		Assert.Equal(1f, window.window.localScale.x, 3);
		Assert.True(GoogleAdsHandler.bannerShown);

		Input.PressKey(KeyCode.Escape);
		Host.Run(0.4f);
		Assert.Equal("window-close", SoundManager.fx.clip.name);
		Assert.False(window);
		Assert.False(GoogleAdsHandler.bannerShown);
		Assert.NotNull(WindowManager.ShowWindow(EGameWindow.wnd_settings, null));
	}

	[Fact]
	public void DisableAdsFlagKeepsTheBannerHidden()
	{
		Game.Launch();
		PlayerPrefs.SetInt("disable ads", 1);

		WindowManager.ShowWindow(EGameWindow.wnd_help, null);
		Host.Run(0.4f);

		Assert.False(GoogleAdsHandler.bannerShown);
	}

	[Fact]
	public void BannerShowsItsTextureAndOpensItsUrl()
	{
		Game.Launch();
		Banner banner = new Banner { texture = new Texture2D(300, 200, TextureFormat.ARGB32, false), url = "https://example.org/offer" };

		Window_Banner window = (Window_Banner)WindowManager.ShowWindow(EGameWindow.wnd_banner, banner);
		Material material = window.bannerTexture.material;
		Assert.Equal((300, 200), (window.bannerTexture.width, window.bannerTexture.height));
		Assert.Equal((150f, 100f), (window.buttonClose.transform.localPosition.x, window.buttonClose.transform.localPosition.y));

		Host.Run(0.4f);
		Game.Send(window, "OnBannerClick");
		Host.Run(0.4f);

		Assert.Equal(banner.url, Application.lastOpenedURL);
		Assert.False(window);
		Assert.False(material);
		Assert.False(banner.texture);
	}

	[Fact]
	public void BonusByTimerCountsUpThenClosesItself()
	{
		Game.Launch();

		Window_BonusByTimer window = (Window_BonusByTimer)WindowManager.ShowWindow(EGameWindow.wnd_bonus_by_timer, new object[] { 500, "Bonus", "Come back later" });
		Assert.Equal(("Bonus", "Come back later", "mark_empty"), (window.labelTitle.text, window.labelText.text, window.sprite.spriteName));
		Host.Run(1.5f);
		Assert.Equal("500", window.labelBonus.text);
		Assert.True(window);
		Host.Run(2.5f);
		Assert.False(window);

		window = (Window_BonusByTimer)WindowManager.ShowWindow(EGameWindow.wnd_bonus_by_timer, new object[] { 100, "Bonus", "", "mark_bonus", false });
		Assert.Equal(("mark_bonus", false), (window.sprite.spriteName, window.backgound_shadow.gameObject.activeSelf));
		Host.Run(4f);

		// a sprite and no shadow flag: the shadow stays as it is
		window = (Window_BonusByTimer)WindowManager.ShowWindow(EGameWindow.wnd_bonus_by_timer, new object[] { 100, "Bonus", "", "mark_bonus" });
		Assert.Equal(("mark_bonus", true), (window.sprite.spriteName, window.backgound_shadow.gameObject.activeSelf));
	}

	[Fact]
	public void BonusGameStartLoadsTheMatch3Screen()
	{
		Game.Launch();

		WindowBase window = WindowManager.ShowWindow(EGameWindow.wnd_bonus_game, null);
		Host.Run(0.4f);
		Game.Send(window, "on_button_start");
		Host.Run(0.4f);

		Assert.False(window);
		Assert.Equal("match3", Application.loadedLevelName);
	}

	[Fact]
	public void MysteryBonusLandsOnTheBonusAndGivesIt()
	{
		Game.Launch();

		WindowBase window = WindowManager.ShowWindow(EGameWindow.wnd_mystery_bonus, new object[] { World.EBonus.free_spins, false });
		Host.Run(1);
		Input.PressKey(KeyCode.Escape);
		Host.Run(1);
		Assert.True(window);
		Host.Run(6);
		Assert.False(window);
		Assert.Equal(5, World.player.get_free_spins_count());

		WindowManager.ShowWindow(EGameWindow.wnd_mystery_bonus, new object[] { World.EBonus.wheel, false });
		Host.Run(8);
		Assert.Contains(World.player.get_coins() - 1000, Wheel.instance.sectors.Select(s => (float)s));
	}

	[Fact]
	public void BuyCoinsListsThePacksWithTheWheelBonusAndCreditsOnlyPaidPurchases()
	{
		Game.Launch();
		World.player.set_wheel_purchase_bonus(20);

		Window_BuyCoins window = (Window_BuyCoins)WindowManager.ShowWindow(EGameWindow.wnd_add_found, null);
		Host.Run(1.5f);
		BuyWindowLine[] lines = window.gridCosts.gameObject.GetComponentsInChildren<BuyWindowLine>();
		Assert.Equal("+20%", window.labelBonusPercent.text);
		Assert.Equal(new[] { "1200", "6000", "14400" }, lines.Select(l => l.labelCoins.text));
		Assert.Equal(new[] { "$0.99", "$3.99", "$7.99" }, lines.Select(l => l.labelCost.text));

		Game.Send(lines[0], "OnClick");
		Assert.Equal(1000, World.player.get_coins());

		OpenIABSlots.OnPurchaseSucceeded("coins_1000");
		Host.Step();
		Assert.Equal(2200, World.player.get_coins());
		Assert.Equal(3, window.gridCosts.gameObject.GetComponentsInChildren<BuyWindowLine>().Length);
		Assert.DoesNotContain(lines[0], window.gridCosts.gameObject.GetComponentsInChildren<BuyWindowLine>());
	}
}
