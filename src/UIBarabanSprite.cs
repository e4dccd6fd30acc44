/*
 * One mark sprite on a reel. Setting its mark also shows or hides the sub-mark sprite, and
 * SetRotation restores the rotation the sprite had at Awake.
 */
using UnityEngine;

public class UIBarabanSprite : UISprite
{
    private MarkInfo mark;
    private Quaternion generatedRotation;

    // the sub-mark shows as the first child sprite
    public MarkInfo markInfo
    {
        get { return mark; }
        set
        {
            mark = value;
            // This needs a child at index 0 holding a UISprite, and a non-null mark; GetChild
            // throws when there is no child.
            UISprite subMark = transform.GetChild(0).GetComponent<UISprite>();
            subMark.gameObject.SetActive(mark.subMarkInfo != null);
            if (mark.subMarkInfo != null)
                subMark.spriteName = mark.subMarkInfo.spriteName;
        }
    }

    void Awake()
    {
        generatedRotation = transform.rotation;
    }

    public void Animate()
    {
        TweenMark.Begin(gameObject, Vector3.one);
    }

    public void AnimateExtra(EExtraMarkType markType, int multiple)
    {
        TweenMarkShine.Begin(gameObject, Vector3.one);
    }

    public void SetRotation()
    {
        transform.rotation = generatedRotation;
    }
}
