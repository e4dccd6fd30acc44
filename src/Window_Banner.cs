/*
 * Shows a banner image passed as the Init parameter, opens its link on click, and destroys the
 * texture and material it displayed when it closes.
 */
using UnityEngine;

public class Window_Banner : WindowBase
{
    public UITexture bannerTexture;
    public UIButton buttonClose;

    private Banner banner;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_banner;
    }

    public override void Init(object init_params)
    {
        if (init_params != null && init_params is Banner)
        {
            banner = (Banner)init_params;
            bannerTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            bannerTexture.material.mainTexture = banner.texture;
            bannerTexture.MakePixelPerfect();

            Vector2 size = new Vector2(banner.texture.width, banner.texture.height);
            Vector3 localPos = buttonClose.transform.localPosition;
            // Places the close button at the image's top-right corner relative to its centre: a
            // 400x300 texture gives (200, 150).
            localPos.x = size.x * 0.5f;
            localPos.y = size.y * 0.5f;
            buttonClose.transform.localPosition = localPos;
        }
    }

    void OnBannerClick()
    {
        if (banner != null && !string.IsNullOrEmpty(banner.url))
        {
            Application.OpenURL(banner.url);
            this.hide();
        }
    }

    public override void OnWindowClose()
    {
        // Destroys both the banner texture and the material made in Init, so the Banner's texture
        // can't be used after this window closes.
        DestroyImmediate(bannerTexture.material.mainTexture);
        DestroyImmediate(bannerTexture.material);
    }

}
