/*
 * Exercises the bike shop and the menu backdrop by tapping screen coordinates, stepping frames and
 * reading the drawn screen lines, saved prefs and logged level loads. Each test starts the shop
 * with its own prefs through Shop. Most tests set show to 1 for the normal shop; without it the
 * shop runs its first-run lesson, and show 2 marks a return from the tutorial game.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The bike shop ("bikeSelectLevel 2") and the menu backdrop.</summary>
public class ShopTests : GameTest
{
	/// <summary>
	/// The arrows sit on ArrowY, play and back on BarY, and the mode buttons on ModeY; Left, Middle
	/// and Endless fall inside the knockout, timeMode and endless buttons drawn at x 96, 473.6 and
	/// 857.6, each 320 wide.
	/// </summary>
	const float NextX = 1152, ArrowY = 352, BackX = 128, PlayX = 1158.4f, BarY = 675.5f, ModeY = 359.7f;
	const float Endless = 1017.6f, Left = 256, Middle = 633.6f;

	/// <summary>
	/// Price is the first label whose line holds 140.8; First throws if no such label is drawn.
	/// </summary>
	static string Price => Screen.First(s => s.StartsWith("label") && s.Contains(" 140.8 "));

	/// <summary>A tap on a shop button; the screen shows its effect from the next frame.</summary>
	static void Press(float x, float y) { Touch(x, y); Frames(1); }

	/// <summary>
	/// One frame is stepped after Start so the shop has drawn before a test reads the screen.
	/// </summary>
	void Shop(params (string, object)[] prefs)
	{
		Start("bikeSelectLevel 2", prefs);
		Frames(1);
	}

	[Fact]
	public void NextAndBackStepThroughTheTenBikes()
	{
		Shop(("show", 1), ("cash", 700));
		Assert.StartsWith("label \"Free \"", Price);
		Assert.False(Shows("button backBtn"));
		// Next is pressed once before the loop without a price check, so the first loop press
		// lands on the third bike at 5000, and ten presses in all reach the tenth bike.
		int[] prices = { 5000, 8000, 13000, 18000, 23000, 28000, 33000, 40000 };
		Press(NextX, ArrowY);
		foreach (int price in prices)
		{
			Press(NextX, ArrowY);
			Assert.StartsWith("label \"" + price + "\"", Price);
		}
		Assert.True(Shows("texture ac10 "));
		Assert.True(Shows("label \"700\" 1113.6 33.84"));
		Assert.False(Shows("button nextBtn"));
		// Nine back presses return to the first bike, where bikeCount reads 1.
		for (int i = 0; i < 9; i++) Press(BackX, ArrowY);
		Assert.StartsWith("label \"Free \"", Price);
		Assert.True(Shows("texture ac1 "));
		Assert.Equal(1, bikeSelection.bikeCount);
	}

	[Fact]
	public void BuyingALockedBikeUnlocksItAndTakesThePrice()
	{
		Shop(("show", 1), ("cash", 6000));
		Press(NextX, ArrowY);
		Press(NextX, ArrowY);
		// The buy button fills the same box as play, so PlayX and BarY hit it.
		Assert.True(Shows("button buy 1049.6 633.6"));
		Frames(150); // the camera glides to the bike; the purchase ray starts there
		Touch(PlayX, BarY);
		Frames(1);
		// 6000 minus the third bike's 5000 leaves 1000, shown in the cash label and saved as an
		// int.
		Assert.Equal("true", PlayerPrefs.GetString("bike3"));
		Assert.True(Shows("label \"1000\" 1113.6"));
		Assert.True(Shows("button play 1049.6 633.6"));
		Assert.Contains("cash\tint\t1000", Saved);
	}

	[Fact]
	public void TooLittleCashShowsInsufficientBalanceForASecondAndWritesNothing()
	{
		Shop(("show", 1), ("cash", 700));
		Press(NextX, ArrowY);
		Press(NextX, ArrowY);
		// With 700 against a 5000 price the button draws as buyLock; the warning shows on the next
		// frame and is gone 60 frames later.
		Assert.True(Shows("button buyLock 1049.6 633.6"));
		Press(PlayX, BarY);
		Assert.True(Shows("label \"Insufficient Balance!\" 384 302.4"));
		Frames(60);
		Assert.False(Shows("label \"Insufficient Balance!\""));
		// Nothing is written: bike3 stays empty and cash stays 700.
		Assert.Equal("", PlayerPrefs.GetString("bike3"));
		Assert.Equal(700, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void PhoneModeButtonsLoadTheirScenesAndWriteTheirPrefs()
	{
		// Left and Endless both load endlessMode but write levels 1 and 0; Middle writes
		// KnockOutLevel 1.
		foreach (var (button, scene, key, value) in new[]
		{
			(Left, "endlessMode", "levels", 1), (Endless, "endlessMode", "levels", 0), (Middle, "sceneNewEnv", "KnockOutLevel", 1),
		})
		{
			// Starting levels, KnockOutLevel and score at 7, 7 and 300 makes each written value
			// and the score reset to 0 visible.
			Shop(("show", 1), ("levels", 7), ("KnockOutLevel", 7), ("score", 300));
			Press(PlayX, BarY);
			// Play opens the full-screen transparent overlay holding the mode buttons.
			Assert.True(Shows("texture transparent 0 0 1280 720"));
			Touch(button, ModeY);
			Frames(1);
			Assert.Equal(value, PlayerPrefs.GetInt(key));
			Assert.Equal("bikerTex1", PlayerPrefs.GetString("bikerMesh"));
			Assert.Equal("bikeTex1", PlayerPrefs.GetString("bikeMesh"));
			Assert.Equal(0, PlayerPrefs.GetInt("score"));
			Frames(5);
			Assert.Equal("level: " + scene, output.Last(l => l.StartsWith("level")));
		}
	}

	[Fact]
	public void EditorModeButtonWritesOnlyItsMode()
	{
		// Under the editor flag the Left button writes only levels, leaves bikerMesh empty and
		// still loads heavybikeGame.
		Engine.IsEditor = true;
		Shop(("show", 1));
		Click(NextX, ArrowY);
		Click(PlayX, BarY);
		Click(Left, ModeY);
		Frames(5);
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));
		Assert.Equal("", PlayerPrefs.GetString("bikerMesh"));
		Assert.Equal("level: heavybikeGame", output.Last(l => l.StartsWith("level")));
	}

	[Fact]
	public void EscapeClosesTheOverlayThenLeavesForTheMenu()
	{
		Shop(("show", 1));
		Press(PlayX, BarY);
		// The first Escape closes the overlay, checked two frames on; the second leaves the shop
		// for mainMenu3.
		Engine.Key(KeyCode.Escape);
		Frames(2);
		Assert.False(Shows("texture transparent"));
		Engine.Key(KeyCode.Escape);
		Frames(1);
		Assert.Equal("level: mainMenu3", output.Last());
	}

	[Fact]
	public void FirstRunTeachesNextThenPlayThenEndless()
	{
		// With no prefs the shop runs its lesson: cash is 1000, only next is enabled and the hand
		// points at it rotated 20.
		Shop();
		Assert.True(Shows("label \"1000\" 1113.6"));
		Assert.Contains("button nextBtn 1088 288 128 128", Screen);
		Assert.True(Shows("button play 1049.6 633.6 217.6 83.81 disabled"));
		Assert.True(Shows("button back 0 633.6 217.6 83.81 disabled"));
		Assert.True(Shows("texture hand ") && Screen.Last().Contains("rotated 20"));
		// After next, both arrows disable, play enables and the hand turns to 180.
		Press(NextX, ArrowY);
		Assert.True(Shows("button nextBtn 1088 288 128 128 disabled"));
		Assert.True(Shows("button backBtn 64 288 128 128 disabled"));
		Assert.Contains("button play 1049.6 633.6 217.6 83.81", Screen);
		Assert.Contains("rotated 180", Screen.Last());
		Press(PlayX, BarY);
		Assert.Contains("button endless 857.6 216 320 287.42", Screen);
		Assert.True(Shows("button knockout 96 216 320 287.42 disabled"));
		Assert.True(Shows("button timeMode 473.6 216 320 287.42 disabled"));
		Assert.True(Shows("button back 0 633.6 217.6 83.81 disabled"));
		Assert.True(Shows("texture whiteHand"));
		// In the overlay only endless is enabled: a tap on Left stays in the shop, while endless
		// loads heavybikeGame, writes show 0 and leaves cash at 1000.
		Touch(Left, ModeY);
		Frames(5);
		Assert.Equal("level: bikeSelectLevel 2", output.Last(l => l.StartsWith("level")));
		Touch(Endless, ModeY);
		Frames(5);
		Assert.Equal("level: heavybikeGame", output.Last(l => l.StartsWith("level")));
		Assert.Equal(0, PlayerPrefs.GetInt("show"));
		Assert.Equal(1000, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void BackFromTheTutorialGameOpensTheOverlayWithOnlyBackThenWritesShowOne()
	{
		Start("bikeSelectLevel 2", ("show", 2));
		// backToMode is set before the first frame, so the shop opens on the overlay with every
		// mode disabled and only back active.
		bikeSelection.backToMode = true;
		Frames(1);
		Assert.True(Shows("button endless 857.6 216 320 287.42 disabled"));
		Assert.True(Shows("button timeMode 473.6 216 320 287.42 disabled"));
		Assert.Contains("button back 0 633.6 217.6 83.81", Screen);
		Touch(Endless, ModeY);
		Frames(5);
		Assert.Equal("level: bikeSelectLevel 2", output.Last(l => l.StartsWith("level")));
		// Back closes the overlay and writes show 1.
		Press(108.8f, BarY);
		Assert.False(Shows("texture transparent"));
		Assert.Equal(1, PlayerPrefs.GetInt("show"));
	}

	[Fact]
	public void WithoutTheBundleKeyPaidBikesStayLockedAndTheVideoUnlocksNothing()
	{
		// bundlePurchase is stored as the string True, and with only that the third bike stays
		// locked.
		Shop(("show", 1), ("cash", 100), ("bundlePurchase", "True"));
		Press(NextX, ArrowY);
		Press(NextX, ArrowY);
		Assert.True(Shows("button buyLock"));
		Assert.True(Shows("button watchVideo 217.6 612 832 103.79"));
		// The tap hits watchVideo, which spans x 217.6 to 1049.6 and y 612 to about 715.8; ten
		// frames later nothing unlocks, no unavailable message shows and no play button appears.
		Press(633.6f, 663.9f);
		Frames(10);
		Assert.True(Shows("button buyLock"));
		Assert.False(Shows("label \"Video not available!\""));
		Assert.Equal("", PlayerPrefs.GetString("bike3"));
		Assert.False(Shows("button play"));
	}

	[Fact]
	public void ShopRoadScrollsAndGrowsWhileTheParkedBikesSpinTheirWheels()
	{
		Shop(("show", 1));
		Transform wheel = Find("bike1").transform.FindChild("wheelFL");
		Frames(49);
		// The wheel angle reads 1000 - 720 = 280 because Euler angles wrap into 0 to 360, and
		// road0 has moved 20 units below its 43.005 start.
		Assert.Equal(1000f - 720, wheel.localEulerAngles.z, 1);
		Assert.Equal(43.005f - 20, Find("road0").transform.position.z, 1);
		Assert.Single(Engine.Objects, o => o.name == "TimeFinishLine(Clone)");
		// 2800 more frames bring a second finish line and a second selTrack piece.
		Frames(50 * 56);
		Assert.Equal(2, Engine.Objects.Count(o => o.name == "TimeFinishLine(Clone)"));
		Assert.Equal(2, Engine.Objects.Count(o => o.name.StartsWith("selTrack")));
	}

	[Fact]
	public void MenuTrackIsRelaidEachTimeTheMenuBikeLeavesAFinishLine()
	{
		Start("mainMenu3", ("show", 1));
		// At 390 frames one menuTrack clone exists; ten frames later there are two, at z about
		// 556.05 and 1076.85, 520.8 apart.
		Frames(390);
		Assert.Single(Engine.Objects, o => o.name.StartsWith("menuTrack") && o.name.EndsWith("(Clone)"));
		Frames(10);
		var pieces = Engine.Objects.Where(o => o.name.EndsWith("(Clone)") && o.name.StartsWith("menuTrack")).Select(o => o.transform.position.z);
		Assert.Equal(new[] { 556.0521f, 1076.8491f }, pieces.OrderBy(z => z), new FloatEq());
		Assert.Equal(2, Engine.Objects.Count(o => o.name == "TimeFinishLine(Clone)"));
	}

	/// <summary>
	/// Compares floats within 0.01; the constant hash keeps values that Equals calls equal from
	/// hashing apart.
	/// </summary>
	class FloatEq : System.Collections.Generic.IEqualityComparer<float>
	{
		public bool Equals(float a, float b) => System.Math.Abs(a - b) < 0.01f;
		public int GetHashCode(float f) => 0;
	}
}
