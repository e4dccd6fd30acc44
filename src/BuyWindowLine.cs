/*
 * Shows one coin pack row of the buy window: the pack's coins and cost. It can animate the coins
 * up by the wheel purchase bonus, and it starts the purchase of its sku on click.
 */
using UnityEngine;

public class BuyWindowLine : MonoBehaviour
{
    public UILabel labelCoins;
    public UILabel labelCost;

    private Price price;
    private string sku;

    public void Init(Price price, string sku, bool isLast)
    {
        this.price = price;
        this.sku = sku;
        labelCoins.text = price.coins.ToString();
        labelCost.text = price.cost;
    }

    public void Init_WP8(Price price, string sku)
    {
        Init(price, sku, false);
        labelCost.text = OpenIABSlots.formatted_prices[sku];
    }

    public void AnimateBonus()
    {
        // The integer product comes before the float division: 5000 coins with a 25 percent bonus
        // give 5000 * 125 / 100 = 6250.
        float coins = price.coins * (100 + World.player.get_wheel_purchase_bonus()) / 100f;
        TweenValue.BeginUILabel(labelCoins.gameObject, labelCoins.transform, 1f, price.coins, coins, "{0:0}");
    }

    void OnClick()
    {
        OpenIABSlots.purchaseProduct(sku);
    }
}
