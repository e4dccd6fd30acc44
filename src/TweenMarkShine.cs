/*
 * Plays the same scale pulse as the winning-symbol tween while a diagonal shine sprite sweeps
 * across the symbol, clipped to the symbol's own shape. On first use for a GameObject, Begin
 * builds a child UIPanel with a texture mask and a shine sprite; later calls reuse the first child
 * of the existing panel. Update scales by the elemet_win curve. When the scale ratio reaches 1.19
 * it raises the widget depth and starts moving the shine, and when the ratio drops back it resets
 * the depth and the shine position. When the curve time runs out it snaps the sprite pixel-perfect
 * and removes itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweenMarkShine : IgnoreTimeScale {
    private float startTime = 0;
    private float playTime = 0;
    private AnimationCurve curve = null;
    private bool isTweenPos = false;
    private GameObject shine = null;
    private Vector3 m_scale = Vector3.one;
    /// <summary>
    /// Mask textures are keyed by sprite name and shared by every instance, so each sprite name
    /// builds its mask once. The ContainsKey check keeps Add from throwing on a repeated name.
    /// </summary>
    static Dictionary<string, Texture2D> masks = new Dictionary<string, Texture2D>();

    private void Update()
    {
        float dt = UpdateRealTimeDelta();
        startTime += dt;

        transform.localScale = m_scale * curve.Evaluate(startTime);

        if (!isTweenPos)
        {
            if (transform.localScale.x / m_scale.x >= 1.19f)
            {
                isTweenPos = true;
                GetComponent<UIWidget>().depth = 1;
                if (shine != null)
                {
                    TweenPosition.Begin(shine, 1f, new Vector3(100, -100));
                }
            }
        }

        if (isTweenPos)
        {
            if (transform.localScale.x / m_scale.x < 1.19f)
            {
                isTweenPos = false;
                GetComponent<UIWidget>().depth = 0;
                if (shine != null)
                {
                    Destroy(shine.GetComponent<TweenPosition>());
                    // Puts the shine back at the start corner, so the next raise sweeps it from
                    // (-100, 100) to (100, -100) again.
                    shine.transform.localPosition = new Vector3(-100, 100);
                }
            }
        }

        if (startTime >= playTime)
        {
            GetComponent<UIBarabanSprite>().MakePixelPerfect();
            Destroy(this);
        }
    }

    public static TweenMarkShine Begin(GameObject go, Vector3 scale)
    {
        UISprite sprite = go.GetComponent<UISprite>();
        TweenMarkShine tween = go.AddComponent<TweenMarkShine>();
        tween.curve = SlotTweenManager.get_curve(ETweenType.elemet_win);
        tween.m_scale = scale;

        Transform panelTransform = null;
        if (go.GetComponentInChildren<UIPanel>() == null)
        {
            GameObject panelGO = NGUITools.AddChild(go);

            UIPanel  panel = panelGO.AddComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.TextureMask;
            UISpriteData data = sprite.GetAtlasSprite();
            panel.depth = 12;
            // The clip region and the mask are both three times the atlas sprite size, and the
            // sprite pixels sit in the centre cell.
            panel.baseClipRegion = new Vector4(0, 0, (data.width * 3), (data.height * 3));

            Texture2D textureMask;
            if (masks.ContainsKey(sprite.spriteName))
            {
                textureMask = masks[sprite.spriteName];
            }
            else
            {
                textureMask = new Texture2D(data.width * 3, data.height * 3, TextureFormat.ARGB32, false);

                Color clear = Color.clear;
                Color[] clearPixels = new Color[textureMask.width * textureMask.height];
                for (int j = 0; j < clearPixels.Length; ++j)
                    clearPixels[j] = clear;
                textureMask.SetPixels(clearPixels);


                Texture2D itemAtlasTexture = sprite.atlas.texture as Texture2D;
                // Converts the sprite's y, counted from the top of the atlas, to the bottom-up
                // origin of GetPixels: atlas height 1024, sprite y 100 and height 50 read from row
                // 874. The atlas texture must be readable for GetPixels.
                Color[] pixels = itemAtlasTexture.GetPixels(data.x, (itemAtlasTexture.height - data.y - data.height), data.width, data.height);

                // Copies the sprite into the centre cell, offset by one sprite width and height.
                // The rest of the mask stays clear, so the panel shows the shine only over the
                // sprite's pixels.
                textureMask.SetPixels(data.width, data.height, data.width, data.height, pixels);
                textureMask.Apply();

                masks.Add(sprite.spriteName, textureMask);
            }

            panel.clipTexture = textureMask;

            UISprite shine = NGUITools.AddSprite(panelGO, World.GameAtlas, "shine", 0);
            shine.SetDimensions(133, 282);
            panelTransform = shine.transform;
            panelTransform.localPosition = new Vector3(-100, 100);
        }
        else
        {
            panelTransform = go.GetComponentInChildren<UIPanel>().transform.GetChild(0);
        }

        // Both branches tilt the 133x282 shine by -45 degrees, so it crosses the symbol
        // diagonally.
        panelTransform.localRotation = Quaternion.Euler(0, 0, -45);
        tween.shine = panelTransform.gameObject;

        foreach (Keyframe key in tween.curve.keys)
        {
            if (key.time > tween.playTime)
            {
                tween.playTime = key.time;
            }
        }
        return tween;
    }
}
