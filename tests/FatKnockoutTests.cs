/*
 * Plays the fat-guy knockout race through touches, clicks and tilt, and checks the countdown,
 * steering, stamina and its refill, blows between the rider and his rivals, pickups, traffic,
 * course length per level, and how a race ends. Race resets the engine with prefs for the level
 * and cash, caches the rider and its PlayerControl, then plays frames; 200 frames, the default,
 * put the test just past the start. Body and SteerRight find rivals and move the rider. Results
 * come from PlayerControl's statics, styleGui.gameMode and the drawn screen lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The knockout race on the fat-guy bikes ("sceneNewEnv"), bike 1.</summary>
public class FatKnockoutTests : GameTest
{
	/// <summary>
	/// Name of the rider object, matched exactly by Find.
	/// </summary>
	const string RiderName = "Fatguy-on-harley_animated-FBX 1";
	PlayerControl control;

	/// <summary>The race at a level, played through the countdown (the start is at frame 195).</summary>
	void Race(int level, int cash = 1500, int frames = 200)
	{
		// KnockOutLevel picks the course; because Start resets the engine, a second Race in one
		// test starts a fresh scene.
		Start("sceneNewEnv", ("show", 1), ("KnockOutLevel", level), ("bikerMesh", "bikerTex1"), ("bikeMesh", "bikeTex1"), ("cash", cash));
		rider = Find(RiderName);
		control = rider.GetComponent<PlayerControl>();
		Frames(frames);
	}

	/// <summary>
	/// Child 1 of the named rival carries its opponentControls and attackedScript; Find throws if
	/// no object has that name.
	/// </summary>
	static Transform Body(string rival) => Find(rival).transform.GetChild(1);

	/// <summary>Tilts right until the rider is level with the right-hand rivals.</summary>
	void SteerRight()
	{
		// Full right tilt until X reaches 4.6, then straight, which leaves the rider beside the
		// right-hand rivals.
		Engine.Tilt(1);
		Until(() => X >= 4.6f);
		Engine.Tilt(0);
	}

	[Fact]
	public void CountdownShowsItsFourImagesThenStartsTheRace()
	{
		Race(1, frames: 1);
		// At frame 1 the first of four countdown images is drawn; the next three follow after 60,
		// 60 and 50 more frames, and the race starts 30 frames after that.
		Assert.Contains("texture goTextures0 576 288 66 39", Screen);
		Frames(60);
		Assert.True(Shows("texture goTextures1"));
		Frames(60);
		Assert.True(Shows("texture goTextures2"));
		Frames(50);
		Assert.True(Shows("texture goTextures3"));
		Assert.False(PlayerControl.startGame);
		Frames(30);
		Assert.True(handleArrow.start && PlayerControl.startGame && MotorCamera.followPlayer);
		Assert.True(Shows("button kickstyle 1100.8 540.8 179.2 179.2"));
	}

	[Fact]
	public void RiderRidesForwardAndTiltSteersWithinTheLanes()
	{
		Race(1);
		float z = Z;
		Frames(10);
		// Ten frames add 12 to z, 1.2 per frame, to two decimals.
		Assert.Equal(z + 12, Z, 2);
		Engine.Tilt(1);
		Frames(5);
		Assert.Equal(2.718f + 1, X, 1);
		Assert.True(rider.transform.localEulerAngles.z > 0);
		Frames(30);
		Assert.InRange(X, 5.5f, 5.71f);
		// The HUD counts down to the finish at z 3241.802; at Z 1000 it shows (int)(3241.802 -
		// 1000 + 1.2) = 2243.
		Assert.Contains("label \"" + (int)(3241.802f - Z + 1.2f) + "\" 25.6 90 64 64", Screen);
	}

	[Fact]
	public void EditorAxisSteersAndAClickKicks()
	{
		Engine.IsEditor = true;
		Race(1);
		Engine.SetAxis("Horizontal", -1);
		Frames(5);
		Assert.Equal(2.718f - 1, X, 1);
		// (1190.4, 630.4) is the same kick point that Kick touches; in editor mode a click there
		// attacks.
		Click(1190.4f, 630.4f);
		Frames(1);
		Assert.True(control.isAttacking);
		Assert.Equal(14, PlayerControl.staminaBarCounter);
	}

	[Fact]
	public void EditorPunchWithNoStaminaLeftShowsThePurchaseAndTheRaceGoesOn()
	{
		Engine.IsEditor = true;
		Race(1);
		// Fifteen punches 50 frames apart use up the whole bar, so the sixteenth finds it empty.
		for (int i = 0; i < 15; i++) { Click(90, 630); Frames(50); }
		Click(90, 630);
		Frames(1);
		Assert.True(Shows("texture purchase 448 180 384 70.5"));
		Assert.False(control.isAttacking);
		Assert.Equal("race", Engine.PlayingClip(rider.animation));
	}

	[Fact]
	public void RivalKnockdownsAtLevelThreeAndTheLastLevelPlayWithoutExceptions()
	{
		Race(3);
		SteerRight();
		// Kicks once every 50 frames, up to 20 times, stopping as soon as opponent3 is down.
		for (int i = 0; i < 20 && !Body("opponent3").GetComponent<opponentControls>().crashed; i++) { Kick(); Frames(49); }
		Until(() => rider.GetComponent<knockoutMovement>().playingAnim, 200);
		// Level 5 starts fresh after level 3, and the test checks only that output holds no
		// exception lines.
		Race(5);
		Frames(100);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void HigherLevelsLayALongerCourse()
	{
		Race(1, frames: 1);
		// Level 1 places two Track objects at z 1096.052 and 2156.849, compared within Near's
		// 0.01, and puts the finish at 3241.802.
		Assert.Equal(new[] { 1096.052f, 2156.849f }, Engine.Objects.Where(o => o.name.StartsWith("Track")).Select(o => o.transform.position.z).ToArray(), new Near());
		Assert.Equal(3241.802f, Find("lapComplete").transform.position.z, 2);
		Race(3, frames: 1);
		// Level 3 uses four cloned tracks, moves the finish to 5310.54 and counts four opponents,
		// with opponent4 inactive.
		Assert.Equal(4, Engine.Objects.Count(o => o.name.StartsWith("Track") && o.name.EndsWith("(Clone)")));
		Assert.Equal(5310.54f, Find("lapComplete").transform.position.z, 2);
		Assert.Equal(4, Find("graphics").GetComponent<styleGui>().totalOpp);
		Assert.False(Find("opponent4").activeInHierarchy);
	}

	[Fact]
	public void KickCostsStaminaAndShrinksTheBar()
	{
		Race(1);
		Kick();
		Frames(1);
		Assert.Equal(14, PlayerControl.staminaBarCounter);
		Assert.True(control.isAttacking);
		Assert.Equal("attack", Engine.PlayingClip(rider.animation));
		// The clock bar's height scales with stamina: at 14 of 15 it is -233.09 * 14 / 15 ≈
		// -217.55, formatted in the invariant culture to at most two decimals.
		Assert.Contains("texture clockFG 55.04 450 -26 " + (-233.09f * 14 / 15).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), Screen);
		// The attack is over within 46 more frames.
		Frames(46);
		Assert.False(control.isAttacking);
	}

	[Fact]
	public void EmptyStaminaShowsThePurchaseAndATouchOnTheBarRefillsItForAThousand()
	{
		Race(1);
		for (int i = 0; i < 15; i++) { Kick(); Frames(49); }
		Assert.Equal(0, PlayerControl.staminaBarCounter);
		// Once the bar is empty, the buy button is drawn at y 180 even before another kick.
		Assert.True(Shows("texture buyIt 102.4 180 128 44.96"));
		Kick();
		Frames(1);
		Assert.True(Shows("texture purchase 448 180 384 70.5"));
		// The purchase prompt is gone 55 frames later.
		Frames(55);
		Assert.False(Shows("texture purchase"));
		int score = PlayerControl.score;
		Touch(50, 338);
		Frames(1);
		Assert.Equal(15, PlayerControl.staminaBarCounter);
		Assert.Equal(score - 1000, PlayerControl.score);
		Assert.True(Shows("texture staminabr-Green_BG"));
	}

	[Fact]
	public void WithoutAThousandTheBarTouchOnlyShowsNotEnoughCash()
	{
		// Starts with 900 cash, below the 1000 a refill costs.
		Race(1, cash: 900);
		for (int i = 0; i < 15; i++) { Kick(); Frames(49); }
		int score = PlayerControl.score;
		// The refill touch then shows notEnoughCash for under 60 frames and changes neither
		// stamina nor score.
		Touch(50, 338);
		Frames(1);
		Assert.True(Shows("texture notEnoughCash 102.4 180 128 52.31"));
		Assert.Equal(0, PlayerControl.staminaBarCounter);
		Frames(60);
		Assert.False(Shows("texture notEnoughCash"));
		Assert.Equal(score, PlayerControl.score);
	}

	[Fact]
	public void RivalBlowsWobbleTheRiderTheThirdKnocksHimDownAndSkipGetsHimUp()
	{
		Race(1);
		SteerRight();
		Frames(10);
		// Ten frames after reaching the right side, one rival blow has landed.
		Assert.Equal(1, control.attackCount);
		Assert.Contains("guitexture healthbar1 0.5 0.92", Screen);
		Frames(60);
		Assert.Equal(1, control.attackCount); // one hit a wobble
		Until(() => control.crash);
		Assert.Equal(3, control.attackCount);
		// The third blow crashes the rider, who plays survive and holds his z.
		Assert.Equal("survive", Engine.PlayingClip(rider.animation));
		float z = Z;
		Frames(10);
		Assert.Equal(z, Z);
		Assert.True(knockoutMovement.rightenter);
		// (985.6, 360) is skip: it ends the crash at once, costs 100 (1500 to 1400), resets
		// attackCount and sets rightskip.
		Touch(985.6f, 360);
		Assert.False(control.crash);
		Assert.Equal(1400, PlayerControl.score);
		Assert.Equal(0, control.attackCount);
		Assert.True(knockoutMovement.rightskip);
		Frames(5);
		Assert.True(Z > z);
	}

	[Fact]
	public void ThreeLandedBlowsKnockTheRivalDownForBonusesAndTheSlotsSwap()
	{
		Race(1);
		SteerRight();
		var hits = Body("opponent3").GetComponent<attackedScript>();
		int blows = 0;
		for (int i = 0; i < 20 && !Body("opponent3").GetComponent<opponentControls>().crashed; i++)
		{
			Kick();
			Frames(49);
			// blows makes this check run once, on the first landed kick, when the score is 1500 +
			// 100 = 1600.
			if (hits.count == 1 && blows == 0) { blows = 1; Assert.Equal(1600, PlayerControl.score); Assert.True(Shows("guitexture healthbar1")); }
		}
		Assert.Equal(3, hits.count);
		Until(() => Popups.Contains("+200"), 60);
		// The score is 1500, plus 100 per "+100" popup, plus 200 for the knockdown.
		Assert.Equal(1500 + 100 * Popups.Count(p => p == "+100") + 200, PlayerControl.score);
		Frames(40);
		Assert.True(rider.GetComponent<knockoutMovement>().playingAnim);
		Frames(100);
		// About 140 frames after the knockdown, opponent3 trails 30 behind and opponent5 holds
		// slot 0, level with the rider.
		Assert.Equal(Z - 30, Find("opponent3").transform.position.z, 1);
		Assert.Equal(Z, Find("opponent5").transform.position.z, 1);
		Assert.Equal("opponent5", rider.GetComponent<knockoutMovement>().rightBike[0].name);
	}

	[Fact]
	public void RankCountsTheRivalsAhead()
	{
		Race(1);
		Frames(60);
		// At the start the rider ranks 4, both in the positionText mesh and in Common.position.
		Assert.Equal("4", rider.transform.FindChild("positionText").GetComponent<TextMesh>().text);
		Assert.Equal(4, rider.GetComponent<Common>().position);
		// Steers to the far left and waits for a crash, after which the rank is past 4.
		Engine.Tilt(-1);
		Until(() => X < 0.6f);
		Engine.Tilt(0);
		Until(() => control.crash);
		Frames(60);
		Assert.True(rider.GetComponent<Common>().position > 4);
	}

	[Fact]
	public void StuntPickupGivesAWheelieAndFiftyAndLifePickupClearsTheHits()
	{
		Race(1);
		Engine.Tilt(1);
		// Riding on the right picks up a stunt: the first popup is +50 and the score at least
		// 1550.
		Until(() => X >= 5.5f);
		Engine.Tilt(0);
		Until(() => Popups.Length > 0);
		Assert.Equal("+50", Popups[0]);
		Assert.True(PlayerControl.score >= 1550);
		// Sets two hits by hand so the test can show that the life pickup on the left clears them.
		control.attackCount = 2;
		Engine.Tilt(-1);
		Until(() => X <= 0.5f);
		Engine.Tilt(0);
		Transform life = Find("life pickup").transform;
		// Waits until the pickup is at most 1 ahead, then two frames for it to act.
		Until(() => life.position.z - Z <= 1);
		Frames(2);
		Assert.Equal(0, control.attackCount);
	}

	[Fact]
	public void TrafficDrivesAndWeavesFromLevelThree()
	{
		Race(3);
		Transform car = Find("Car1").transform;
		Vector3 start = car.position;
		Frames(20);
		// At level 3 Car1 moves 0.6 per frame in z, so 20 frames add 12, and its x changes as it
		// weaves.
		Assert.Equal(start.z + 20 * 0.6f, car.position.z, 1);
		Assert.NotEqual(start.x, car.position.x);
	}

	[Fact]
	public void HittingAHurdleKillsTheRiderInSlowMotionThenTheGameIsOver()
	{
		Race(1);
		Transform car = Find("Car1").transform;
		Engine.Tilt(1);
		// Tilts right until X passes 4.8, then rides straight until the rider dies against Car1's
		// lane hurdle.
		Until(() => { if (X > 4.8f) Engine.Tilt(0); return PlayerControl.isdead; });
		Assert.True(PlayerControl.carCrash);
		Assert.True(Find("ragdoll").activeInHierarchy);
		Assert.Equal(0.4f, Time.timeScale);
		float z = Find("opponent1").transform.position.z;
		Frames(10);
		// In slow motion opponent1 moves 10 * (60 + 50 + 35) * 0.008 = 11.6 in ten frames, to one
		// decimal.
		Assert.Equal(z + 10 * (60 + 50 + 35) * 0.008f, Find("opponent1").transform.position.z, 1);
		Assert.Equal(Find("ragdoll").transform.FindChild("ragdoll_rigid"), Find("Main Camera").GetComponent<MotorCamera>().target);
		// GameOver comes within 260 more frames; (448, 395) then retries, loading sceneNewEnv a
		// second time.
		Until(() => styleGui.gameMode == "GameOver", 260);
		Assert.True(Shows("texture lifeEndtexture 416 158.4 512 82.76"));
		Touch(448, 395);
		Frames(1);
		Assert.Equal("level: sceneNewEnv", output.Last(l => l.StartsWith("level")));
		Assert.Equal(2, output.Count(l => l.StartsWith("level")));
	}

	[Fact]
	public void FinishingAheadCompletesTheLevelAndNextRaisesIt()
	{
		Race(1);
		// Riding straight from the start is expected to finish ahead at level 1 within Until's
		// 6000 frames.
		Until(() => styleGui.gameMode == "LevelComplete");
		// At level complete the rider is scaled to 2 in x, and leftTarget stops moving.
		Assert.Equal(2, rider.transform.localScale.x);
		float target = Find("leftTarget").transform.position.z;
		Frames(20);
		Assert.Equal(target, Find("leftTarget").transform.position.z);
		Assert.True(Shows("texture lapclearDialog 128 134 1024 452"));
		// The dialog reads "4/6"; (934.4, 395) is next, which raises KnockOutLevel to 2 and
		// reloads with the finish at 4310.532.
		Assert.True(Shows("label \"4/6\" 844.8 288"));
		Touch(934.4f, 395);
		Frames(1);
		Assert.Equal(2, PlayerPrefs.GetInt("KnockOutLevel"));
		Assert.Equal("level: sceneNewEnv", output.Last(l => l.StartsWith("level")));
		Assert.Equal(4310.532f, Find("lapComplete").transform.position.z, 2);
	}

	[Fact]
	public void FinishingBehindTheRivalsLosesAndMenuSavesTheCash()
	{
		Race(3);
		SteerRight();
		// After the crash at level 3 the rider steers left to X 2.8 and rides straight; the race
		// ends lost, not in death.
		Until(() => control.crash);
		Engine.Tilt(-1);
		Frames(110);
		Until(() => X <= 2.8f);
		Engine.Tilt(0);
		Until(() => styleGui.gameMode != "Idle");
		Assert.Equal("GameOver", styleGui.gameMode);
		Assert.True(PlayerControl.lost);
		Assert.True(Shows("texture youloseTexture 480 194.4 320 46.2"));
		Assert.True(Shows("label \"4/4\""));
		int score = PlayerControl.score;
		// (832, 395) on the lose dialog is menu: it loads bike select, saves the current score as
		// cash and sets backToMode.
		Touch(832, 395);
		Frames(1);
		Assert.Equal("level: bikeSelectLevel 2", output.Last(l => l.StartsWith("level")));
		Assert.Contains("cash\tint\t" + score, Saved);
		Assert.True(bikeSelection.backToMode);
	}

	[Fact]
	public void PauseStopsTheRaceUntilResumeAndMenuSavesTheCash()
	{
		Race(1);
		Touch(1222.4f, 60.8f);
		Assert.Equal("Pause", styleGui.gameMode);
		float z = Z;
		Frames(20);
		Assert.Equal(z, Z);
		Assert.True(Shows("texture pauseDialogue 128 134 1024 452"));
		// (934.4, 395) is resume on the pause dialog; five frames later the rider has moved on.
		Touch(934.4f, 395);
		Frames(5);
		Assert.True(Z > z);
		// Escape pauses a second time; (640, 395) then leaves for bike select with cash saved at
		// 1500.
		Engine.Key(KeyCode.Escape);
		Frames(1);
		Assert.Equal("Pause", styleGui.gameMode);
		Touch(640, 395);
		Frames(1);
		Assert.Equal("level: bikeSelectLevel 2", output.Last(l => l.StartsWith("level")));
		Assert.Contains("cash\tint\t1500", Saved);
	}

	/// <summary>
	/// Compares the track positions: floats within 0.01 of each other count as equal.
	/// </summary>
	class Near : System.Collections.Generic.IEqualityComparer<float>
	{
		public bool Equals(float a, float b) => System.Math.Abs(a - b) < 0.01f;
		/// <summary>
		/// A constant hash sends every pair to Equals, so the tolerance holds in hash-based
		/// comparisons too.
		/// </summary>
		public int GetHashCode(float f) => 0;
	}
}
