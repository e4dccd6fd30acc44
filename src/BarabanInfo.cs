/*
 * Holds each reel's strip of (mark, sub-mark) id pairs and reads wrapping windows of it.
 * ReplaceInfo overwrites strip entries and can later write them back.
 */
using System.Collections.Generic;

public class BarabanInfo
{
		public int id;
		public int marks_on_screen;
		// the reel strip: (mark id, sub-mark id), 0 = none
		public List<KeyValuePair<byte, byte>> strip = new List<KeyValuePair<byte, byte>> ();

		public KeyValuePair<byte, byte>[] GetRandomRange (int count)
		{
				KeyValuePair<byte, byte>[] result = new KeyValuePair<byte, byte>[count];
				// The window wraps past the end of the strip: with 10 entries, start 8 and count 3
				// read positions 8, 9 and 0.
				int start = UnityEngine.Random.Range (0, strip.Count);
				for (int i = 0; i < count; i++) {
						result [i] = strip [(start + i) % strip.Count];
				}
				return result;
		}
}

public class ReplaceInfo
{
		// (reel, strip position, mark id)
		public List<int[]> replaces = new List<int[]> ();
		List<int[]> remembered = new List<int[]> ();

		public void MakeReplace (Dictionary<int, BarabanInfo> barabans_info, bool back)
		{
				// Each overwritten entry is noted as (reel, position, old mark, old sub-mark). A
				// forward run writes the replace's mark with sub-mark 0, and a back run writes the
				// noted pairs again.
				List<int[]> stood = new List<int[]> ();
				foreach (int[] r in back ? remembered : replaces) {
						List<KeyValuePair<byte, byte>> strip = barabans_info [r [0]].strip;
						stood.Add (new int[] { r [0], r [1], strip [r [1]].Key, strip [r [1]].Value });
						strip [r [1]] = new KeyValuePair<byte, byte> ((byte)r [2], (byte)(back ? r [3] : 0));
				}
				// Only a forward run keeps these notes, so forward and back calls must alternate
				// for a back call to restore the strip.
				remembered = back ? new List<int[]> () : stood;
		}
}
