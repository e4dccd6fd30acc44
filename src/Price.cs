/*
 * Describes coin packs and lists them by price type.
 */
using System.Collections.Generic;

public class Price
{
		public enum EPriceType
		{
				coins
		}

		public EPriceType type;
		public int coins;
		public string cost;
}

public class PriceManager
{
		// the coin packs by sku
		Dictionary<string, Price> prices = new Dictionary<string, Price> {
				{ "coins_1000", new Price { coins = 1000, cost = "$0.99" } },
				{ "coins_5000", new Price { coins = 5000, cost = "$3.99" } },
				{ "coins_12000", new Price { coins = 12000, cost = "$7.99" } }
		};

		public Dictionary<string, Price> GetPriceByType (Price.EPriceType type)
		{
				// A new dictionary is built on each call, but the Price objects in it are the
				// stored ones.
				Dictionary<string, Price> result = new Dictionary<string, Price> ();
				foreach (KeyValuePair<string, Price> pair in prices) {
						// type is never set in the pack initializers, so each pack keeps the
						// default, coins, and a coins query returns all three packs.
						if (pair.Value.type == type) {
								result.Add (pair.Key, pair.Value);
						}
				}
				return result;
		}
}
