// The bike shop ("bikeSelectLevel 2") and the main menu's backdrop ("mainMenu3"; its menu script
// is not among the files, so only the backdrop scripts run there).
using UnityEngine;
using static Build;

public static partial class Scenes
{
	/// <summary>
	/// Bike numbers (1 to 10) that get the heavy rider and body models and the runing script; the
	/// rest get run.
	/// </summary>
	static readonly int[] heavyBikes = { 2, 4, 9, 10 };

	static void Shop()
	{
		// The camera stands 3.5 units to the side of the bikes' line (x -110.82 against -114.32).
		GameObject cam = O("Main Camera", at: V(-110.8209f, 2.5f, 100), rot: V(10, -90, 0), tag: "MainCamera");
		cam.Add<Camera>();
		cam.Sound();
		GameObject music = O("bgMusic");
		music.Sound("bgMusic").loop = true;
		var bikes = new Transform[10];
		for (int n = 1; n <= 10; n++)
		{
			// The bikes stand 10 units apart along z: bike1 at z 100, bike10 at z 190.
			GameObject bike = O("bike" + n, at: V(-114.3209f, 0, 100 + 10 * (n - 1)));
			bike.Box(V(0, 1.5f, 0), V(1.2f, 3.5f, 2.4f));
			bike.Add<Animation>();
			bool heavy = System.Array.IndexOf(heavyBikes, n) >= 0;
			O(heavy ? "biker-v3" : "biker_fat-01", bike.transform).Skin("bikerTex" + n);
			O(heavy ? "bike_crb" : "bike_body", bike.transform).Skin("bikeTex" + n);
			Transform front = O("wheelFL", bike.transform).transform, rear = O("wheelRL", bike.transform).transform;
			if (heavy) bike.Add<runing>(r => { r.player = bike.transform; r.wheelFL = front; r.wheelRL = rear; });
			else bike.Add<run>(r => { r.player = bike.transform; r.wheelFL = front; r.wheelRL = rear; });
			bikes[n - 1] = bike.transform;
		}
		// Wired after the loop because it needs all ten bikes in the array.
		cam.Add<bikeSelection>(s =>
		{
			s.myself = cam.transform; s.bgMusic = music.transform; s.angle = 20;
			s.bike1 = bikes[0]; s.bike2 = bikes[1]; s.bike3 = bikes[2]; s.bike4 = bikes[3]; s.bike5 = bikes[4];
			s.bike6 = bikes[5]; s.bike7 = bikes[6]; s.bike8 = bikes[7]; s.bike9 = bikes[8]; s.bike10 = bikes[9];
		});
		O("road0", at: V(-114.3209f, 0, 43.005f)).Add<tracktranslate>().gameObject.Skin("road");
		// A prefab, so the track scripts clone it instead of finding it in the scene.
		GameObject marker = Prefab(O("TimeFinishLine"));
		marker.Box(Vector3.zero, V(30, 1, 2), trigger: true);
		marker.Add<tracktranslate>();
		GameObject spawner = O("trackSpawner", at: V(-114.3209f, 0.5f, 60));
		spawner.Box(Vector3.zero, V(2, 1, 2), trigger: true);
		spawner.Add<Rigidbody>();
		spawner.Add<bikeselectionTrack>(t =>
		{
			t.TimeFinishLine = marker;
			// "ABC"[i] names the pieces selTrackA, selTrackB and selTrackC; Track must already
			// have three slots when the component is added, or indexing it throws.
			for (int i = 0; i < 3; i++) { t.Track[i] = Prefab(O("selTrack" + "ABC"[i])); t.Track[i].Skin("road"); t.Track[i].Add<tracktranslate>(); }
		});
		O("spinner", at: V(-112, 5, 130)).Add<MyRotation>(r => r.yRotation = 45);
	}

	static void Menu()
	{
		O("menuTrack0", at: V(1748.389f, -290.0085f, 35.25512f)).Skin("road");
		// Turned 180 degrees about y, so the bike's forward points along -z.
		GameObject bike = O("menuBike", at: V(1748.389f, -290.0085f, 500), rot: V(0, 180, 0));
		bike.Add<Animation>();
		bike.Box(V(0, 1, 0), V(1.2f, 2, 2.4f));
		bike.Add<Rigidbody>();
		Transform front = O("wheelFL", bike.transform).transform, rear = O("wheelRL", bike.transform).transform;
		// As a child, the camera follows the bike: local (0, 3, 8) under the turned bike is world
		// offset (0, 3, -8), 8 units ahead of the bike along its forward, and its own 180 turn
		// makes it look back at the bike.
		GameObject cam = O("Main Camera", bike.transform, V(0, 3, 8), V(10, 180, 0), tag: "MainCamera");
		cam.Add<Camera>();
		bike.Add<menuMove>(m => { m.wheelFL = front; m.wheelRL = rear; });
		GameObject marker = Prefab(O("TimeFinishLine"));
		// A taller box than the shop's marker, centred 1 unit up, 4 units high.
		marker.Box(V(0, 1, 0), V(30, 4, 2), trigger: true);
		bike.Add<menutrack>(t =>
		{
			t.TimeFinishLine = marker;
			// Unlike the shop's pieces, these get no tracktranslate.
			for (int i = 0; i < 3; i++) { t.Track[i] = Prefab(O("menuTrack" + "ABC"[i])); t.Track[i].Skin("road"); }
		});
	}

}
