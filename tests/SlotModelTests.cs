using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SlotModelTests
{
	[Fact]
	public void LoadsThe5fireConfig()
	{
		SlotModel model = new SlotModel();

		Assert.Equal(10, model.marks_info.Count);
		MarkInfo wild = model.marks_info[2];
		Assert.Equal(("mark_wild", EExtraMarkType.wild, 2, 5, 200), (wild.spriteName, wild.markType, wild.multiple, wild.multiple2, wild.rationInfo.GetRation(2)));
		Assert.Equal(EExtraMarkGroup.seven, model.marks_info[7].markGroup);
		Assert.Equal(new[] { 0, 1, 2 }, model.barabans_info.Keys);
		Assert.All(model.barabans_info.Values, b => Assert.Equal((5, 20), (b.marks_on_screen, b.strip.Count)));
		Assert.Equal(new KeyValuePair<byte, byte>(8, 3), model.barabans_info[0].strip[18]);
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, model.lines_info.Keys);
		Assert.Equal(new[] { 1, 2, 3 }, model.lines_info[4].rows);
		Assert.Equal(new[] { 15, 20, 25 }, model.arrangedcolor);
		Assert.True(new[] { model.replace_info_high, model.replace_info_medium, model.replace_info_low }.All(r => r.ContainsKey(EExtraMarkType.bonus)));
	}

	[Fact]
	public void SpinDrawsEachReelsVisibleMarksFromItsStrip()
	{
		Dictionary<EExtraMarkType, int> counted = new SlotModel().spin(1, 5).CheckExtraMark();

		// rows 1..3 of 3 reels; symbols and empty spaces alternate on the strips
		Assert.Equal(9, counted.Values.Sum());
		Assert.InRange(counted[EExtraMarkType.empty], 3, 6);
		Assert.All(Game.ResultTable.Values, marks => Assert.All(marks.Skip(1), (mark, row) =>
			Assert.NotEqual(marks[row].markType == EExtraMarkType.empty, mark.markType == EExtraMarkType.empty)));
	}

	// bet 1 on line 1: exact run, broken run, group runs, arranged colours, wilds only, no run
	[Theory]
	[InlineData(6, 6, 6, 50)]
	[InlineData(8, 8, 4, 5)]
	[InlineData(6, 7, 6, 10)]
	[InlineData(4, 5, 4, 5)]
	[InlineData(9, 8, 10, 20)]
	[InlineData(2, 2, 2, 200)]
	[InlineData(1, 6, 6, 0)]
	public void CalculateWonResultPaysEachLineByItsRun(int a, int b, int c, float won)
	{
		Game.Launch();
		float delay = 0;

		SpinResult result = Game.Middle(a, b, c);

		Assert.Equal(won, result.CalculateWonResult(ref delay));
		Assert.Equal(won > 0 ? new[] { 1 } : new int[0], result.GetWonLines().Select(l => l.line_id));
	}

	[Fact]
	public void WildSubstitutesAndMultipliesTheRun()
	{
		Game.Launch();
		float delay = 0;

		float won = Game.Middle(6, 2, 6).CalculateWonResult(ref delay);

		// seven's ration 50, by the wild's multiple (2) or multiple2 (5), shown with the wild's shine
		Assert.Contains(won, new[] { 100f, 250f });
		Assert.Equal(2f, delay);
		Assert.NotNull(Game.Controller.barabans[1].GetSpriteById(2).GetComponent<TweenMarkShine>());

		// three wilds at bet 2: the wild's own ration by the bet, as at bet 1, with no multiplier drawn
		delay = 0;
		Assert.Equal(400f, Game.Middle(2, 2, 2, 2).CalculateWonResult(ref delay));
		Assert.Equal(0f, delay);
	}

	[Fact]
	public void CheckExtraMarkCountsTheRowsThatCountAndSubMarks()
	{
		Game.Launch();
		Game.Model.marks_info[8].subMarkInfo = Game.Model.marks_info[3];

		SpinResult result = Game.Place(1, new[] { 3, 1, 3, 1, 3 }, new[] { 1, 8, 1, 8, 1 }, new[] { 1, 1, 1, 1, 1 });

		Assert.Equal(1, result.CheckExtraMark()[EExtraMarkType.bonus]);
		Assert.Equal(new Dictionary<EExtraMarkType, int> { { EExtraMarkType.bonus, 2 } }, result.CheckExtraMark(true));
		// rows 0..3: the bottom row is left out
		Assert.Equal(new[] { 0, 2 }.Select(row => Game.Controller.barabans[0].GetSpriteById(row)), result.GetMarksByType(EExtraMarkType.bonus, Game.Controller));
	}

	[Fact]
	public void ExtraLevelsRewriteTheStripsAndOriginalPutsThemBack()
	{
		SlotModel model = new SlotModel();
		List<KeyValuePair<byte, byte>> original = model.barabans_info[0].strip.ToList();
		int Bonuses() => model.barabans_info.Values.Sum(b => b.strip.Count(e => e.Key == 3));

		model.changeExtraHigh(EExtraMarkType.bonus);
		Assert.Equal(3 + 9, Bonuses());
		model.changeExtraMedium(EExtraMarkType.bonus);
		Assert.Equal(3 + 6, Bonuses());
		model.changeExtraLow(EExtraMarkType.bonus);
		Assert.Equal(3 + 3, Bonuses());
		Assert.Equal(3, model.barabans_info[0].strip[0].Key);
		model.changeExtraOriginal();

		Assert.Equal(3, Bonuses());
		Assert.Equal(original, model.barabans_info[0].strip);

		// a level set for a mark that is not the first key is the one put back
		model.replace_info_low.Add(EExtraMarkType.wild, new ReplaceInfo { replaces = { new[] { 0, 1, 2 } } });
		model.changeExtraLow(EExtraMarkType.wild);
		Assert.Equal(2, model.barabans_info[0].strip[1].Key);
		model.changeExtraOriginal();
		Assert.Equal(original, model.barabans_info[0].strip);
	}
}
