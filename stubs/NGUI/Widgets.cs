// Replacement for the NGUI widgets, atlases, grid, panel and helpers that the game uses (NGUI can't be had here).
// No renderer: widgets keep their state; UIGrid lays its rows out.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = Color.white;
	public int width = 100, height = 100;

	/// <summary>
	/// This stub does nothing here. NGUI's base widget snaps its local position to whole pixels
	/// here.
	/// </summary>
	public virtual void MakePixelPerfect() { }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	public UISpriteData GetAtlasSprite() => atlas != null ? atlas.GetSprite(spriteName) : null;

	public override void MakePixelPerfect()
	{
		UISpriteData data = GetAtlasSprite();
		if (data != null)
			SetDimensions(data.width, data.height);
	}
}

public class UILabel : UIWidget
{
	public string text;
	public int fontSize = 20;
}

public class UITexture : UIWidget
{
	public Material material;

	public override void MakePixelPerfect()
	{
		if (material != null && material.mainTexture != null)
			SetDimensions(material.mainTexture.width, material.mainTexture.height);
	}
}

public class UIButton : MonoBehaviour { }

public class UISpriteData
{
	public string name;
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	public Texture texture;
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name) => spriteList.Find(s => s.name == name);

	public List<string> GetListOfSprites() => spriteList.ConvertAll(s => s.name);
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 100;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow)
			return;
		repositionNow = false;
		List<Transform> rows = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild(i).gameObject.activeSelf)
				rows.Add(transform.GetChild(i));
		rows.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
		for (int i = 0; i < rows.Count; i++)
			rows[i].localPosition = new Vector3(0, -i * cellHeight);
	}
}

public class UIDrawCall
{
	public enum Clipping { None, TextureMask }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public int depth;
	public Vector4 baseClipRegion;
	public Texture2D clipTexture;
}

public static class NGUITools
{
	/// <summary>
	/// Only reparents in this stub. NGUI's AddChild also puts the child on the parent's layer and
	/// resets its local position, rotation and scale.
	/// </summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		go.transform.parent = parent.transform;
		return go;
	}

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName, int depth)
	{
		UISprite sprite = AddChild(go).AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.depth = depth;
		return sprite;
	}
}

// Texts by key from Resources/Localization.txt ("key,text" lines).
public static class Localization
{
	static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string>();
			foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
				if (line.IndexOf(',') > 0)
					texts[line.Substring(0, line.IndexOf(','))] = line.Substring(line.IndexOf(',') + 1).Trim();
		}
		return texts.TryGetValue(key, out string text) ? text : key;
	}
}

public class IgnoreTimeScale : MonoBehaviour
{
	/// <summary>
	/// This stub gives the scaled frame time. In NGUI this delta comes from real time and ignores
	/// Time.timeScale.
	/// </summary>
	protected float UpdateRealTimeDelta() => Time.deltaTime;
}
