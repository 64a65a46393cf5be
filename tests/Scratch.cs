using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Scratch : GameTest
{
	readonly ITestOutputHelper log;
	public Scratch(ITestOutputHelper log) { this.log = log; }

	static object F(GameObject p, string n) => typeof(knockoutMovement).GetField(n, System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(p.GetComponent<knockoutMovement>());
	[Fact]
	public void Heavy()
	{
		Bike = 2;
		Start("heavyBikeEnvoirment", ("show", 1), ("KnockOutLevel", 1), ("bikerMesh", "bikerTex2"), ("bikeMesh", "bikeTex2"), ("cash", 1500));
		Frames(200);
		var p = Find("Player"); var tc = p.GetComponent<tallguyControls>();
		var body = GameObject.Find("opponent3");
		Engine.Tilt(1);
		for (int i = 0; i < 700; i++)
		{
			Engine.Frame();
			if (p.transform.position.x > 5.3f) Engine.Tilt(0);
			if (i % 51 == 20) Engine.Touch(1190.4f, 630.4f);
			if (i % 10 == 0) log.WriteLine($"{i} x={p.transform.position.x:F2} z={p.transform.position.z:F2} oz={body.transform.position.z:F2} hits={tallguyControls.attackCount} crash={tc.crash} att={tc.isAttacking} clip={Engine.PlayingClip(p.animation)} zone={Engine.ComponentsOf(p.transform.FindChild("attackZone").gameObject).OfType<Collider>().First().enabled} count={body.GetComponent<attacked>().count} oatt={body.GetComponent<opponentControl>().isAttacking} score={tallguyControls.score} o5={GameObject.Find("opponent5").transform.position.z:F2} rt={Find("rightTarget").transform.position.z:F2} rc={F(p,"rightoppocrashed")} rs={F(p,"rightswap")} rb0={p.GetComponent<knockoutMovement>().rightBike[0].name} bc={body.GetComponent<opponentControl>().bikeCrashed}");
		}
		foreach (var g in output.GroupBy(s => s)) log.WriteLine(g.Count() + " " + g.Key);
	}
}
