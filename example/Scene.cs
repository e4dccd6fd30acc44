/*
 * Resets the player and auto mode, and makes the two mark atlases from the sprite names of a new
 * SlotModel's marks. It then adds the controller, lines manager, spin button, win labels, extra
 * animation, wheel and window manager as children of one root. Every component is added while the
 * root is inactive, so each Awake is held back until SetActive(true), after its fields are wired.
 */
using System.Collections.Generic;
using UnityEngine;

// The host's part: builds what the slot screen's Unity scene would hold, inactive and wired, then activates it
// as a scene load does. The atlases are blank placeholder art.
public static class Scene
{
	public static GameObject Build()
	{
		Host.Clear();
		// a fresh launch of the game
		World.player = new Player();
		// Auto mode is static, so without this reset it would carry over from an earlier build.
		UISpinButton.m_autoMode = false;

		GameObject root = new GameObject("UI Root");
		root.SetActive(false);
		List<string> marks = new List<string>();
		foreach (MarkInfo mark in new SlotModel().marks_info.Values)
			marks.Add(mark.spriteName);
		// The blur atlas holds every mark sprite except mark_empty; the game atlas below holds
		// them all, plus shine.
		World.BlurAtlas = Atlas(root, "BlurAtlas", marks.FindAll(name => name != "mark_empty"));
		marks.Add("shine");
		World.GameAtlas = Atlas(root, "GameAtlas", marks);

		UISlotController controller = Add<UISlotController>(root, "slot");
		controller.linesManager = controller.gameObject.AddComponent<UILinesManager>();

		UISpinButton button = Add<UISpinButton>(root, "spin_button");
		button._collider = button.gameObject.AddComponent<BoxCollider>();
		Add<UISprite>(button.gameObject, "background");
		button.labelSpin = Add<UILabel>(button.gameObject, "label_spin");
		button.labelSpin.text = Localization.Get("lbl_spin");
		button.labelHold = Add<UILabel>(button.gameObject, "label_hold").gameObject;

		WinManager win = Add<WinManager>(root, "win");
		win.label_win_coins = Add<UILabel>(win.gameObject, "label_win_coins");
		win.label_free_spins = Add<UILabel>(win.gameObject, "label_free_spins");

		Add<UIExtraAnimation>(root, "extra_animation").slotController = controller;
		Add<Wheel>(root, "wheel");
		Add<WindowManager>(root, "windows");
		root.SetActive(true);
		return root;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = NGUITools.AddChild(parent);
		go.name = name;
		return go.AddComponent<T>();
	}

	static UIAtlas Atlas(GameObject parent, string name, List<string> sprites)
	{
		UIAtlas atlas = Add<UIAtlas>(parent, name);
		// Sprites sit side by side in 64-pixel cells: eight names give a 512 by 64 texture, with
		// sprite i at x = 64 * i.
		atlas.texture = new Texture2D(64 * sprites.Count, 64, TextureFormat.ARGB32, false);
		for (int i = 0; i < sprites.Count; i++)
			atlas.spriteList.Add(new UISpriteData { name = sprites[i], x = 64 * i, width = 64, height = 64 });
		return atlas;
	}
}
