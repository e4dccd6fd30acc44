/*
 * Global state: the player, the price list, the two mark atlases, and a reader for stored flags.
 */
using UnityEngine;

public static class World
{
		public enum EBonus
		{
				wheel,
				free_spins
		}

		public static Player player = new Player ();
		public static PriceManager priceManager = new PriceManager ();
		public static UIAtlas GameAtlas;
		public static UIAtlas BlurAtlas;

		public static bool GetBool (string key)
		{
				// A missing key reads as 0 and gives false; only a stored 1 gives true.
				return PlayerPrefs.GetInt (key, 0) == 1;
		}
}
