/*
 * Builds the controller's reels and their mark sprites, and keeps the sprites cycling.
 * GenerateBaraban makes one reel object per BarabanInfo, and CalcProperties derives the reel's
 * start, finish and visible rectangle from its size. CheckSpritePosition wraps a sprite that has
 * passed the finish back to the top.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets;

public static class UIBarabanTools
{
    public static UIBaraban GenerateBaraban(BarabanInfo bi, UISlotController controller, List<MarkInfo> sprites)
    {
        GameObject go = NGUITools.AddChild(controller.gameObject);
        go.name = "baraban_" + bi.id;
        // Components added to an inactive object wait for activation before Awake runs, so the
        // fields set below are in place by then.
        go.SetActive(false);
        // Reels sit side by side: with a spacing of 140, reel 2 sits at x = 280.
        go.transform.localPosition = new Vector3(controller.baraban_spacing * bi.id, 0);

        UIBaraban baraban = go.AddComponent<UIBaraban>();
        baraban.id = bi.id;
        baraban.rotateDirection = ERotateDirection.Down;
        baraban.sprite_count = bi.marks_on_screen;
        baraban.visible_size = controller.baraban_size;
        baraban.Generate(sprites, bi);
        go.SetActive(true);
        return baraban;
    }

    // list index k sits at GetSpriteLocalPosition(k); finish is the slot just below the last visible one
    public static void CalcProperties(UIBaraban baraban)
    {
        Vector2 size = baraban.visible_size;
        // With a height of 600 and 3 rows, start is at 300 + 100 = 400, half a row above the top
        // edge.
        baraban.start_position = new Vector3(0, size.y / 2 + size.y / baraban.sprite_count / 2);
        baraban.finish_position = baraban.GetSpriteLocalPosition(baraban.sprite_count);
        baraban.visible_rect = new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
    }

    public static UIBarabanSprite GenerateSprite(UIBaraban baraban, BarabanInfo bi, MarkInfo mark, int i)
    {
        UIBarabanSprite sprite = NGUITools.AddChild(baraban.gameObject).AddComponent<UIBarabanSprite>();
        // AddSprite gives this object a child sprite at depth 6, above this sprite's 5. The child
        // must exist before markInfo is set, because that setter reads child 0.
        NGUITools.AddSprite(sprite.gameObject, World.GameAtlas, string.Empty, 6);
        sprite.depth = 5;
        sprite.atlas = mark.spriteAtlas;
        sprite.spriteName = mark.spriteName;
        sprite.markInfo = mark;
        sprite.MakePixelPerfect();
        // the reel puts each new sprite on top of its list
        sprite.transform.localPosition = baraban.GetSpriteLocalPosition(bi.marks_on_screen - i);
        return sprite;
    }

    public static bool CheckSpritePosition(UIBarabanSprite sprite, UIBaraban baraban)
    {
        if (sprite.transform.localPosition.y >= baraban.finish_position.y)
            return false;
        // The sprite moves up by sprite_count + 1 row heights: a height of 600 and 3 rows give 4 ×
        // 200 = 800.
        sprite.transform.localPosition += new Vector3(0, baraban.visible_size.y / baraban.sprite_count * (baraban.sprite_count + 1));
        return true;
    }
}
