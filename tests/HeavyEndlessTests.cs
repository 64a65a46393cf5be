/*
 * Covers the heavy-bike endless and time-trial scene as bike 2. Run sets Bike before Start so the
 * shop choice matches the tex2 meshes in the prefs, then caches the Player object, its
 * endlessTallguyControl and the endlessmodeGraphics. Tests drive the rider with tilt, kicks,
 * clicks and touches, and read endlessTallguyControl's statics, opponentMovement's rival slots and
 * trackEndless's checkpoints. Alongside and Fight both need rider, which Run sets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The endless run and the time trial on the heavy bikes ("heavybikeGame"), bike 2,
/// after the tutorial (show 1).</summary>
public class HeavyEndlessTests : GameTest
{
	endlessTallguyControl control;
	endlessmodeGraphics graphics;

	void Run(int levels, int cash = 1500, int frames = 200)
	{
		// Must come before Start, which copies it into bikeSelection.bikeCount.
		Bike = 2;
		Start("heavybikeGame", ("show", 1), ("levels", levels), ("bikerMesh", "bikerTex2"), ("bikeMesh", "bikeTex2"), ("cash", cash));
		rider = Find("Player");
		control = rider.GetComponent<endlessTallguyControl>();
		graphics = Find("graphics").GetComponent<endlessmodeGraphics>();
		Frames(frames);
	}


	/// <summary>Waits until the rivals beside the rider have come level.</summary>
	opponentMovement Alongside()
	{
		var movement = rider.GetComponent<opponentMovement>();
		// Capped at 600 frames rather than Until's default of 6000.
		Until(() => !movement.startToMove, 600);
		return movement;
	}

	[Fact]
	public void RiderStartsRidesSteersLeansAndTheDistanceGrows()
	{
		Run(0, frames: 190);
		Assert.False(endlessTallguyControl.startGame);
		Frames(10);
		Assert.True(endlessTallguyControl.startGame && MotorCamera.followPlayer);
		Frames(50);
		// Here the distance tracks 1016 plus z, at most 1.3 below it.
		Assert.InRange(endlessTallguyControl.distance, 1016 + Z - 1.3f, 1016 + Z);
		Engine.Tilt(1);
		Frames(5);
		Assert.Equal(2.718f + 1, X, 1);
		// Turning right leans the rider between 0.1 and 10 degrees about x.
		Assert.InRange(rider.transform.localEulerAngles.x, 0.1f, 10);
		Frames(40);
		Assert.InRange(X, 5.5f, 5.71f);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void KicksSpendStaminaAndATouchOnTheEmptyBarRefillsItForAThousand()
	{
		Run(0);
		Kick();
		Frames(1);
		// This bar runs higher than the fat-guy one: a kick leaves 17, and a refill restores 18.
		Assert.Equal(17, endlessTallguyControl.staminaBarCounter);
		Assert.Equal("kick", Engine.PlayingClip(rider.animation));
		Until(() => { if (!control.isAttacking) Kick(); return endlessTallguyControl.staminaBarCounter == 0; }, 3000);
		Frames(50);
		Kick();
		Frames(1);
		Assert.True(Shows("texture purchase 448 180 384 70.5"));
		int score = endlessTallguyControl.score;
		// The refill touch is at y 324 in this scene, not at 338.
		Touch(50, 324);
		Frames(1);
		Assert.Equal(18, endlessTallguyControl.staminaBarCounter);
		Assert.Equal(score - 1000, endlessTallguyControl.score);
		Assert.True(Shows("texture staminabr-Green_BG"));
	}

	[Fact]
	public void EditorKickWithNoStaminaLeftShowsThePurchaseAndTheRunGoesOn()
	{
		Engine.IsEditor = true;
		Run(0);
		Until(() => { if (!control.isAttacking) Click(1190.4f, 630.4f); return endlessTallguyControl.staminaBarCounter == 0; }, 3000);
		Frames(50);
		Click(1190.4f, 630.4f);
		Frames(1);
		Assert.True(Shows("texture purchase 448 180 384 70.5"));
		Assert.False(control.isAttacking);
		// With no stamina the kick does not attack, and the race clip is back within 150 frames.
		Until(() => Engine.PlayingClip(rider.animation) == "race", 150);
	}

	[Fact]
	public void RivalBlowsCrashTheRiderEveryThirdHitTakingAChanceAndSkipGetsHimUp()
	{
		Run(0);
		Alongside();
		SteerTo(4.5f);
		Until(() => control.counter == 1, 300);
		Assert.True(Shows("guitexture healthbar1 0.5 0.92"));
		Until(() => control.crash, 600);
		Assert.Equal(2, graphics.chances);
		Assert.Equal("survive", Engine.PlayingClip(rider.animation));
		Touch(985.6f, 360);
		Assert.False(control.crash);
		// Skip costs 100, taking the score from 1500 to 1400.
		Assert.Equal(1400, endlessTallguyControl.score);
		Assert.True(opponentMovement.rightskip);
	}

	[Fact]
	public void KnockingRivalsDownPaysTwoHundredEachTimeAndBringsTheNext()
	{
		Run(0);
		var movement = Alongside();
		// rightBike[1] is the rival level with the rider; once it is down, a new rival takes that
		// slot at the rider's z.
		Transform first = movement.rightBike[1];
		Fight(() => first.GetComponent<Opponentendless>().crashed);
		Until(() => Popups.Contains("+200"), 200);
		Until(() => movement.playingAnim, 100);
		Until(() => movement.rightBike[1] != first, 200);
		Transform next = movement.rightBike[1];
		Assert.Equal(Z, next.position.z, 0);
		Fight(() => next.GetComponent<Opponentendless>().crashed);
		Until(() => Popups.Count(p => p == "+200") == 2, 200);
		// Two knockdowns add 400 on top of 1500 and the +100 and +50 popups.
		Assert.Equal(1500 + 100 * Popups.Count(p => p == "+100") + 50 * Popups.Count(p => p == "+50") + 400, endlessTallguyControl.score);
	}

	/// <summary>Rides beside the right-hand rivals, kicking whenever the last kick is over.</summary>
	void Fight(System.Func<bool> until)
	{
		Until(() =>
		{
			// Tilts right until X reaches 4.5 and holds there, kicking whenever no attack is
			// running.
			Engine.Tilt(X < 4.5f ? 1 : 0);
			if (!control.isAttacking) Kick();
			return until();
		}, 2000);
		Engine.Tilt(0);
	}

	[Fact]
	public void BoostRunsUntilThePaceTargetThenTheRivalsAreRelaid()
	{
		Run(0);
		Until(() => control.boostbool, 800);
		float z = Z;
		Frames(10);
		// The boost moves the rider 20 in z over 10 frames.
		Assert.Equal(z + 20, Z, 1);
		var movement = rider.GetComponent<opponentMovement>();
		Transform ahead = movement.rightBike[2];
		Until(() => !control.boostbool, 400);
		Frames(1);
		// When the boost ends, the rival in slot 2 is relaid 160 ahead, in slot 0.
		Assert.Equal(Z + 160, ahead.position.z, 0);
		Assert.Same(ahead, movement.rightBike[0]);
	}

	[Fact]
	public void TimeTrialCheckpointsAddTimeAndTheTimerStopsWhenTheRiderDies()
	{
		Run(1);
		var track = rider.GetComponent<trackEndless>();
		Until(() => trackEndless.checkPoints == 1, 1200);
		Frames(1);
		Assert.InRange(track.timer, 60, 70);
		Assert.Contains("CheckPoint 1 Cleared!", Popups);
		// Past z 970, a full left tilt kills the rider, and the timer then holds for 100 frames.
		Until(() => Z > 970, 1500);
		Engine.Tilt(-1);
		Until(() => endlessTallguyControl.isdead, 300);
		float timer = track.timer;
		Frames(100);
		Assert.Equal(timer, track.timer);
		Until(() => endlessmodeGraphics.gameMode == "GameOver", 300);
		Assert.True(Shows("texture gameovertexture 416 158.4 512 82.76"));
	}

	[Fact]
	public void PauseResumesAndMenuSavesTheCashAndGameOverOffersRetry()
	{
		Run(0);
		// Escape, hold, resume, then pause and menu, with cash saved at 1500.
		PauseResumeAndMenu(() => endlessmodeGraphics.gameMode);
		Assert.Contains("cash\tint\t1500", Saved);
	}

	[Fact]
	public void RunningOverTheWalkerScoresAndTrafficDrivesFromTheSecondCheckpoint()
	{
		Run(0);
		Until(() => Engine.Objects.Any(o => o.name == "thugRagdoll(Clone)"), 2400);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "walkingStraight1");
		Assert.Contains("+50", Popups);
		Transform car = Find("car1").transform;
		float z = car.position.z;
		Frames(10);
		// Before the second checkpoint car1 holds still; after it, car1 moves 0.6 per frame, 6
		// over 10 frames.
		Assert.Equal(z, car.position.z);
		Until(() => trackEndless.checkPoints == 2, 2000);
		z = car.position.z;
		Frames(10);
		Assert.Equal(z + 10 * 0.6f, car.position.z, 1);
	}
}
