/*
 * Describes one reel mark: its sprite, kind, group, payout multiples, payouts by run length, an
 * optional sub-mark and its atlases.
 */
using System;
using System.Collections.Generic;

public class MarkInfo : ICloneable
{
		public int id;
		public string spriteName;
		public EExtraMarkType markType;
		public EExtraMarkGroup markGroup;
		public RationInfo rationInfo;
		public int multiple;
		public int multiple2;
		public MarkInfo subMarkInfo;
		public UIAtlas spriteAtlas;
		public UIAtlas blurspriteAtlas;

		public object Clone ()
		{
				// This is a shallow copy, so the clone shares rationInfo, subMarkInfo and the
				// atlases with the original.
				return MemberwiseClone ();
		}

		public void SetAtlas ()
		{
				spriteAtlas = World.GameAtlas;
				blurspriteAtlas = World.BlurAtlas;
		}
}

public class RationInfo
{
		// by deep: index = marks in the run, less one
		public List<int> rations = new List<int> ();

		public int GetRation (int deep)
		{
				// Out-of-range runs pay 0: deep -1 (no run) or any deep at or beyond the list's
				// count.
				return deep >= 0 && deep < rations.Count ? rations [deep] : 0;
		}
}
