// The endless run and the time trial: "endlessMode" (fat-guy bikes) and "heavybikeGame" (heavy
// bikes, also the first-run tutorial). PlayerPrefs "levels" 0 is the endless run, 1 the time trial.
using System.Linq;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	/// <summary>A child placed at a world position, keeping a world-aligned rotation.</summary>
	static GameObject Under(GameObject child, Transform parent)
	{
		// Assigning transform.parent directly keeps the child's world position, rotation and
		// scale, so an aligned part stays on world axes even when the parent root is turned.
		child.transform.parent = parent;
		return child;
	}

	/// <summary>
	/// Builds a root with a "Bip01" child carrying the Rigidbody and one skinned child per mesh
	/// name, all skinned with "biker", then returns what Prefab makes of it, so the result is out
	/// of the scene and is only handed to scripts as a ragdollprefab.
	/// </summary>
	static GameObject Ragdoll(string name, params string[] meshes)
	{
		GameObject ragdoll = O(name);
		O("Bip01", ragdoll.transform).Add<Rigidbody>();
		foreach (string mesh in meshes) O(mesh, ragdoll.transform).Skin("biker");
		return Prefab(ragdoll);
	}

	/// <summary>A roadside thug: turned under 70 degrees it walks and can be run over; at 80 to 100
	/// it punches, over 100 it swings an axe.</summary>
	static void Thug(string name, Vector3 at, float turn, Transform popup, GameObject ragdoll, bool active = true)
	{
		// The turn is the y euler angle. By the ranges above, walkingStraight1 (0) walks,
		// "gangster L" (90) punches and "gangster R" (270) swings the axe.
		GameObject thug = O(name, at: at, rot: V(0, turn, 0), tag: "Gangster", active: active);
		thug.Add<Rigidbody>();
		thug.Add<CapsuleCollider>(c => { c.center = V(0, 0.9f, 0); c.radius = 0.3f; c.height = 1.8f; });
		thug.Add<Animation>();
		// Only a thug named walkingStraight1 gets the "biker_fat-022" mesh; every other thug gets
		// "biker_fat-01". The shared thug ragdoll carries both meshes.
		O(name == "walkingStraight1" ? "biker_fat-022" : "biker_fat-01", thug.transform).Skin("thug");
		// The axe starts inactive with its own box and Rigidbody, tagged "gangsterAttack", so it
		// only counts as a hit once something turns it on.
		GameObject axe = O("axe", thug.transform, V(0.4f, 1, 0.3f), tag: "gangsterAttack", active: false);
		axe.Box(Vector3.zero, V(0.2f, 0.8f, 0.2f));
		axe.Add<Rigidbody>();
		GameObject front = O("shadowFront", thug.transform, active: false), back = O("shadowBack", thug.transform, active: false);
		// Each Add runs its wiring and then fills any empty public asset fields with blanks, so
		// gangsterControl's clips and textures are never null after this call.
		thug.Add<gangster_hide>();
		thug.Add<gangsterControl>(g =>
		{
			g.itself = thug.transform; g.ragdollprefab = ragdoll.transform; g.axe = axe.transform;
			g.shadowFront = front.transform; g.shadowBack = back.transform; g.scorePopup = popup;
		});
	}

	/// <summary>The targets opponentMovement steers the rivals by: each side's target level with the
	/// rider, the first targets 160 ahead, and the pace target (a trigger) 163.1459 ahead.</summary>
	static Transform[] PaceTargets(float leftX, float rightX, float z, Transform rider, Vector3 paceSize)
	{
		// The order matters: Movement reads t[0] to t[4] as left, right, first left, first right
		// and pace target, and the callers take [0] and [1] as the side targets. With z = -1018
		// the first targets sit at -858 and the pace target at -854.8541.
		Transform[] t = { Target("leftTarget", V(leftX, 0, z), rider), Target("rightTarget", V(rightX, 0, z), rider),
			Target("firstleftTarget", V(leftX, 0, z + 160), rider), Target("firstrightTarget", V(rightX, 0, z + 160), rider),
			Target("playerTarget", V(leftX, 0, z + 163.1459f), rider) };
		// Only the pace target gets a collider, a trigger box whose size the caller picks (16×4×2
		// for the fat-guy run, 20×4×1 for the heavy one).
		t[4].gameObject.Box(Vector3.zero, paceSize, trigger: true);
		return t;
	}

	/// <summary>opponentMovement on the rider, with the targets and the rivals' riders by side and slot.</summary>
	static void Movement(GameObject rider, Transform[] t, Transform[,] bikes) => rider.Add<opponentMovement>(m =>
	{
		m.player = rider.transform; m.leftTarget = t[0]; m.rightTarget = t[1]; m.firstleftTarget = t[2]; m.firstrightTarget = t[3]; m.playerTarget = t[4];
		// The lambda writes into the leftBike and rightBike arrays that opponentMovement already
		// holds, so each needs at least three entries by the time the wiring runs. Row 0 of bikes
		// is the left side and row 1 the right, with slots in the caller's slot order.
		for (int slot = 0; slot < 3; slot++) { m.leftBike[slot] = bikes[0, slot]; m.rightBike[slot] = bikes[1, slot]; }
	});

	static GameObject Marker(Vector3 size)
	{
		// The skin and trigger box are added after Prefab, so they go onto the prefab object that
		// trackEndless receives as TimeFinishLine.
		GameObject marker = Prefab(O("TimeFinishLine"));
		marker.Skin("finish");
		marker.Box(Vector3.zero, size, trigger: true);
		return marker;
	}

	static void Road(trackEndless t, float z)
	{
		// Only startTrack uses the z argument. FirstTrack always sits at z 35.25512, and the three
		// Track pieces are parked at z -50000, far off the course. All of them share x 2.46643.
		O("startTrack", at: V(2.46643f, 0, z)).Skin("road");
		t.FirstTrack = O("FirstTrack", at: V(2.46643f, 0, 35.25512f));
		t.FirstTrack.Skin("road");
		// This writes into trackEndless's existing Track array, which needs at least three
		// entries.
		for (int i = 0; i < 3; i++) { t.Track[i] = O("track" + i, at: V(2.46643f, 0, -50000)); t.Track[i].Skin("road"); }
	}

	static void FatEndless()
	{
		// zr is the z that the rider root, camera, pace targets and rival slots are all measured
		// from.
		const float zr = -1018;
		Transform popup = Popup();
		O("countdown").Add<handleArrow>().gameObject.Sound();
		GameObject root = O("playerRoot", at: V(2.718f, 0, zr));
		// The rider sits on layer 9, turned 180 degrees about y under playerRoot, which carries
		// playerTranslate.
		GameObject rider = O("Fatguy-on-harley_animated-FBX 1", root.transform, V(0, 0.0294692f, 0), V(0, 180, 0), tag: "Player", layer: 9);
		O("graphics").Add<endlessmodeGraphics>(g => g.player = rider.transform).gameObject.Sound();
		// The camera starts 8 behind and 3 above the rider, pitched down 10 degrees, and
		// MotorCamera follows from there.
		GameObject cam = O("Main Camera", at: V(2.718f, 3, zr - 8), rot: V(10, 0, 0), tag: "MainCamera");
		cam.Add<Camera>();
		// The left side is at x -1.2 and the right at 6.9; the rivals below are placed on the same
		// two lanes.
		Transform[] targets = PaceTargets(-1.2f, 6.9f, zr, rider.transform, V(16, 4, 2));
		Transform left = targets[0], right = targets[1];

		rider.Add<Rigidbody>();
		rider.Box(V(0.02f, 0.6f, 0), V(0.45f, 1.2f, 2));
		rider.Sound();
		Animation anim = rider.Add<Animation>();
		O("biker_fat-01", rider.transform).Skin("biker");
		O("bike_body", rider.transform).Skin("bike");
		GameObject shadow = O("shadow", rider.transform, active: false);
		GameObject raceSound = O("raceSound", rider.transform);
		raceSound.Sound("raceSound");
		GameObject nitroLeft = O("leftNitroParticle", rider.transform, active: false), nitroRight = O("rightNitroParticle", rider.transform, active: false);
		// The rider's ragdoll prefab is built inside the wiring, so it exists before Blanks checks
		// the script's fields.
		endlessmodeControl control = rider.Add<endlessmodeControl>(c =>
		{
			c.player = rider.transform; c.shadow = shadow.transform; c.raceSound = raceSound; c.scorePopup = popup;
			c.nitroLeft = nitroLeft.transform; c.nitroRight = nitroRight.transform; c.leftTarget = left; c.rightTarget = right;
			c.ragdollprefab = Ragdoll("riderRagdoll", "biker_fat-01").transform;
		});
		root.Add<playerTranslate>(t => { t.player = root.transform; t.childplayer = rider.transform; });
		rider.Add<turn>(t => t.player = rider.transform);
		// The finish marker for the time trial is 0.5 wide, 4 high and 14 long.
		trackEndless track = rider.Add<trackEndless>(t => { t.player = rider.transform; t.scorePopup = popup; t.TimeFinishLine = Marker(V(0.5f, 4, 14)); });
		// startTrack sits at -1025.542, which is 7.542 behind zr.
		Road(track, -1025.542f);
		GameObject attackZone = O("attackZone", rider.transform, tag: "PlayerAttack");
		// The box starts disabled; Limb turns it on only while the rider's Animation plays the
		// attack or punch clip.
		attackZone.Box(V(0, 1, 0), V(5, 1, 2)).enabled = false;
		// control.attack and control.punch are read after Add has run Blanks on
		// endlessmodeControl. If the script left them empty, they now hold blank clips named
		// "attack" and "punch", so .name cannot throw. Finish later adds these clips to the
		// rider's Animation.
		attackZone.Add<Limb>(l => { l.anim = anim; l.clips = new[] { control.attack.name, control.punch.name }; });
		attackZone.Add<scoreOnAttack>(s => { s.player = rider.transform; s.scorePopup = popup; s.kick = control.attack; s.punch = control.punch; });
		MotorCameraOn(cam, rider.transform);

		var bikes = new Transform[2, 3];
		// With zr = -1018 the slots are -858 (160 ahead), -1068 (50 behind) and -1178 (160
		// behind).
		float[] slots = { zr + 160, zr - 50, zr - 160 };
		for (int side = 0; side < 2; side++)
			for (int slot = 0; slot < 3; slot++)
			{
				float x = side == 0 ? -1.2f : 6.9f;
				// Left bikes stand unturned at x -1.2; right bikes stand at x 6.9, turned 90
				// degrees about y.
				GameObject bike = O((side == 0 ? "opponentFatguy L" : "heavybike R") + slot, at: V(x, 0, slots[slot]), rot: V(0, side == 0 ? 0 : 90, 0));
				// The parts are aligned to world axes, so the limb offset is +1.5 x for the left
				// rivals and -1.5 x for the right, in each case toward the middle of the road. Bar
				// names come out as "rivalBar L0" to "rivalBar R2".
				bikes[side, slot] = Rival(bike, side == 0 ? "opponentFatguy" : "opponentTallguys", true, V(0, 0.375f, 0), V(0.25f, 0.75f, 1),
					V(side == 0 ? 1.5f : -1.5f, 1, 0), V(2.4f, 1, 1.5f), V(0, 3, 0), rider.transform, left, right, "rivalBar " + (side == 0 ? "L" : "R") + slot);
				// The root moves the body that Rival returned: fatguytranslate drives the left
				// side and endlessTranslate the right.
				if (side == 0) bike.Add<fatguytranslate>(t => { t.itself = bike.transform; t.childplayer = bikes[0, slot]; t.player = rider.transform; });
				else bike.Add<endlessTranslate>(t => { t.itself = bike.transform; t.childplayer = bikes[1, slot]; t.player = rider.transform; });
			}
		// Movement runs only after all six bodies exist, because its wiring copies them out of
		// bikes.
		Movement(rider, targets, bikes);
		// GUITexture positions are in viewport space, so the rider's bar sits near the top centre
		// at 0.92, above the rivals' bars at 0.8.
		Bar("playerBar", V(0.5f, 0.92f, 0)).Add<playerHealthBar>(h => h.target = rider.transform);

		// A single ragdoll prefab serves every thug in the scene.
		GameObject thugRagdoll = Ragdoll("thugRagdoll", "biker_fat-01", "biker_fat-022");
		Thug("walkingStraight1", V(2.718f, 0, -600), 0, popup, thugRagdoll);
		Thug("gangster L", V(0.2f, 0, -300), 90, popup, thugRagdoll);
		Thug("gangster R", V(5.3f, 0, 0), 270, popup, thugRagdoll);
		// GameObject.Find only returns active objects; "gangster L" is built active, so it is
		// found here and given to the pickups.
		Transform puncher = GameObject.Find("gangster L").transform;
		Pickup("stunt pickup", V(6.174322f, 1.3f, -950), rider.transform, V(1.2f, 3, 1.2f), puncher);
		Pickup("boost pickup", V(-0.38569f, 1.3f, -800), rider.transform, V(1.2f, 3, 1.2f), puncher);
		Pickup("life pickup", V(-0.38569f, 1.3f, -500), rider.transform, V(1.2f, 3, 1.2f), puncher);
		PowerPickup(V(2.718f, 1.3f, -750), rider.transform, popup);
		float[] cars = { 1500, 2600, 3500, 4500 };
		// Even indexes go at x 1.5 and odd ones at x 4: car1 at z 1500 and x 1.5, car2 at 2600 and
		// x 4, car3 at 3500 and x 1.5, car4 at 4500 and x 4.
		for (int i = 0; i < cars.Length; i++) Car("car" + (i + 1), V(i % 2 == 0 ? 1.5f : 4, 0.75f, cars[i]), V(4, 1.5f, 1.8f));
	}

	static void Car(string name, Vector3 at, Vector3 size)
	{
		// A car is turned 270 degrees about y, tagged "hurdle", and gets a solid box that carmove
		// drives.
		GameObject car = O(name, at: at, rot: V(0, 270, 0), tag: "hurdle");
		car.Box(Vector3.zero, size);
		car.Add<carmove>();
	}

	static void PowerPickup(Vector3 at, Transform rider, Transform popup)
	{
		GameObject power = O("power pickup", at: at);
		power.Box(Vector3.zero, V(1.5f, 1.5f, 1.5f), trigger: true);
		power.Add<tutorialPowerScript>(p => { p.player = rider; p.scorePopup = popup; });
	}

	/// <summary>A rival's parts under its root: [0] shadow, [1] the rider (scale 2), its health bar in
	/// 3D and its attack limb. The fat-guy scene lays them out along world axes (aligned), the heavy
	/// one along the root's own turned axes; sizes and places are in those axes. Returns the rider.</summary>
	static Transform Rival(GameObject bike, string rider, bool aligned, Vector3 bodyCenter, Vector3 bodySize, Vector3 limbAt, Vector3 limbSize,
		Vector3 quadAt, Transform player, Transform left, Transform right, string bar)
	{
		// Aligned parts are placed at the bike's world position plus the offset and then
		// reparented with their world rotation kept. The other parts are placed locally under the
		// turned root. For example, the heavy quad at (0,0,3) ends up 3 above the root, because
		// local +z is up.
		GameObject Part(string name, Vector3 at, Vector3? scale = null, string tag = null) => aligned
			? Under(O(name, at: bike.transform.position + at, scale: scale, tag: tag), bike.transform)
			: O(name, bike.transform, at, scale: scale, tag: tag);
		// The shadow is always a plain local child, whatever the value of aligned.
		GameObject shadow = O("shadow", bike.transform, active: false);
		GameObject body = Part(rider, Vector3.zero, S(2), "Opponent");
		body.Add<Rigidbody>();
		body.Box(bodyCenter, bodySize);
		body.Sound();
		Animation anim = body.Add<Animation>();
		GameObject quad = Part("healthQuad", quadAt);
		quad.Skin("new13");
		GameObject limb = Part("attackZone", limbAt, tag: "attack");
		limb.Box(Vector3.zero, limbSize).enabled = false;
		// Opponentendless is added before the limb, because the Limb wiring reads its attack and
		// punch clip names, which Blanks has filled if they were empty.
		Opponentendless o = body.Add<Opponentendless>(c => { c.player = player; c.opponent = body.transform; });
		limb.Add<Limb>(l => { l.anim = anim; l.clips = new[] { o.attack.name, o.punch.name }; });
		// endlessAttack receives the 3D health quad; the screen bar below is a separate object
		// that follows the same body.
		body.Add<endlessAttack>(a => { a.itself = body.transform; a.shadow = shadow.transform; a.healthBar = quad.transform; a.leftTarget = left; a.rightTarget = right; });
		Bar(bar, V(0.5f, 0.8f, 0)).Add<healthBar>(h => h.target = body.transform);
		return body.transform;
	}

	static void HeavyEndless()
	{
		// The tutorial's z windows (tutorialScript.cs:139, 149) are narrower than a frame's travel;
		// starting here puts the bike inside both.
		const float p0 = -1016.15f;
		// p0 is the z that the root, camera, pace targets, road and rival slots are measured from.
		Transform popup = Popup();
		O("countdown").Add<handleArrow>().gameObject.Sound();
		// Bike roots turn (270,90,0): local -x is world +z (forward), local +y world -x, local +z up.
		GameObject root = O("Player parent", at: V(2.718f, 0, p0), rot: V(270, 90, 0));
		GameObject player = O("Player", root.transform, tag: "Player", layer: 9);
		// In the root's turned axes, this trigger sits 2.1459 ahead of the bike and 0.8 up.
		GameObject trigger = O("targetTrigger", root.transform, V(-2.1459f, 0, 0.8f));
		trigger.Box(Vector3.zero, V(1, 0.2f, 1), trigger: true);
		O("graphics").Add<endlessmodeGraphics>(g => g.player = player.transform).gameObject.Sound();
		GameObject cam = O("Main Camera", at: V(2.72f, 3, p0 - 8), rot: V(10, 0, 0), tag: "MainCamera");
		cam.Add<Camera>();
		// The heavy lanes are wider than the fat-guy ones: x -2 and 7.44, with a 20×4×1 pace
		// trigger.
		Transform[] targets = PaceTargets(-2, 7.44f, p0, player.transform, V(20, 4, 1));
		Transform left = targets[0], right = targets[1];
		// Both hurdles become prefabs before their boxes are added; tutorialScript receives them
		// to clone.
		GameObject hurdle = Prefab(O("hurdle", tag: "hurdle")), hurdle1 = Prefab(O("hurdle1", tag: "hurdle"));
		hurdle.Box(V(0, 0.5f, 0), V(1, 1, 4));
		hurdle1.Box(V(0, 0.5f, 0), V(2, 1, 1));
		O("tutorial").Add<tutorialScript>(t => { t.player = player.transform; t.hurdle = hurdle; t.hurdle1 = hurdle1; });

		player.Add<Rigidbody>();
		// The sizes are in the turned axes: 2 along the bike (local x), 1 across it and 1.6 up.
		player.Box(V(-0.03f, 0, 0.8f), V(2, 1, 1.6f));
		player.Sound();
		Animation anim = player.Add<Animation>();
		O("biker-v3", player.transform).Skin("biker");
		O("bike_crb", player.transform).Skin("bike");
		GameObject nitroLeft = O("leftNitroParticle", player.transform, active: false), nitroRight = O("rightNitroParticle", player.transform, active: false);
		// The wheel transforms are handed to translate further down, so it can turn them as the
		// bike moves.
		Transform front = O("wheelFL", player.transform).transform, rear = O("wheelRL", player.transform).transform;
		GameObject shadow = O("shadow", player.transform, active: false);
		GameObject raceSound = O("raceSound", player.transform);
		raceSound.Sound("raceSound");
		endlessTallguyControl control = player.Add<endlessTallguyControl>(c =>
		{
			c.player = player.transform; c.shadow = shadow.transform; c.raceSound = raceSound; c.scorePopup = popup;
			c.nitroLeft = nitroLeft.transform; c.nitroRight = nitroRight.transform; c.leftTarget = left; c.rightTarget = right;
			c.ragdollprefab = Ragdoll("riderRagdoll", "biker-v3").transform;
		});
		player.Add<limitation>(l => l.player = player.transform);
		// This finish marker is larger than the fat-guy one: 1 wide, 10 high and 20 long.
		trackEndless track = player.Add<trackEndless>(t => { t.player = player.transform; t.scorePopup = popup; t.TimeFinishLine = Marker(V(1, 10, 20)); });
		// p0 - 9 puts startTrack at -1025.15.
		Road(track, p0 - 9);
		// The kick limb reaches right (world +x), the punch limb left.
		foreach (var (name, y, clip) in new[] { ("kickLimb", -1.55f, control.kick), ("punchLimb", 1.55f, control.punch) })
		{
			// Each limb watches only its own clip, so the kick side and the punch side switch on
			// separately.
			GameObject limb = O(name, player.transform, V(0, y, 0.8f), tag: "PlayerAttack");
			limb.Box(Vector3.zero, V(2, 2.1f, 1)).enabled = false;
			limb.Add<Limb>(l => { l.anim = anim; l.clips = new[] { clip.name }; });
			// Both limbs get the same score wiring with both clips, whichever side the hit comes
			// from.
			limb.Add<score>(s => { s.player = player.transform; s.scorePopup = popup; s.kick = control.kick; s.punch = control.punch; });
		}
		MotorCameraOn(cam, player.transform);

		var bikes = new Transform[2, 3];
		// With p0 = -1016.15 the slots are -856.15, -1066.15 and -1176.15.
		float[] slots = { p0 + 160, p0 - 50, p0 - 160 };
		for (int side = 0; side < 2; side++)
			for (int slot = 0; slot < 3; slot++)
			{
				float x = side == 0 ? -2 : 7.44f;
				// Rival roots get the same (270,90,0) turn as the rider's root, so Rival is called
				// with aligned false and local offsets.
				GameObject bike = O("heavybike" + (side == 0 ? "L" : "R") + slot, at: V(x, 0, slots[slot]), rot: V(270, 90, 0));
				// In the root's axes: local +y is world -x, local +z is up.
				Transform body = bikes[side, slot] = Rival(bike, "opponentTallguys", false, V(0, 0, 0.4f), V(1, 0.5f, 0.8f),
					V(0, side == 0 ? -1.55f : 1.55f, 0.8f), V(2, 2.1f, 1), V(0, 0, 3), player.transform, left, right, "oppHealth" + (side == 0 ? "L" : "R") + slot);
				// On both sides endlessTranslate moves the root along with the body that Rival
				// returned.
				bike.Add<endlessTranslate>(t => { t.itself = bike.transform; t.childplayer = body; t.player = player.transform; });
			}
		Movement(player, targets, bikes);
		// The bike moves after the rivals have looked for it this frame.
		root.Add<translate>(t => { t.player = root.transform; t.childplayer = player.transform; t.wheelFL = front; t.wheelRL = rear; });
		// The rider's screen bar sits above the rivals' bars, as in the fat-guy run.
		Bar("playerHealth", V(0.5f, 0.92f, 0)).Add<playerHealthBar>(h => h.target = player.transform);

		GameObject thugRagdoll = Ragdoll("thugRagdoll", "biker_fat-01", "biker_fat-022");
		// gangster1 starts inactive, so GameObject.Find would not return it.
		Thug("gangster1", V(5.3f, 0, -680), 0, popup, thugRagdoll, active: false);
		Thug("gangsterLeft", V(0, 0, 1000), 90, popup, thugRagdoll);
		Thug("gangsterRight", V(5.6f, 0, 1500), 270, popup, thugRagdoll);
		Thug("walkingStraight1", V(2.72f, 0, -300), 0, popup, thugRagdoll);
		// Engine.Objects also covers inactive objects, so this lookup still finds the inactive
		// gangster1 that the pickups need.
		Transform gangster1 = Engine.Objects.First(o => o.name == "gangster1").transform;
		Pickup("stunt pickup", V(6.174322f, 1.3f, -350), player.transform, S(1.5f), gangster1);
		Pickup("boost pickup", V(2.718078f, 1.3f, -170), player.transform, S(1.5f), gangster1);
		Pickup("life pickup", V(-0.38569f, 1.3f, -400), player.transform, S(1.5f), gangster1);
		PowerPickup(V(0, 1.3f, 600), player.transform, popup);
		// Only two cars in this run: one in the middle lane at 2600 and one on the right at 3100.
		Car("car1", V(2.72f, 0.75f, 2600), V(4, 1.5f, 2));
		Car("car2", V(4.5f, 0.75f, 3100), V(4, 1.5f, 2));
	}
}
