/*
 * Drives the heavy-bike knockout scene as bike 2, with the level, cash and tex2 meshes in the
 * prefs. It checks the countdown, steering and lean, course length per level, stamina, blows,
 * pickups, hurdles, and each way a race ends. Race caches the Player and its tallguyControls.
 * KnockDown kicks until a named rival is down, and RideToTheFinish steers around weaving cars
 * until graphicsStyle.gameMode leaves Idle. Most results come from tallguyControls' and
 * knockoutMovement's statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The knockout race on the heavy bikes ("heavyBikeEnvoirment"), bike 2.</summary>
public class HeavyKnockoutTests : GameTest
{
	tallguyControls control;

	void Race(int level, int cash = 1500, int frames = 200)
	{
		// Set before Start so the shop's bike count is 2.
		Bike = 2;
		Start("heavyBikeEnvoirment", ("show", 1), ("KnockOutLevel", level), ("bikerMesh", "bikerTex2"), ("bikeMesh", "bikeTex2"), ("cash", cash));
		rider = Find("Player");
		control = rider.GetComponent<tallguyControls>();
		Frames(frames);
	}

	/// <summary>The rival's rider: GameObject.Find gives it before its root of the same name.</summary>
	static GameObject Rival(string name) => GameObject.Find(name);

	/// <summary>
	/// Stops at 5.3, further right than the 4.6 used in the fat-guy scene, so the rider is beside
	/// the right-hand rivals.
	/// </summary>
	void SteerRight()
	{
		Engine.Tilt(1);
		Until(() => X >= 5.3f);
		Engine.Tilt(0);
	}

	/// <summary>Rides on to the finish, passing each weaving car on the side it will not be on.</summary>
	void RideToTheFinish()
	{
		// Each car's x from the last frame, so its step per frame can be measured from one call to
		// the next.
		var last = new System.Collections.Generic.Dictionary<Transform, float>();
		Until(() =>
		{
			// With no car in range, the rider heads for the middle at x 2.7.
			float goal = 2.7f;
			foreach (Transform car in new[] { "Car1", "Car2" }.Select(n => GameObject.Find(n)?.transform).Where(c => c != null))
			{
				float x = car.position.x, step = last.TryGetValue(car, out float was) ? x - was : 0;
				last[car] = x;
				// Only cars from 4 behind to 40 ahead are steered around.
				if (car.position.z - Z < -4 || car.position.z - Z > 40) continue;
				// Projects the car's x one step per frame until the rider reaches it at 0.6 in z
				// per frame, flipping the step at 0.758 and 5.022; a car 12 ahead is stepped 20
				// times.
				for (float t = (car.position.z - Z) / 0.6f; t > 0; t--) { x += step; if (x <= 0.758f || x >= 5.022f) step = -step; }
				// Aims for the side the car will not be on: 0.4 if its projected x is past 2.9,
				// else 5.4; the last car in range decides.
				goal = x > 2.9f ? 0.4f : 5.4f;
			}
			// Within 0.3 of the goal the tilt is zero; otherwise full tilt toward it.
			Engine.Tilt(System.Math.Abs(goal - X) < 0.3f ? 0 : goal > X ? 1 : -1);
			return graphicsStyle.gameMode != "Idle";
		}, 12000);
	}

	/// <summary>Kicks once a second until the rival is down.</summary>
	void KnockDown(string rival)
	{
		// Kicks every 50 frames, up to 20 times, then fails the test if the rival is still up.
		for (int i = 0; i < 20 && !Rival(rival).GetComponent<opponentControl>().crashed; i++) { Kick(); Frames(50); }
		Assert.True(Rival(rival).GetComponent<opponentControl>().crashed);
	}

	[Fact]
	public void CountdownStartsTheRaceAndTheCameraFollows()
	{
		Race(1, frames: 190);
		Assert.True(Shows("texture goTextures3"));
		Assert.False(tallguyControls.startGame);
		Frames(10);
		Assert.True(tallguyControls.startGame && MotorCamera.followPlayer);
		// After the start the pause button is drawn.
		Assert.True(Shows("button pauseStyle 1190.4 28.8 64 64"));
	}

	[Fact]
	public void RiderRidesSteersWithinTheLanesAndLeansIntoTheTurn()
	{
		Race(1);
		float z = Z;
		Frames(10);
		Assert.Equal(z + 12, Z, 2);
		Engine.Tilt(1);
		Frames(5);
		// Five frames of full tilt move the rider one unit right of 2.7.
		Assert.Equal(2.7f + 1, X, 1);
		Assert.InRange(rider.transform.localEulerAngles.x, 0.1f, 10);
		Frames(30);
		Assert.InRange(X, 5.5f, 5.71f);
		Engine.Tilt(0);
		Engine.IsEditor = true;
		Engine.SetAxis("Horizontal", -1);
		Frames(5);
		// Switching to editor mode mid-race, axis -1 brings X back to 4.4 to 4.71 in five frames;
		// the left lean reads above 300 because Unity gives euler angles as 0 to 360.
		Assert.InRange(X, 4.4f, 4.71f);
		Frames(30);
		Assert.True(rider.transform.localEulerAngles.x > 300);
	}

	[Fact]
	public void EachLevelLaysALongerCourseAndMovesTheFinish()
	{
		Race(1, frames: 1);
		// Level 1 lays 6 cloned tracks with the finish at 4452.92; level 2 lays 9 with the finish
		// at 6385.473.
		Assert.Equal(6, Engine.Objects.Count(o => o.name.StartsWith("Track") && o.name.EndsWith("(Clone)")));
		Assert.Equal(4452.92f, Find("lapComplete").transform.position.z, 2);
		Race(2, frames: 1);
		Assert.Equal(9, Engine.Objects.Count(o => o.name.StartsWith("Track") && o.name.EndsWith("(Clone)")));
		Assert.Equal(6385.473f, Find("lapComplete").transform.position.z, 2);
	}

	[Fact]
	public void KicksCostStaminaAndEmptyStaminaIsRefilledForAThousand()
	{
		Race(1);
		Kick();
		Frames(1);
		Assert.Equal(17, tallguyControls.staminaBarCounter);
		Assert.Equal("kick", Engine.PlayingClip(rider.animation));
		// Eighteen more kicks 50 frames apart take the counter from 17 to 0 and show both the
		// purchase and buy textures.
		for (int i = 0; i < 18; i++) { Frames(50); Kick(); }
		Frames(1);
		Assert.Equal(0, tallguyControls.staminaBarCounter);
		Assert.True(Shows("texture purchase 448 180 384 70.5"));
		Assert.True(Shows("texture buyIt 102.4 180 128 44.96"));
		int cash = tallguyControls.score;
		Touch(50, 324);
		Frames(1);
		Assert.Equal(18, tallguyControls.staminaBarCounter);
		Assert.Equal(cash - 1000, tallguyControls.score);
		Assert.True(Shows("texture staminabr-Green_BG"));
	}

	[Fact]
	public void WithoutAThousandTheRefillOnlyShowsNotEnoughCash()
	{
		// 500 cash is too little for the 1000 refill.
		Race(1, cash: 500);
		for (int i = 0; i < 18; i++) { Kick(); Frames(50); }
		Touch(50, 324);
		Frames(1);
		Assert.True(Shows("texture notEnoughCash 102.4 180 128 52.31"));
		Assert.Equal(0, tallguyControls.staminaBarCounter);
	}

	[Fact]
	public void RivalBlowsKnockTheRiderDownAfterThreeAndSkipGetsHimUp()
	{
		Race(1);
		SteerRight();
		Until(() => tallguyControls.attackCount == 1, 200);
		Assert.True(Shows("guitexture healthbar1 0.5 0.92"));
		Frames(60);
		Assert.Equal(1, tallguyControls.attackCount);
		bool punched = false;
		// punched stays true once opponent3 has played its punch clip, so the crash must come
		// after a seen punch.
		Until(() => (punched |= Engine.PlayingClip(Rival("opponent3").animation) == "punch") && control.crash, 1000);
		Assert.Equal(3, tallguyControls.attackCount);
		Assert.Equal("survive", Engine.PlayingClip(rider.animation));
		Assert.True(knockoutMovement.rightplayerCrashed);
		float z = Z;
		Frames(10);
		Assert.Equal(z, Z);
		Touch(985.6f, 360);
		Assert.False(control.crash);
		Assert.Equal(1400, tallguyControls.score);
		// Skip costs 100, sets rightskip, and lets the rider move on.
		Assert.True(knockoutMovement.rightskip);
		Frames(5);
		Assert.True(Z > z);
	}

	[Fact]
	public void KnockingRivalsDownPaysTwoHundredEachTimeAndTheSlotsSwap()
	{
		Race(1);
		SteerRight();
		KnockDown("opponent3");
		Until(() => Popups.Contains("+200"), 60);
		Until(() => rider.GetComponent<knockoutMovement>().playingAnim, 100);
		// After the knockdown, opponent5 takes slot 0 at the rider's z and opponent3 drops 30
		// behind.
		Until(() => rider.GetComponent<knockoutMovement>().rightBike[0].name == "opponent5", 300);
		Assert.Equal(Z, Rival("opponent5").transform.position.z, 0);
		Assert.Equal(Z - 30, Rival("opponent3").transform.position.z, 0);
		KnockDown("opponent5");
		Until(() => Popups.Count(p => p == "+200") == 2, 60);
		Assert.Equal(1500 + 100 * Popups.Count(p => p == "+100") + 50 * Popups.Count(p => p == "+50") + 400, tallguyControls.score);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void RankAndBarsShowThePlaceAndTheHits()
	{
		Race(1);
		Frames(60);
		Assert.Equal("4", rider.transform.FindChild("positionNo").GetComponent<TextMesh>().text);
		SteerRight();
		KnockDown("opponent3");
		Frames(2);
		// A downed rival's health bar line no longer ends in 0.92.
		Assert.Contains(Screen, s => s.StartsWith("guitexture healthbar3") && !s.EndsWith("0.92"));
	}

	[Fact]
	public void PickupsGiveAStuntAndClearTheHits()
	{
		Race(1);
		// Riding on from the start, the first +50 stunt brings the score to exactly 1550.
		Until(() => Popups.Contains("+50"), 400);
		Assert.Equal(1550, tallguyControls.score);
		tallguyControls.attackCount = 2;
		Engine.Tilt(-1);
		Until(() => X <= 0.5f);
		Engine.Tilt(0);
		Transform life = Find("life pickup").transform;
		Until(() => life.position.z < Z);
		// The two hits set by hand are cleared once the life pickup is behind the rider.
		Assert.Equal(0, tallguyControls.attackCount);
	}

	[Fact]
	public void AHurdleKillsTheRiderAndTheGameIsOverFourSecondsLater()
	{
		Race(2);
		Transform car = Find("Car1").transform;
		float z = car.position.z;
		Frames(20);
		// At level 2 Car1 already moves 0.6 per frame in z.
		Assert.Equal(z + 20 * 0.6f, car.position.z, 1);
		SteerRight();
		Until(() => tallguyControls.isdead, 3000);
		Assert.True(Find("ragdoll").activeInHierarchy);
		Assert.False(rider.transform.FindChild("biker-v3").gameObject.activeInHierarchy);
		Assert.Equal(0.5f, Time.timeScale);
		float rivalZ = Rival("opponent2").transform.position.z;
		Frames(10);
		// At timescale 0.5, opponent2 moves 10 * (60 + 35) * 0.01 = 9.5 in ten frames.
		Assert.Equal(rivalZ + 10 * (60 + 35) * 0.01f, Rival("opponent2").transform.position.z, 1);
		Until(() => graphicsStyle.gameMode == "GameOver", 220);
		Assert.True(Shows("texture lifeEndtexture 416 180 448 72.42"));
		Touch(448, 395);
		Frames(1);
		// Retry reloads the scene but leaves KnockOutLevel at 1.
		Assert.Equal(2, output.Count(l => l == "level: heavyBikeEnvoirment"));
		Assert.Equal(1, PlayerPrefs.GetInt("KnockOutLevel"));
	}

	[Fact]
	public void FinishingAheadCompletesTheLevelAndNextRaisesIt()
	{
		Race(1);
		Until(() => graphicsStyle.gameMode == "LevelComplete");
		// The score is in the saved prefs as soon as the level completes, before any button is
		// touched.
		Assert.Contains("score\tint\t" + tallguyControls.score, Saved);
		Assert.True(Shows("texture lapclearDialog 128 134 1024 452"));
		Assert.True(Shows("label \"4/6\" 844.8 288"));
		Touch(934.4f, 395);
		Frames(1);
		Assert.Equal(2, PlayerPrefs.GetInt("KnockOutLevel"));
		Assert.Equal(2, output.Count(l => l == "level: heavyBikeEnvoirment"));
		Assert.Equal(6385.473f, Find("lapComplete").transform.position.z, 2);
	}

	[Fact]
	public void FinishingBehindLosesAndMenuSavesTheCash()
	{
		Race(3);
		SteerRight();
		Until(() => control.crash, 1000);
		// After the crash the rider rides to the end alive; the race ends lost, ranked "4/4".
		RideToTheFinish();
		// On failure the message gives the rider's position and each hurdle's name and position.
		Assert.False(tallguyControls.isdead, "dead at " + X + " " + Z + string.Join(",", Engine.Objects.Where(o => o.tag == "hurdle").Select(o => o.name + o.transform.position)));
		Assert.True(tallguyControls.lost);
		Assert.True(Shows("texture youloseTexture 480 180 320 46.2"));
		Assert.True(Shows("label \"4/4\""));
		int cash = tallguyControls.score;
		Touch(832, 395);
		Frames(1);
		Assert.Equal("level: bikeSelectLevel 2", output.Last(l => l.StartsWith("level")));
		Assert.Contains("cash\tint\t" + cash, Saved);
	}

	[Fact]
	public void TheLastLevelKeepsTheCameraBehindTheRiderAndEndsInTheFinalDialog()
	{
		Race(5, frames: 300);
		// At level 5, 300 frames in, the camera sits 12 behind the rider.
		Assert.Equal(Z - 12, Find("Main Camera").transform.position.z, 1);
		RideToTheFinish();
		Assert.Equal("LevelComplete", graphicsStyle.gameMode);
		Assert.True(Shows("texture levelclearDialog"));
		// The final dialog is levelclearDialog with "1/2".
		Assert.True(Shows("label \"1/2\""));
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void PauseFreezesTheRaceAndResumeGoesOn()
	{
		Race(1);
		PauseResumeAndMenu(() => graphicsStyle.gameMode);
		// Leaving through menu also sets backToMode.
		Assert.True(bikeSelection.backToMode);
	}
}
