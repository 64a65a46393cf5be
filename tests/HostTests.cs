/*
 * Drives the bike shop through each mode button for both bikes and checks which scene loads and
 * that it reaches play, then checks that leaving the shop reaches the main menu with its bike
 * moving.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HostTests : GameTest
{
	[Fact]
	public void EachModeButtonLoadsTheSceneTheShopNamesAndItPlays()
	{
		// Bike 2 routes tap the next arrow first, so each row pairs a mode button x with the scene
		// that bike should load.
		var routes = new[]
		{
			(bike: 1, button: 1017.6f, scene: "endlessMode"), (1, 633.6f, "sceneNewEnv"),
			(2, 1017.6f, "heavybikeGame"), (2, 633.6f, "heavyBikeEnvoirment"),
		};
		foreach (var (bike, button, scene) in routes)
		{
			Start("bikeSelectLevel 2", ("show", 1));
			if (bike == 2) Touch(1152, 352);
			Touch(1158.4f, 675.5f);
			Touch(button, 359.7f);
			Frames(600);
			Assert.Equal(new[] { "level: bikeSelectLevel 2", "level: " + scene }, output.Where(s => s.StartsWith("level")));
			Assert.Empty(Exceptions);
			Assert.True(Shows("button pauseStyle 1190.4 28.8 64 64"), scene);
		}
	}

	[Fact]
	public void BackLoadsTheMenuWhereTheBikeRidesOn()
	{
		Start("bikeSelectLevel 2", ("show", 1));
		Touch(108.8f, 675.5f);
		Frames(1);
		Assert.Equal("level: mainMenu3", output.Last(s => s.StartsWith("level")));
		float z = Find("menuBike").transform.position.z;
		Frames(50);
		// Fifty frames move the menu bike 20 units, so it keeps riding after the menu loads.
		Assert.Equal(z + 20, Find("menuBike").transform.position.z, 2);
	}
}
