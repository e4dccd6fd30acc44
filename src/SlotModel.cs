/*
 * Holds a slot machine's configuration of marks, reels and paylines, and turns it into random reel
 * contents and spin results. The constructors fill the public dictionaries through SlotConfig.
 * Spin draws 128 random marks per reel, records the visible tail of each list in a new SpinResult,
 * and hands the list to the UI reel to animate. The changeExtra methods swap mark sets inside
 * barabans_info and keep one replacement level active at a time. SpinResult then counts marks on
 * screen and scores each active line against the bet and the configured rations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SlotModel
{
		/// <summary>
		/// Keyed by mark id; GenerateSpriteList looks marks up here by the byte ids the reels
		/// return.
		/// </summary>
		public Dictionary<int, MarkInfo> marks_info = new Dictionary<int, MarkInfo> ();
		/// <summary>
		/// Keys are used as array indexes by GenerateBarabans and SpinResult, so they are expected
		/// to run from 0 to Count - 1.
		/// </summary>
		public Dictionary<int, BarabanInfo> barabans_info = new Dictionary<int, BarabanInfo> ();
		public Dictionary<int, LineInfo> lines_info = new Dictionary<int, LineInfo> ();

		Action onInitedAction;
		private Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas> ();
		SpinResult spinResult;
		public int[] arrangedcolor;

		public Dictionary<EExtraMarkType, ReplaceInfo> replace_info_high = new Dictionary<EExtraMarkType, ReplaceInfo> ();
		public Dictionary<EExtraMarkType, ReplaceInfo> replace_info_medium = new Dictionary<EExtraMarkType, ReplaceInfo> ();
		public Dictionary<EExtraMarkType, ReplaceInfo> replace_info_low = new Dictionary<EExtraMarkType, ReplaceInfo> ();

		// BONUS RATION
		public int feedback = 5;
		public int anycolor1 = 2;
		public int anycolor2 = 2;
		public int anycolor3 = 2;
		public int anybar = 5;
		public int scatterbonus = 5;
		public int anyseven = 10;
		public int bigwin = 17;
		public int megawin = 50;

		private enum ReplaceType
		{
				Original = 0,
				Low = 1,
				Medium = 2,
				High = 3
		}
		/// <summary>
		/// Replacement level now applied to barabans_info; Original means none is applied.
		/// </summary>
		private ReplaceType currentReplace;
		/// <summary>
		/// Mark the active replacement was applied for, so changeExtraOriginal can undo that same
		/// entry.
		/// </summary>
		private EExtraMarkType currentReplaceMark;


		/// <summary>
		/// SlotConfig is expected to fill this model's public dictionaries while reading the named
		/// config.
		/// </summary>
		public SlotModel (string configName)
		{
				SlotConfig slotConfig = new SlotConfig (this);
				slotConfig.ReadConfig (configName);
		}

		public SlotModel ()
		{
				SlotConfig slotConfig = new SlotConfig (this);
				slotConfig.ReadConfig ("5fire");
		}

		#region PUBLIC_METHODS
		/// <summary>
		/// Calling again at the High level returns at once, even with a different markType, so the
		/// first mark stays applied. Any other active level is undone first, so replacements never
		/// stack. The level is recorded even when no entry exists for markType.
		/// </summary>
		public void changeExtraHigh (EExtraMarkType markType)
		{
				if (currentReplace == ReplaceType.High) {
						return;
				}


				if (currentReplace != ReplaceType.Original) {
						changeExtraOriginal ();
				}

				if (replace_info_high.ContainsKey (markType)) {
						replace_info_high [markType].MakeReplace (barabans_info, false);
				}

				currentReplace = ReplaceType.High;
				currentReplaceMark = markType;
		}


		public void changeExtraMedium (EExtraMarkType markType)
		{
				if (currentReplace == ReplaceType.Medium) {
						return;
				}

				if (currentReplace != ReplaceType.Original) {
						changeExtraOriginal ();
				}

				if (replace_info_medium.ContainsKey (markType)) {
						replace_info_medium [markType].MakeReplace (barabans_info, false);
				}

				currentReplace = ReplaceType.Medium;
				currentReplaceMark = markType;
		}


		public void changeExtraLow (EExtraMarkType markType)
		{
				if (currentReplace == ReplaceType.Low) {
						return;
				}

				if (currentReplace != ReplaceType.Original) {
						changeExtraOriginal ();
				}

				if (replace_info_low.ContainsKey (markType)) {
						replace_info_low [markType].MakeReplace (barabans_info, false);
				}

				currentReplace = ReplaceType.Low;
				currentReplaceMark = markType;
		}


		/// <summary>
		/// Undoes the active replacement by calling MakeReplace with true on the entry that applied
		/// it, then marks the state as Original. With no active replacement the switch matches
		/// nothing and only the state is reset.
		/// </summary>
		public void changeExtraOriginal ()
		{
				switch (currentReplace) {

				case ReplaceType.Low:
						if (replace_info_low.ContainsKey (currentReplaceMark)) {
								replace_info_low [currentReplaceMark].MakeReplace (barabans_info, true);
						}
						break;

				case ReplaceType.Medium:
						if (replace_info_medium.ContainsKey (currentReplaceMark)) {
								replace_info_medium [currentReplaceMark].MakeReplace (barabans_info, true);
						}
						break;

				case ReplaceType.High:
						if (replace_info_high.ContainsKey (currentReplaceMark)) {
								replace_info_high [currentReplaceMark].MakeReplace (barabans_info, true);
						}
						break;
				}
				currentReplace = ReplaceType.Original;
		}

		/// <summary>
		/// Builds one UI reel per entry in barabans_info, each starting with marks_on_screen + 1
		/// random marks. With 3 rows a reel starts with 4 marks.
		/// </summary>
		public void GenerateBarabans (UISlotController controller)
		{
				controller.barabans = new UIBaraban[barabans_info.Count];
				foreach (KeyValuePair<int, BarabanInfo> pair in barabans_info) {
						controller.barabans [pair.Key] = UIBarabanTools.GenerateBaraban (pair.Value, controller, GenerateSpriteList (pair.Value.id, pair.Value.marks_on_screen + 1));
				}
		}

		/// <summary>
		/// Draws exactly marks_on_screen marks per reel without touching any UI, so the returned
		/// result holds only the visible rows.
		/// </summary>
		public SpinResult spin (float bet, int lines_count)
		{
				SpinResult result = new SpinResult (this, bet, lines_count);

				foreach (var pair in barabans_info) {
						result.AddToResult (pair.Key, GenerateSpriteList (pair.Key, pair.Value.marks_on_screen));
				}

				return result;
		}
		/// <summary>
		/// Each reel spins half a second longer than the one before it; with time_rotation 2, reels
		/// 0, 1 and 2 run for 2, 2.5 and 3 seconds.
		/// </summary>
		public void Spin (float bet, int lines_count, UIBaraban[] ui_barabans, float time_rotation)
		{
				spinResult = new SpinResult (this, bet, lines_count);

				GenerateBarabans (ui_barabans);

				for (int i = 0; i < ui_barabans.Length; i++) {
						ui_barabans [i].Spin (time_rotation + i * 0.5f, 0);
				}
		}
		#endregion

		#region PRIVATE_METHODS
		/// <summary>
		/// Each reel gets 128 marks to scroll through. AddToResult copies the tail before
		/// InitMarkList removes it from the same list, so the two calls must stay in this order.
		/// </summary>
		private void GenerateBarabans (UIBaraban[] ui_barabans)
		{
				int sprites_count = 128;
				for (int i = 0; i < ui_barabans.Length; i++) {
						List<MarkInfo> spritesList = GenerateSpriteList (i, sprites_count);

						if (spinResult != null) {
								spinResult.AddToResult (i, spritesList);
						}

						ui_barabans [i].InitMarkList (spritesList);
				}
		}

		/// <summary>
		/// Staggers the stop requests by 0.15 seconds per reel. A reel that is already stopping or
		/// is locked by PrologRotation ignores the request.
		/// </summary>
		public void Stop (UIBaraban[] ui_barabans)
		{
				for (int i = 0; i < ui_barabans.Length; i++) {
						ui_barabans [i].Stop (0.15f * i);
				}
		}

		/// <summary>
		/// The Key of each pair picks the main mark and is cloned, so setting subMarkInfo changes
		/// only this position. A Value above zero attaches that mark as a sub-mark, shared with
		/// marks_info rather than cloned.
		/// </summary>
		public List<MarkInfo> GenerateSpriteList (int baraban_id, int count)
		{
				KeyValuePair<byte, byte>[] rnd = barabans_info [baraban_id].GetRandomRange (count);
				List<MarkInfo> result = new List<MarkInfo> ();
				for (int i = 0; i < rnd.Length; i++) {
						MarkInfo markInfo = (MarkInfo)marks_info [rnd [i].Key].Clone ();

						if (rnd [i].Value > 0) {
								markInfo.subMarkInfo = marks_info [rnd [i].Value];
						}
						result.Add (markInfo);

				}
				return result;
		}

		public SpinResult GetSpinResult ()
		{
				return spinResult;
		}

		#endregion
		int counter = 0;

		#region ATLASES_FUNCTIONS

		/// <summary>
		/// The counter is reset and the callback stored before loading, because LoadAtlases calls
		/// the callback as soon as it finishes.
		/// </summary>
		public void InitAtlases (Action onInitedAction)
		{
				counter = 0;
				this.onInitedAction = onInitedAction;

				LoadAtlases ();
		}

		/// <summary>
		/// Sets the atlas of every mark and then calls the stored callback within the same call.
		/// </summary>
		void LoadAtlases ()
		{
				counter = marks_info.Count;

				foreach (KeyValuePair<int, MarkInfo> pair in marks_info) {						
						pair.Value.SetAtlas ();
				}

				onInitedAction ();
		}


		~SlotModel ()
		{
		}
		#endregion


}

public class SpinResult
{
		SlotModel slotModel;
		private List<WonLineInfo> won_lines = new List<WonLineInfo> ();
		/// <summary>
		/// Static, so every SpinResult shares one table. Each new SpinResult replaces it, so only
		/// the latest result's marks can be read.
		/// </summary>
		static Dictionary<int, MarkInfo[]> result_table = new Dictionary<int, MarkInfo[]> ();
		private float bet;
		int lines_count;
		/// <summary>
		/// Stays 0 until a line pays with a two-multiplier wild. It then holds 1 or 2 for the rest
		/// of one CalculateWonResult call, so every line in that call uses the same multiplier.
		/// </summary>
		int WildMultipleRnd;

		public SpinResult (SlotModel slotModel, float bet, int lines_count)
		{
				this.slotModel = slotModel;
				this.bet = bet;
				this.lines_count = lines_count;
				result_table = new Dictionary<int, MarkInfo[]> ();
		}

		public List<WonLineInfo> GetWonLines ()
		{
				return won_lines;
		}

		/// <summary>
		/// Keeps only the last marks_on_screen marks, in reverse order. From a 128-mark list with 3
		/// rows, indexes 127, 126 and 125 become rows 0, 1 and 2.
		/// </summary>
		public void AddToResult (int baraban_id, List<MarkInfo> marksList)
		{
				int marks_on_screen = slotModel.barabans_info [baraban_id].marks_on_screen;
				List<MarkInfo> resList = marksList.GetRange (marksList.Count - marks_on_screen, marks_on_screen);

				resList.Reverse ();
				if (result_table.ContainsKey (baraban_id)) {
						result_table [baraban_id] = resList.ToArray ();
				} else {
						result_table.Add (baraban_id, resList.ToArray ());
				}
		}

		/// <summary>
		/// Row j of reel i is looked up as sprite j of controller.barabans[i]. The scan starts at
		/// row 0, and on reels of 5 or more rows it ends one row early.
		/// </summary>
		public List<UIBarabanSprite> GetMarksByType (EExtraMarkType markType, UISlotController controller)
		{
				List<UIBarabanSprite> result = new List<UIBarabanSprite> ();

				for (int i = 0; i < result_table.Count; i++) {
						int startPos = 0;
						int endPos = result_table [i].Length;
						if (result_table [i].Length >= 5) {
								startPos = 1;
								endPos = result_table [i].Length - 1;
						}
						startPos = 0;
						for (int j = startPos; j < endPos; j++) {
								EExtraMarkType mark = result_table [i] [j].markType;
								if (mark == markType) {
										result.Add (controller.barabans [i].GetSpriteById (j));
								}
						}
				}

				return result;
		}

		/// <summary>
		/// On reels of 5 or more rows the first and last rows are skipped; a 5-row reel counts only
		/// rows 1 to 3. With subMarks true, positions without a sub-mark are ignored and sub-mark
		/// types are counted instead.
		/// </summary>
		public Dictionary<EExtraMarkType, int> CheckExtraMark (bool subMarks = false)
		{
				Dictionary<EExtraMarkType, int> result = new Dictionary<EExtraMarkType, int> ();

				for (int i = 0; i < result_table.Count; i++) {
						int startPos = 0;
						int endPos = result_table [i].Length;
						if (result_table [i].Length >= 5) {
								startPos = 1;
								endPos = result_table [i].Length - 1;
						}
						for (int j = startPos; j < endPos; j++) {
								if (subMarks) {
										if (result_table [i] [j].subMarkInfo == null)
												continue;
										EExtraMarkType mark = result_table [i] [j].subMarkInfo.markType;
										if (result.ContainsKey (mark)) {
												result [mark]++;
										} else {
												result.Add (mark, 1);
										}
								} else {
										EExtraMarkType mark = result_table [i] [j].markType;
										if (result.ContainsKey (mark)) {
												result [mark]++;
										} else {
												result.Add (mark, 1);
										}
								}
						}
				}

				return result;
		}

		/// <summary>
		/// Lines are numbered from 1 to lines_count; line numbers missing from lines_info pay
		/// nothing. CheckWonDeep returns the match depth and fills in the lead mark, the group, the
		/// any flag and the wild sprites. Paying lines are appended to won_lines, which is never
		/// cleared here, and the sum of all line wins is returned.
		/// </summary>
		public float CalculateWonResult (ref float timeAnimationDelay)
		{
				float all_won = 0;
				for (int i = 1; i <= lines_count; i++) {
						MarkInfo leadMark = null;
						List<UIBarabanSprite> wildList = new List<UIBarabanSprite> ();
						int coef = 1;
						EExtraMarkGroup markGroup = EExtraMarkGroup.none;
						bool any = true;
						float wonPerLine = 0.0f;
						if (slotModel.lines_info.ContainsKey (i)) {
								int deep = slotModel.lines_info [i].CheckWonDeep (result_table, ref leadMark, ref markGroup, ref any, ref wildList);				

								if (leadMark != null) {
										// Any pays the arranged-color ration for the group. A
										// group at depth 2 pays that group's ration. Otherwise the
										// lead mark's ration is used at the found depth.
										if (any) {
												wonPerLine = bet * UISlotController.instance.GetArrangedColorRation (markGroup);
										} else {
												if (deep == 2 && markGroup != EExtraMarkGroup.none) {
														switch (markGroup) {
														case EExtraMarkGroup.bar:
																wonPerLine = bet * UISlotController.instance.GetAnyBarRation ();
																break;
														case EExtraMarkGroup.seven:
																wonPerLine = bet * UISlotController.instance.GetAnySevenRation ();
																break;
														case EExtraMarkGroup.color1:
																wonPerLine = bet * UISlotController.instance.GetAnyColor1Ration ();
																break;
														case EExtraMarkGroup.color2:
																wonPerLine = bet * UISlotController.instance.GetAnyColor2Ration ();
																break;
														case EExtraMarkGroup.color3:
																wonPerLine = bet * UISlotController.instance.GetAnyColor3Ration ();
																break;
														}
												} else {
														wonPerLine = bet * leadMark.rationInfo.GetRation (deep);
												}
										}
										// If the wilds alone would pay at least as much, they
										// replace the lead mark and that amount is paid. Otherwise
										// the wilds multiply the line win.
										if (wildList.Count > 0) {
												if (wonPerLine <= bet * wildList [0].markInfo.rationInfo.GetRation (wildList.Count - 1)) {
														leadMark = wildList [0].markInfo;
														wonPerLine = bet * leadMark.rationInfo.GetRation (wildList.Count - 1);
												} else {
														// With one multiplier, coef is multiple raised to
														// the wild count while the count is under 3. Two
														// wilds with multiple 2 give 4; three or more give
														// 1.
														if (wildList [0].markInfo.multiple2 == 0) {
																if (wildList.Count < 3) {
																		coef = (int)Mathf.Pow (wildList [0].markInfo.multiple, wildList.Count);
																} else {
																		coef = 1;
																}
														} else {
																// Random.Range with int bounds 1 and 3 returns 1 or
																// 2. The first such line in a call also sets a
																// 2-second animation delay.
																if (WildMultipleRnd == 0) {
																		timeAnimationDelay = 2.0f;
																		WildMultipleRnd = UnityEngine.Random.Range (1, 3);
																}									
																switch (WildMultipleRnd) {
																case 1:
																		coef = wildList [0].markInfo.multiple;
																		break;
																case 2:
																		coef = wildList [0].markInfo.multiple2;
																		break;
																}

																// With one or two wilds the chosen multiplier is
																// raised to the wild count. With three or more, coef
																// is 1 for the first multiplier and 10 for the
																// second.
																if (wildList.Count < 3) {
																		coef = (int)Mathf.Pow (coef, wildList.Count);
																} else if (WildMultipleRnd == 1) {
																		coef = 1;
																} else {
																		coef = 10;
																}

																foreach (var w in wildList) {
																		w.AnimateExtra (w.markInfo.markType, WildMultipleRnd);
																}
														}
														wonPerLine *= coef;
												}
										}
										if (wonPerLine > 0) {
												// The last flag marks the win as a group or
												// any-color win rather than a single mark type.
												won_lines.Add (new WonLineInfo (i, wonPerLine, deep, leadMark, markGroup != EExtraMarkGroup.none || any));
												all_won += wonPerLine;
										}
								}
						}
				}
				// Reset so the next call draws its multiplier again.
				WildMultipleRnd = 0;
				return all_won;
		}

		public class WonLineInfo
		{
				public WonLineInfo (int id, float score, int deep, MarkInfo leadMark, bool any)
				{
						line_id = id;
						this.score = score;
						line_deep = deep;
						this.any = any;
						this.leadMark = leadMark;
				}

				public int line_id;
				public float score;
				public int line_deep;
				public MarkInfo leadMark;
				public bool any;
		}
}
