// The knockout races: "sceneNewEnv" (fat-guy bikes) and "heavyBikeEnvoirment" (heavy bikes).
// Level L (KnockOutLevel) races opponent1 to opponent(6-L); the others are parked out of the race.
// Rivals set off late (0.7 s and 1 s after the start) and then ride at the rider's speed, so the
// rider starts that much travel further back and rides level with the rivals who start beside it.
using UnityEngine;
using static Build;

public static partial class Scenes
{
	/// <summary>Forward speed of the chosen bike, as the scripts set it.</summary>
	static float Speed(int bike) => bike <= 2 ? 60 : bike == 3 || bike == 4 || bike == 7 ? 70 : bike == 9 ? 90 : bike == 10 ? 100 : 80;

	/// <summary>
	/// Builds an on-screen bar object with a GUITexture at viewport coordinates; each caller adds
	/// the script that fills it.
	/// </summary>
	static GameObject Bar(string name, Vector3 at)
	{
		GameObject bar = O(name, at: at);
		bar.Add<GUITexture>();
		return bar;
	}

	/// <summary>
	/// One TextMesh prefab per scene; every script that shows a score receives this same transform
	/// as scorePopup.
	/// </summary>
	static Transform Popup()
	{
		GameObject popup = Prefab(O("scorePopup"));
		popup.Add<TextMesh>();
		return popup.transform;
	}

	/// <summary>
	/// Each target carries targetMove tied to the rider, which keeps it level with the rider as it
	/// moves.
	/// </summary>
	static Transform Target(string name, Vector3 at, Transform rider)
	{
		GameObject t = O(name, at: at);
		t.Add<targetMove>(m => { m.player = rider; m.itself = t.transform; });
		return t.transform;
	}

	/// <summary>
	/// Car1 goes at x 4.8 and z+1200, Car2 at x 0.9 and z+2000, and the barrier at x 0.9 and
	/// z+1600, a quarter lower. With y 0.75 the barrier sits at 0.5; with 2.4 it sits at 2.15.
	/// </summary>
	static void Hurdles(float z, float y = 0.75f)
	{
		for (int i = 1; i <= 2; i++)
		{
			GameObject car = O("Car" + i, at: V(i == 1 ? 4.8f : 0.9f, y, z + 1200 + 800 * (i - 1)), rot: V(0, 270, 0), tag: "hurdle");
			car.Box(Vector3.zero, V(4, 1.5f, 1.8f));
			car.Add<carmove>();
		}
		O("barrier1", at: V(0.9f, y - 0.25f, z + 1600), tag: "hurdle").Box(Vector3.zero, V(1, 1, 1));
	}

	/// <summary>
	/// Builds the rider with its controls and limb, then all five rivals (racing or parked), then
	/// the position text, bars, track manager, pickups and hurdles; the rider must exist first,
	/// since every rival is wired to it.
	/// </summary>
	static void FatKnockout()
	{
		// GetInt returns 0 for a missing key, and with level 0 all five rivals race.
		int level = PlayerPrefs.GetInt("KnockOutLevel");
		// The rivals move 36 frames after the rider (0.7 s, scheduled a frame after the start); half
		// a frame's travel more keeps the rider just behind the rivals it rides level with.
		float zr = -1012.214f - (level == 5 ? 0 : 36.5f * 0.02f * Speed(bikeSelection.bikeCount));
		Transform popup = Popup();
		O("graphics").Add<styleGui>().gameObject.Sound();
		O("countdown").Add<handleArrow>().gameObject.Sound();

		GameObject player = O("Player", at: V(0, 0, zr));
		// The rider is offset to x 2.718078 inside Player and scaled 2, and it carries the Player
		// tag.
		GameObject rider = O("Fatguy-on-harley_animated-FBX 1", player.transform, V(2.718078f, 0.0294692f, 0), V(0, 180, 0), S(2), "Player");
		Transform left = Target("leftTarget", V(-1.988218f, 0.1597042f, zr), rider.transform);
		Transform right = Target("rightTarget", V(6.880826f, 0.1597042f, zr), rider.transform);
		// The first targets sit 30 ahead of the rider's start.
		Transform firstLeft = Target("firstleftTarget", V(-1.988218f, 0.1597042f, zr + 30), rider.transform);
		Transform firstRight = Target("firstrightTarget", V(6.880826f, 0.1597042f, zr + 30), rider.transform);
		GameObject cam = O("Main Camera", at: V(2.72f, 3.5f, zr - 8), rot: V(10, 0, 0), tag: "MainCamera");
		cam.Add<Camera>();

		// Only rotation is frozen here; the heavy rider has its position frozen as well.
		rider.Add<Rigidbody>(r => r.constraints = RigidbodyConstraints.FreezeRotation);
		rider.Box(V(0.02f, 0.45f, 0), V(0.45f, 0.9f, 1.5f));
		rider.Sound();
		Animation anim = rider.Add<Animation>();
		O("biker_fat-01", rider.transform).Skin("biker");
		O("bike_body", rider.transform).Skin("bike");
		GameObject shadow = O("shadow", rider.transform, active: false);
		// The race sound starts inactive in this scene, unlike in the endless runs.
		GameObject raceSound = O("raceSound", rider.transform, active: false);
		raceSound.Sound("raceSound");
		GameObject text = O("positionText", rider.transform, V(0, 2, 0));
		text.Add<TextMesh>();
		GameObject wheel = O("frontWheel", rider.transform);
		wheel.Add<WheelCollider>();
		// The skidmark script is added but disabled until something enables it.
		wheel.Add<WheelSkidmarks>().enabled = false;
		// The rider's ragdoll stays in the scene, inactive at the start position, rather than
		// being a prefab.
		GameObject ragdoll = O("ragdoll", at: V(2.718f, 0.03f, zr), active: false);
		O("biker_fat-01", ragdoll.transform).Skin("biker");
		GameObject ragdollRigid = O("ragdoll_rigid", ragdoll.transform);
		ragdollRigid.Add<Rigidbody>();

		PlayerControl control = rider.Add<PlayerControl>(c =>
		{
			c.player = rider.transform; c.shadow = shadow.transform; c.scorePopup = popup; c.leftTarget = left; c.rightTarget = right;
			c.raceSound = raceSound; c.ragdoll = ragdoll.transform; c.ragdoll_rigid = ragdollRigid.transform;
		});
		player.Add<playerTranslate>(t => { t.player = player.transform; t.childplayer = rider.transform; });
		rider.Add<turn>(t => t.player = rider.transform);
		rider.Add<knockoutMovement>(k => { k.player = rider.transform; k.leftTarget = left; k.rightTarget = right; k.firstleftTarget = firstLeft; k.firstrightTarget = firstRight; });
		rider.Add<controlsofPlayer>(c => c.frontWheel1 = wheel.GetComponent<WheelCollider>());
		// The attack box shares layer 8 with the rivals' bodies and limbs.
		GameObject attackBox = O("attackBox", rider.transform, tag: "PlayerAttack", layer: 8);
		attackBox.Box(Vector3.zero, V(2, 0.9f, 1.5f)).enabled = false;
		attackBox.Add<Limb>(l => { l.anim = anim; l.clips = new[] { control.attack.name, control.punch.name }; });
		attackBox.Add<scoreOnAttack>(s => { s.player = rider.transform; s.scorePopup = popup; s.kick = control.attack; s.punch = control.punch; });
		MotorCameraOn(cam, rider.transform);

		var rivals = new Transform[5];
		// opponent1 starts ahead in the centre; opponents 2 and 3 start beside the rider's base z
		// on either side; opponents 4 and 5 start 20.898 further back.
		Vector3[] starts = { V(2.530927f, 0.1597042f, -997.7325f), V(-1.988218f, 0.1597042f, -1012.214f), V(6.880826f, 0.1597042f, -1012.214f),
			V(-1.988218f, 0.1597042f, -1033.112f), V(6.880826f, 0.1597042f, -1033.112f) };
		for (int n = 1; n <= 5; n++)
		{
			// Level 1 races opponents 1 to 5, level 3 races 1 to 3 and level 5 races only
			// opponent1.
			bool racing = n <= 6 - level;
			// A parked rival keeps its lane x, is moved to z -5000 and is left inactive.
			GameObject root = O("opponent" + n, at: racing ? starts[n - 1] : V(starts[n - 1].x, 0.1597042f, -5000), active: racing);
			root.Add<Rigidbody>();
			GameObject rivalShadow = O("shadow", root.transform, active: false);
			GameObject body = O("opponentRider", root.transform, rot: V(0, 180, 0), scale: S(2), tag: "OpponentBody", layer: 8);
			body.Add<Rigidbody>();
			body.Box(V(0, 0.45f, 0), V(0.45f, 0.9f, 1.5f));
			body.Sound();
			Animation rivalAnim = body.Add<Animation>();
			// opponentControls is added before the limb, whose wiring reads its clip names.
			opponentControls oc = body.Add<opponentControls>(o => { o.player = rider.transform; o.opponent = body.transform; });
			body.Add<attackedScript>(a => { a.itself = body.transform; a.shadow = rivalShadow.transform; a.leftTarget = left; a.rightTarget = right; });
			GameObject kick = O("attack", body.transform, tag: "attack", layer: 8);
			kick.Box(Vector3.zero, V(2, 0.9f, 1.5f)).enabled = false;
			kick.Add<Limb>(l => { l.anim = rivalAnim; l.clips = new[] { oc.attack.name, oc.punch.name }; });
			root.Add<knockoutopponentTranslate>(t => { t.childplayer = body.transform; t.player = rider.transform; });
			// A health bar shows only for a racing rival.
			Bar("healthBar" + n, V(0.5f, 0.8f, 0)).Add<healthBar>(h => h.target = body.transform).gameObject.SetActive(racing);
			rivals[n - 1] = root.transform;
		}
		rider.Add<positionss>(p =>
		{
			p.positionNo = text.GetComponent<TextMesh>(); p.itself = rider.transform;
			// positionss receives the rivals' roots in order opponent1 to opponent5, with the last
			// one given as playerBike.
			p.bike1 = rivals[0]; p.bike2 = rivals[1]; p.bike3 = rivals[2]; p.bike4 = rivals[3]; p.playerBike = rivals[4];
		});
		Bar("playerHealthBar", V(0.5f, 0.92f, 0)).Add<playerHealthBar>(h => h.target = rider.transform);

		// The lap trigger lies across the road at z 3241.802.
		GameObject lap = O("lapComplete", at: V(2.258852f, -0.872813f, 3241.802f));
		lap.Box(Vector3.zero, V(14, 6, 2), trigger: true);
		O("tracks").Add<tracks>(t =>
		{
			t.lapComplete = lap.transform; t.finalLap = O("finalLap").transform; t.snowEnterance = O("snowEnterance").transform;
			// The four track pieces become prefabs before being skinned, and they fill the tracks
			// script's existing four-entry array.
			for (int i = 0; i < 4; i++) { t.Track[i] = Prefab(O("Track" + i)); t.Track[i].Skin("road"); }
		});
		// Pickups are placed relative to the rider's start, 150 and 450 ahead.
		Pickup("stunt pickup", V(6.174322f, 1.3f, zr + 150), rider.transform, V(1, 1, 1));
		Pickup("life pickup", V(-0.38569f, 1.3f, zr + 450), rider.transform, V(1, 1, 1));
		Hurdles(zr);
	}

	/// <summary>
	/// MotorCamera gets the rider as both its target and its player.
	/// </summary>
	static void MotorCameraOn(GameObject cam, Transform rider) => cam.Add<MotorCamera>(m => { m.target = rider; m.player = rider; });

	static GameObject Pickup(string name, Vector3 at, Transform rider, Vector3 size, Transform thug = null)
	{
		GameObject p = O(name, at: at);
		p.Box(Vector3.zero, size, trigger: true);
		// When no thug is given, an inactive "thug" object is built, so gangster1 is never left
		// null.
		p.Add<boostercollision>(b => { b.player = rider; b.gangster1 = thug ?? O("thug", active: false).transform; });
		return p;
	}


	/// <summary>
	/// Follows the same order as the fat-guy knockout, but with turned bike roots, a 1.6 scale, and
	/// rival bodies that are built before their roots.
	/// </summary>
	static void HeavyKnockout()
	{
		int level = PlayerPrefs.GetInt("KnockOutLevel");
		// y is the road height for the rider, targets, rivals and parked rivals alike.
		const float y = 1.715639f;
		// The rivals move 51 frames after the rider (1 s, scheduled a frame after the start); the
		// rider keeps half a frame's travel behind. At level 5 knockoutMovement puts it at -1012.214.
		float zp = level == 5 ? -1012.214f : -1008.774f - 51.5f * 0.02f * Speed(bikeSelection.bikeCount);
		Transform popup = Popup();
		O("graphics").Add<graphicsStyle>().gameObject.Sound();
		O("countdown").Add<handleArrow>().gameObject.Sound();

		// Bike roots turn (270,90,0): local -x is world +z (forward), local +y world -x, local +z up.
		GameObject bike = O("PlayerBike", at: V(2.7f, y, zp), rot: V(270, 90, 0));
		// The Player model sits under the turned root, with its own tilt and a 1.6 scale.
		GameObject player = O("Player", bike.transform, rot: V(-1.773186f, 0, 90), scale: S(1.6f), tag: "Player");
		Transform left = Target("leftTarget", V(-1.988218f, y, zp), player.transform);
		Transform right = Target("rightTarget", V(7.498379f, y, zp), player.transform);
		// Here the first targets are only 15 ahead.
		Transform firstLeft = Target("firstleftTarget", V(-1.988218f, y, zp + 15), player.transform);
		Transform firstRight = Target("firstrightTarget", V(7.498379f, y, zp + 15), player.transform);
		GameObject cam = O("Main Camera", at: V(2.7f, 6, zp - 12), rot: V(15, 0, 0), tag: "MainCamera");
		cam.Add<Camera>();

		// All movement and rotation are frozen on this body, so translate on the parent root
		// carries it.
		player.Add<Rigidbody>(r => r.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ);
		player.Box(V(0.02f, 0, 0.5f), V(0.84f, 1.4f, 1));
		player.Sound();
		Animation anim = player.Add<Animation>();
		O("biker-v3", player.transform).Skin("biker");
		O("bike_crb", player.transform).Skin("bike");
		Transform front = O("wheelFL", player.transform).transform, rear = O("wheelRL", player.transform).transform;
		GameObject text = O("positionNo", player.transform, V(0, 0, 1.5f));
		text.Add<TextMesh>();
		GameObject wheel = O("rearWheel1", player.transform);
		wheel.Add<WheelCollider>();
		wheel.Add<WheelSkidmarks>().enabled = false;
		// The shadow hangs off the bike root, not off the Player model.
		GameObject shadow = O("shadow", bike.transform, active: false);
		// RaceSound is a top-level object in this scene rather than a child of the rider.
		GameObject raceSound = O("RaceSound");
		raceSound.Sound("raceSound");
		GameObject ragdoll = O("ragdoll", at: V(2.7f, y, zp), active: false);
		O("biker-v3", ragdoll.transform).Skin("biker");
		GameObject ragdollRigid = O("ragdoll_rigid", ragdoll.transform);
		ragdollRigid.Add<Rigidbody>();

		tallguyControls control = player.Add<tallguyControls>(c =>
		{
			c.player = player.transform; c.shadow = shadow.transform; c.scorePopup = popup; c.leftTarget = left; c.rightTarget = right;
			c.raceSound = raceSound; c.ragdoll = ragdoll.transform; c.ragdoll_rigid = ragdollRigid.transform;
			c.rearWheel1 = wheel.GetComponent<WheelCollider>();
		});
		// translate moves the bike root and turns the two wheel transforms.
		bike.Add<translate>(t => { t.player = bike.transform; t.childplayer = player.transform; t.wheelFL = front; t.wheelRL = rear; });
		player.Add<limitation>(l => l.player = player.transform);
		player.Add<knockoutMovement>(k => { k.player = player.transform; k.leftTarget = left; k.rightTarget = right; k.firstleftTarget = firstLeft; k.firstrightTarget = firstRight; });
		GameObject attackZone = O("attackZone", player.transform, tag: "PlayerAttack");
		attackZone.Box(V(0, 0, 0.5f), V(2.19f, 2.5f, 0.625f)).enabled = false;
		attackZone.Add<Limb>(l => { l.anim = anim; l.clips = new[] { control.kick.name, control.punch.name }; });
		attackZone.Add<score>(s => { s.player = player.transform; s.scorePopup = popup; s.kick = control.kick; s.punch = control.punch; });
		MotorCameraOn(cam, player.transform);

		var bodies = new Transform[5];
		// The waiting rivals ride 21 behind, as in the fat-guy race: a knocked-down rival drops 15
		// back before knockoutMovement compares it with the one behind it.
		Vector3[] starts = { V(2.530927f, y, -997.7325f), V(-1.988218f, y, -1008.774f), V(7.498379f, y, -1008.774f), V(-1.988218f, y, -1029.683f), V(7.498379f, y, -1029.683f) };
		for (int n = 1; n <= 5; n++)
		{
			// Level 2 races opponents 1 to 4; opponent5 is parked.
			bool racing = n <= 6 - level;
			// The body is made first: GameObject.Find("opponentN") must give it, not its root.
			GameObject body = O("opponent" + n, rot: V(0, 0, 90), scale: S(1.6f), tag: "Opponent", layer: 8);
			// Both objects get the same name; the root comes second so that the body is found
			// first.
			GameObject root = O("opponent" + n, at: racing ? starts[n - 1] : V(starts[n - 1].x, y, -5000), rot: V(270, 90, 0), active: racing);
			GameObject rivalShadow = O("shadow", root.transform, active: false);
			// The body was built at the world origin with no parent. Setting the parent keeps that
			// world pose, so its local position and rotation are reset to sit on the root.
			body.transform.parent = root.transform;
			body.transform.localPosition = Vector3.zero;
			body.transform.localEulerAngles = V(0, 0, 90);
			body.Add<Rigidbody>();
			body.Box(V(0.02f, 0, 0.5f), V(0.84f, 1.4f, 1));
			body.Sound();
			Animation rivalAnim = body.Add<Animation>();
			// Both ray points sit 0.6 ahead along the body's local z.
			Transform rayRight = O("raycastright", body.transform, V(0, 0, 0.6f)).transform, rayLeft = O("raycastleft", body.transform, V(0, 0, 0.6f)).transform;
			opponentControl oc = body.Add<opponentControl>(o => { o.player = player.transform; o.opponent = body.transform; o.raycastright = rayRight; o.raycastleft = rayLeft; });
			body.Add<attacked>(a => { a.itself = body.transform; a.shadow = rivalShadow.transform; a.leftTarget = left; a.rightTarget = right; });
			GameObject kick = O("kickZone", body.transform, tag: "attack", layer: 8);
			kick.Box(V(0, 0, 0.5f), V(2.19f, 0.375f, 0.625f)).enabled = false;
			kick.Add<Limb>(l => { l.anim = rivalAnim; l.clips = new[] { oc.attack.name, oc.punch.name }; });
			// opponentTranslate on the root moves the body, following the rider.
			root.Add<opponentTranslate>(t => { t.childplayer = body.transform; t.player = player.transform; });
			Bar("oppHealthBar" + n, V(0.5f, 0.8f, 0)).Add<healthBar>(h => h.target = body.transform).gameObject.SetActive(racing);
			// positioningText receives the bodies here, not the roots as in the fat-guy race.
			bodies[n - 1] = body.transform;
		}
		player.Add<positioningText>(p =>
		{
			p.positionNo = text.GetComponent<TextMesh>(); p.itself = player.transform;
			p.bike1 = bodies[0]; p.bike2 = bodies[1]; p.bike3 = bodies[2]; p.bike4 = bodies[3]; p.playerBike = bodies[4];
		});
		Bar("playerHealthBar", V(0.5f, 0.92f, 0)).Add<playerHealthBar>(h => h.target = player.transform);

		// This lap trigger is larger (20×10×6) and sits at z 4452.92.
		GameObject lap = O("lapComplete", at: V(2.458419f, -0.879f, 4452.92f));
		lap.Box(Vector3.zero, V(20, 10, 6), trigger: true);
		O("trackManager").Add<trackInstantiation>(t =>
		{
			t.lapComplete = lap.transform; t.finalLap = O("finalLap").transform; t.snowEnterance = O("snowEnterance").transform;
			for (int i = 0; i < 4; i++) { t.Track[i] = Prefab(O("Track" + i)); t.Track[i].Skin("road"); }
		});
		// Three pickups are placed ahead of the rider's start: 150, 300 and 450.
		Pickup("stunt pickup", V(6.174322f, 1.3f, zp + 150), player.transform, S(1.5f));
		Pickup("life pickup", V(-0.38569f, 1.3f, zp + 450), player.transform, S(1.5f));
		Pickup("boost pickup", V(2.718078f, 1.3f, zp + 300), player.transform, S(1.5f));
		// At y 2.4 the cars sit at 2.4 and the barrier at 2.15.
		Hurdles(zp, 2.4f);
	}
}
