/*
 * Keeps the player's coins (starting at 1000), free spins and wheel purchase bonus. It raises
 * static events when the free spin count is set or a purchase is paid.
 */
using System;

public class Player
{
		public static event Action<int> onFreeSpinCountChanged;
		public static event Action<string> onPurchase;

		float coins = 1000;
		int free_spins_count = 0;
		int wheel_purchase_bonus = 0;

		public float get_coins ()
		{
				return coins;
		}

		public void add_coins (float value)
		{
				coins += value;
		}

		public int get_free_spins_count ()
		{
				return free_spins_count;
		}

		public void set_free_spins_count (int count)
		{
				free_spins_count = count;
				if (onFreeSpinCountChanged != null) {
						onFreeSpinCountChanged (count);
				}
		}

		public int get_wheel_purchase_bonus ()
		{
				return wheel_purchase_bonus;
		}

		public void set_wheel_purchase_bonus (int percent)
		{
				wheel_purchase_bonus = percent;
		}

		// a paid purchase: the coins of the pack plus the wheel bonus percent
		public void on_purchase_paid (string sku)
		{
				// For example, coins_5000 with a 20 percent bonus adds 5000 * 120 / 100 = 6000. An
				// sku not in the price list throws KeyNotFoundException.
				add_coins (World.priceManager.GetPriceByType (Price.EPriceType.coins) [sku].coins * (100 + wheel_purchase_bonus) / 100f);
				if (onPurchase != null) {
						onPurchase (sku);
				}
		}
}
