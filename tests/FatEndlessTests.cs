/*
 * Plays the fat-guy endless scene as a player would. Run writes the prefs, starts the scene,
 * caches the rider, its endlessmodeControl and the graphics, then plays frames past the countdown.
 * Tests steer with tilt or the editor axis, kick and touch on-screen buttons, and read
 * endlessmodeControl's statics, endlessmodeGraphics.gameMode, the rider's position and the drawn
 * screen lines. RightRival and Fight act on opponentMovement's rival slots, and both need Run
 * first because they read rider and control.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The endless run and the time trial on the fat-guy bikes ("endlessMode"), bike 1.</summary>
public class FatEndlessTests : GameTest
{
	endlessmodeControl control;
	endlessmodeGraphics graphics;

	/// <summary>
	/// levels goes into the prefs unchanged; the tests use 0 for the endless run and 1 for the time
	/// trial. The 200-frame default passes the start: the first test sees startGame false at 190
	/// frames and true at 200.
	/// </summary>
	void Run(int levels, int cash = 1500, int frames = 200)
	{
		Start("endlessMode", ("show", 1), ("levels", levels), ("bikerMesh", "bikerTex1"), ("bikeMesh", "bikeTex1"), ("cash", cash));
		rider = Find("Fatguy-on-harley_animated-FBX 1");
		control = rider.GetComponent<endlessmodeControl>();
		graphics = Find("graphics").GetComponent<endlessmodeGraphics>();
		Frames(frames);
	}


	/// <summary>Waits until the rivals beside the rider have come level; gives the right-hand one.</summary>
	Transform RightRival()
	{
		var movement = rider.GetComponent<opponentMovement>();
		// Uses Until's default cap of 6000 frames, so a rival that never comes level fails the
		// test only after that many.
		Until(() => !movement.startToMove);
		return movement.rightBike[1];
	}

	/// <summary>Rides beside the left-hand rival, punching whenever the last blow is over.</summary>
	void Fight(System.Func<bool> until)
	{
		Until(() =>
		{
			// Each frame steers back left while X is above 1.2, touches the punch point only when
			// no attack is running, then checks the stop condition; past 2000 frames Until fails
			// the test.
			Engine.Tilt(X > 1.2f ? -1 : 0);
			if (!control.isAttacking) Touch(89.6f, 630.4f);
			return until();
		}, 2000);
		// Leaves the tilt at zero so later steps start with the rider going straight.
		Engine.Tilt(0);
	}

	[Fact]
	public void RiderStartsRidesAndSteersAndTheDistanceGrows()
	{
		// Stops at 190 frames so the next assert sees the run before startGame turns on; ten
		// frames later it is on and the camera follows.
		Run(0, frames: 190);
		Assert.False(endlessmodeControl.startGame);
		Frames(10);
		Assert.True(endlessmodeControl.startGame && MotorCamera.followPlayer);
		Frames(50);
		// The distance is expected to track 1018 plus the rider's z, at most 1.3 below it.
		Assert.InRange(endlessmodeControl.distance, 1018 + Z - 1.3f, 1018 + Z);
		// The HUD label shows the distance cast to int, so 1034.7 appears as "1034".
		Assert.Contains("label \"" + (int)endlessmodeControl.distance + "\" 25.6 90 64 64", Screen);
		Assert.Contains("texture filledCircle1 1203.2 108 38.17 51.2", Screen);
		Engine.Tilt(1);
		Frames(40);
		// After 40 frames of full right tilt, X is held between 5.5 and 5.71.
		Assert.InRange(X, 5.5f, 5.71f);
		}

	[Fact]
	public void EditorAxisSteersAndClicksAttack()
	{
		// Set before Run so the scene starts in editor mode, where the test drives the rider with
		// the horizontal axis and clicks.
		Engine.IsEditor = true;
		Run(0);
		Engine.SetAxis("Horizontal", -1);
		Frames(5);
		// Five frames of axis -1 move X one unit left of 2.718, to one decimal place.
		Assert.Equal(2.718f - 1, X, 1);
		Click(89.6f, 630.4f);
		Frames(1);
		Assert.Equal("punch", Engine.PlayingClip(rider.animation));
		// One punch takes the counter to 14, one below the 15 a refill restores.
		Assert.Equal(14, endlessmodeControl.staminaBarCounter);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void KicksSpendStaminaAndATouchOnTheEmptyBarRefillsItForAThousand()
	{
		Run(0);
		Kick();
		Frames(1);
		Assert.Equal(14, endlessmodeControl.staminaBarCounter);
		// Kicks only while some GUI is drawn and no attack is running, so each kick starts a new
		// attack; stops once the counter reaches 0.
		Until(() => { if (Engine.Gui.Count > 0 && !control.isAttacking) Kick(); return endlessmodeControl.staminaBarCounter == 0; }, 3000);
		// Lets the last attack end so the next kick lands on the empty bar and shows the purchase
		// prompt.
		Frames(49);
		Kick();
		Frames(1);
		Assert.True(Shows("texture purchase 448 180 384 70.5"));
		Assert.True(Shows("texture buyIt 102.4 201.6 128 44.96"));
		int score = endlessmodeControl.score;
		// Touching the empty bar at (50, 338) buys a refill: the counter returns to 15 and the
		// score drops by exactly 1000.
		Touch(50, 338);
		Frames(1);
		Assert.Equal(15, endlessmodeControl.staminaBarCounter);
		Assert.Equal(score - 1000, endlessmodeControl.score);
	}

	[Fact]
	public void RivalBlowsCrashTheRiderEveryThirdHitTakingAChanceUntilTheLastKills()
	{
		// With 5000 cash the first skip leaves the score at 4900.
		Run(0, cash: 5000);
		RightRival();
		SteerTo(4.5f);
		Until(() => control.counter == 1, 300);
		Assert.True(Shows("guitexture healthbar1 0.5 0.92"));
		// Hits build up in counter until the rider crashes, after which chances reads 2 and the
		// right-hand rival is marked crashed.
		Until(() => control.crash, 600);
		Assert.Equal(2, graphics.chances);
		Assert.True(opponentMovement.rightplayerCrashed);
		float z = Z;
		Frames(20);
		// While crashed, the rider's z holds for 20 frames.
		Assert.Equal(z, Z);
		Touch(985.6f, 360);
		Assert.False(control.crash);
		Assert.Equal(4900, endlessmodeControl.score);
		// Touches skip after every further crash until isdead; chances is then 0 and the death
		// clip plays.
		Until(() => { if (control.crash) Touch(985.6f, 360); return endlessmodeControl.isdead; }, 3000);
		Assert.Equal(0, graphics.chances);
		Assert.Equal("death", Engine.PlayingClip(rider.animation));
		Until(() => endlessmodeGraphics.gameMode == "GameOver", 200);
		Assert.True(Shows("texture gameovertexture 416 158.4 448 72.42"));
	}

	[Fact]
	public void KnockingALeftRivalDownPaysBonusesParksItBehindAndBringsTheNext()
	{
		Run(0);
		RightRival();
		Transform rival = rider.GetComponent<opponentMovement>().leftBike[1];
		var opp = rival.GetComponent<Opponentendless>();
		Fight(() => opp.crashed);
		Until(() => Popups.Contains("+200"), 200);
		// The score is rebuilt from the popups: 1500, plus 100 per "+100", 50 per "+50", plus 200
		// for the knockdown; two +100 and one +50 give 1500 + 200 + 50 + 200 = 1950.
		Assert.Equal(1500 + 100 * Popups.Count(p => p == "+100") + 50 * Popups.Count(p => p == "+50") + 200, endlessmodeControl.score);
		Until(() => rider.GetComponent<opponentMovement>().playingAnim, 100);
		Assert.Equal("waveHand", Engine.PlayingClip(rider.animation));
		var movement = rider.GetComponent<opponentMovement>();
		Until(() => movement.leftBike[1] != rival, 200);
		Assert.Equal(Z, movement.leftBike[1].position.z, 0);
		// The downed rival is parked 160 behind the rider while a new one holds slot 1 level with
		// him.
		Assert.Equal(Z - 160, rival.position.z, 0);
	}

	[Fact]
	public void ThugsSlowTimeTheWalkerCanBeRunOverAndAStandingOneKills()
	{
		Run(0);
		// The slow motion is expected at a timescale of 0.3; the test then waits for both the
		// timescale and the fixed step to be restored.
		Until(() => Time.timeScale < 1, 800);
		Assert.Equal(0.3f, Time.timeScale);
		Until(() => Time.timeScale == 1 && Time.fixedDeltaTime == 0.02f, 400);
		// The walker counts as run over once a +50 popup and a thug ragdoll exist together; its
		// walking object is then gone.
		Until(() => Popups.Contains("+50") && Engine.Objects.Any(o => o.name == "thugRagdoll(Clone)"), 1200);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "walkingStraight1");
		Until(() => Z > -45);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "gangster L");
		// Full right tilt then leads to death, with timescale 0.5 and the camera's target rooted
		// in the rider ragdoll.
		Engine.Tilt(1);
		Until(() => endlessmodeControl.isdead, 200);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal("riderRagdoll(Clone)", Find("Main Camera").GetComponent<MotorCamera>().target.root.name);
	}

	[Fact]
	public void PickupsGiveAStuntABoostUntilThePaceTargetAndClearTheHits()
	{
		Run(0);
		SteerTo(0.3f);
		Until(() => control.boostbool, 200);
		// Setting counter to 2 during the boost lets the test show that the life pickup clears it
		// to 0.
		control.counter = 2;
		float z = Z;
		Frames(10);
		// During the boost the rider gains 20 in z over 10 frames, 2 per frame.
		Assert.Equal(z + 20, Z, 1);
		Assert.True(rider.transform.FindChild("leftNitroParticle").gameObject.activeInHierarchy);
		Until(() => Find("life pickup").transform.position.z > -400, 300);
		Assert.Equal(0, control.counter);
		var movement = rider.GetComponent<opponentMovement>();
		Transform ahead = movement.leftBike[2];
		Until(() => !control.boostbool, 400);
		Frames(1);
		// One frame after the boost ends, the rival that was in slot 2 sits 160 ahead and has
		// moved to slot 0.
		Assert.Equal(Z + 160, ahead.position.z, 0);
		Assert.Same(ahead, movement.leftBike[0]);
		Assert.False(rider.transform.FindChild("leftNitroParticle").gameObject.activeInHierarchy);
	}

	[Fact]
	public void EachFinishMarkerPassedMovesTheTrackOnAndCountsACheckpoint()
	{
		Run(0);
		Transform marker = Find("TimeFinishLine(Clone)").transform;
		// The marker starts at 1191.052; at the first checkpoint FirstTrack is at 2156.849, and
		// five frames later the marker is 100 beyond that, at 2256.849.
		Assert.Equal(1191.052f, marker.position.z, 1);
		Until(() => trackEndless.checkPoints == 1, 2000);
		Assert.Equal(2156.849f, Find("FirstTrack").transform.position.z, 1);
		Frames(5);
		Assert.Equal(2256.849f, marker.position.z, 1);
		Transform car = Find("car1").transform;
		float carZ = car.position.z;
		Frames(10);
		// With one checkpoint counted, car1 still holds its z.
		Assert.Equal(carZ, car.position.z);
	}

	[Fact]
	public void TimeTrialCheckpointAddsTimeAndRefillsStamina()
	{
		Run(1);
		var track = rider.GetComponent<trackEndless>();
		// The time trial opens with the timer drawn as "00 : 49".
		Assert.True(Shows("label \"00 : 49\" 25.6 147.6"));
		Kick();
		Until(() => trackEndless.checkPoints == 1, 1200);
		Frames(1);
		// Crossing the checkpoint adds time, leaving the timer between 60 and 70, and refills
		// stamina to 15.
		Assert.InRange(track.timer, 60, 70);
		Assert.Equal(15, endlessmodeControl.staminaBarCounter);
		Assert.Contains("CheckPoint 1 Cleared!", Popups);
	}

	[Fact]
	public void TimeRunningOutBrakesTheBikeAndEndsTheRun()
	{
		Run(1);
		var track = rider.GetComponent<trackEndless>();
		RightRival();
		Engine.Tilt(1);
		// Holds full right tilt until timeover, with a cap of 6000 frames.
		Until(() => endlessmodeControl.timeover, 6000);
		Assert.True(track.timer <= 0);
		Assert.Equal("brake", Engine.PlayingClip(rider.animation));
		float z = Z;
		Until(() => endlessmodeGraphics.gameMode == "GameOver", 200);
		// After time runs out, the rider's z stays frozen until GameOver.
		Assert.Equal(z, Z);
		Assert.True(Shows("texture timeovertexture 480 194.4 320 46.2"));
		Assert.True(Shows("texture checkPointDisplay 716.8 266.4"));
	}

	[Fact]
	public void PauseStopsTheRunNewGameReloadsAndMenuSavesTheCash()
	{
		Run(0);
		// (1222.4, 60.8) is the pause button; Touch plays one frame, after which gameMode already
		// reads Pause.
		Touch(1222.4f, 60.8f);
		Assert.Equal("Pause", endlessmodeGraphics.gameMode);
		HeldUntilResume();
		// Escape pauses again, and (345.6, 395) then restarts, so the scene load appears twice in
		// output.
		Engine.Key(KeyCode.Escape);
		Frames(1);
		Touch(345.6f, 395);
		Frames(1);
		Assert.Equal(2, output.Count(l => l == "level: endlessMode"));
		Frames(200);
		Touch(1222.4f, 60.8f);
		// Pause then (640, 395) goes to bike select, with cash saved at 1500.
		Touch(640, 395);
		Frames(1);
		Assert.Equal("level: bikeSelectLevel 2", output.Last(l => l.StartsWith("level")));
		Assert.Contains("cash\tint\t1500", Saved);
	}

	[Fact]
	public void GameOverShowsScoreAndDistanceAndRetryStartsAgain()
	{
		Run(0);
		SteerTo(0.3f);
		// These two moves are the path the test relies on to reach isdead within 3000 frames.
		SteerTo(2.2f);
		Until(() => endlessmodeControl.isdead, 3000);
		Until(() => endlessmodeGraphics.gameMode == "GameOver", 400);
		Assert.True(Shows("texture positionDisplay 716.8 266.4"));
		Assert.True(Shows("label \"" + endlessmodeControl.score + "\" 460.8 288"));
		// (448, 395) is retry, which loads endlessMode a second time.
		Touch(448, 395);
		Frames(1);
		Assert.Equal(2, output.Count(l => l == "level: endlessMode"));
	}
}
