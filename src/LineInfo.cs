/*
 * Scores one pay line, where rows gives the row read on each reel and result_table[reel][row]
 * gives the mark shown there. CheckWonDeep returns the index of the last reel in the run that
 * starts at reel 0. It also fills in the lead mark, the shared group, the any-color flag and the
 * wild sprites.
 */
using System.Collections.Generic;

public class LineInfo
{
		// the row on each reel
		public int[] rows;

		public int CheckWonDeep (Dictionary<int, MarkInfo[]> result_table, ref MarkInfo leadMark, ref EExtraMarkGroup markGroup, ref bool any, ref List<UIBarabanSprite> wildList)
		{
				List<EExtraMarkGroup> colors = new List<EExtraMarkGroup> ();
				foreach (MarkInfo mark in Marks (result_table)) {
						// Every reel must show a color mark from a group not yet seen, such as
						// color1, color2, color3; a bar, seven or none mark, or a repeated color,
						// ends the check.
						if (mark.markGroup < EExtraMarkGroup.color1 || colors.Contains (mark.markGroup)) {
								break;
						}
						colors.Add (mark.markGroup);
				}
				if (colors.Count == rows.Length) {
						any = true;
						leadMark = result_table [0] [rows [0]];
						markGroup = leadMark.markGroup;
						return rows.Length - 1;
				}

				any = false;
				int deep = -1;
				foreach (MarkInfo mark in Marks (result_table)) {
						if (mark.markType == EExtraMarkType.wild) {
								// deep + 1 is the reel being checked, since deep rises once for
								// each reel that keeps the run going.
								wildList.Add (UISlotController.instance.barabans [deep + 1].GetSpriteById (rows [deep + 1]));
						} else if (mark.markType == EExtraMarkType.empty) {
								break;
						} else if (leadMark == null) {
								leadMark = mark;
						} else if (mark.id != leadMark.id) {
								// A different mark continues the run only if it shares a group
								// other than none with the lead; the run then pays as that group.
								if (leadMark.markGroup == EExtraMarkGroup.none || mark.markGroup != leadMark.markGroup) {
										break;
								}
								markGroup = mark.markGroup;
						}
						deep++;
				}
				if (leadMark == null && wildList.Count > 0) {
						leadMark = wildList [0].markInfo;
				}
				return deep;
		}

		IEnumerable<MarkInfo> Marks (Dictionary<int, MarkInfo[]> result_table)
		{
				for (int i = 0; i < rows.Length; i++) {
						yield return result_table [i] [rows [i]];
				}
		}
}
