/*
 * Lists coin packages as copies of a template line in a grid, and rebuilds the list after each
 * purchase through Player.onPurchase. When the player has a wheel purchase bonus, Start shows the
 * bonus percent with a scale-in tween. When that tween finishes, every line is told to animate its
 * bonus.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window_BuyCoins : WindowBase
{
	public UIGrid gridCosts;
	public Transform blankLine;

	public UILabel labelBonusType;
	public UILabel labelBonusPercent;
	public Transform wheelBonus;

    [SerializeField]
    BuyWindowLine[] lines;

	public static Window_BuyCoins instance;

	public override EGameWindow GetWindowType() { return EGameWindow.wnd_add_found; }

	internal override bool CanShowBanner()
	{
		return true;
	}

	void Start()
	{
		// Moves the template out of the grid and hides it, so the grid's GetComponentsInChildren
		// never finds it and InitCosts never destroys it.
		blankLine.parent = transform;
		blankLine.gameObject.SetActive(false);

		Player.onPurchase += InitCosts;
		InitCosts(string.Empty);

		if (World.player.get_wheel_purchase_bonus() > 0)
		{
			// Turning the object off and on again runs its OnDisable and OnEnable before the scale
			// tween starts.
			wheelBonus.gameObject.SetActive(false);
			wheelBonus.gameObject.SetActive(true);

			labelBonusPercent.text = "+" + World.player.get_wheel_purchase_bonus() + "%";
			TweenScale tweenS = TweenScale.Begin(wheelBonus.gameObject, 0.2f, Vector3.one);
			tweenS.method = UITweener.Method.EaseIn;
			tweenS.eventReceiver = gameObject;
			tweenS.callWhenFinished = "OnShowWheelBonusFinished";
			SoundManager.PlayFX("cash");
		}
	}

	private void OnShowWheelBonusFinished()
	{
		BuyWindowLine[] lines = gridCosts.gameObject.GetComponentsInChildren<BuyWindowLine>(true);
		for (int i = 0; i < lines.Length; i++)
		{
			lines[i].AnimateBonus();
		}
	}

	private void InitCosts(string sku)
	{
		BuyWindowLine[] lines = gridCosts.gameObject.GetComponentsInChildren<BuyWindowLine>(true);

		for (int i = 0; i < lines.Length; i++)
		{
			// Destroy takes effect only at the end of the frame, so old lines are deactivated
			// first to hide them at once.
			lines[i].gameObject.SetActive(false);
			GameObject.Destroy(lines[i].gameObject);
		}

		Dictionary<string, Price> prices = World.priceManager.GetPriceByType(Price.EPriceType.coins);
		int idPrice = 0;
		
		foreach (KeyValuePair<string, Price> price in prices)
		{
			var line = GameObject.Instantiate(blankLine.gameObject) as GameObject;
			line.SetActive(true);

			line.transform.parent = gridCosts.transform;
			line.transform.localScale = Vector3.one;
			line.transform.localPosition = Vector3.zero;
			// Names count down from price_20: the first line is price_20, the second price_19 and
			// the eleventh price_10.
			line.name = "price_" + (20 - idPrice).ToString().PadLeft(2, '0');

			BuyWindowLine curline = line.GetComponent<BuyWindowLine>();
			// The last argument is true only for the final entry of the dictionary.
			curline.Init(price.Value, price.Key, prices.Count - 1 == idPrice);
			idPrice++;
		}

		// The grid lays out the new lines on its next update.
		gridCosts.repositionNow = true;
	}

    private void InitCosts_WP8()
    {
        Debug.Log("======================== lines.Length " + lines.Length + " " + OpenIABSlots.formatted_prices.Count);
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i].gameObject.SetActive(false);
            GameObject.Destroy(lines[i].gameObject);
        }

        Dictionary<string, Price> prices = World.priceManager.GetPriceByType(Price.EPriceType.coins);
        int idPrice = 0;

        foreach (KeyValuePair<string, Price> price in prices)
        {
            var line = GameObject.Instantiate(blankLine.gameObject) as GameObject;
            line.SetActive(true);

            line.transform.parent = gridCosts.transform;
            line.transform.localScale = Vector3.one;
            line.transform.localPosition = Vector3.zero;
            line.name = "price_" + (20 - idPrice).ToString().PadLeft(2, '0');

            BuyWindowLine curline = line.GetComponent<BuyWindowLine>();
            curline.Init_WP8(price.Value, price.Key);
            idPrice++;
        }

        gridCosts.repositionNow = true;
    }

    void OnDestroy()
	{
		Player.onPurchase -= InitCosts;
	}
}
