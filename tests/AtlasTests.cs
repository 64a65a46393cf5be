/*
 * Each test checks one atlas helper: a path lookup in a freshly cleared registry, a material read
 * twice as the same instance, a mesh texture picking up its atlas and texture names after one
 * frame, an animation held on frame 4, and a rotation at 45 degrees after 25 frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AtlasTests : GameTest
{
	[Fact]
	public void RegisteredAtlasPathComesBackAndUnknownNameGivesEmpty()
	{
		// Replacing the dictionary first keeps entries from earlier tests out, so only EXAMPLE is
		// registered and EXAMPLE2 must miss.
		TPAtlasesData.registerAtlases = new Dictionary<string, string>();
		TPAtlasesData.AddAtlasInfo(Atlases.EXAMPLE, "Atlases/Tutorial");
		Assert.Equal("Atlases/Tutorial", TPAtlasesData.getAtlasPath(Atlases.EXAMPLE));
		Assert.Equal("", TPAtlasesData.getAtlasPath(Atlases.EXAMPLE2));
	}

	[Fact]
	public void AtlasMaterialIsLoadedOnceFromResources()
	{
		Material first = MyAtlasController.atlasMaterial;
		Assert.Equal("TutorialAtlasMaterial", first.name);
		Assert.Same(first, MyAtlasController.atlasMaterial);
	}

	[Fact]
	public void MeshTextureTakesTheExampleAtlasAndItsTextureName()
	{
		var go = new GameObject("button");
		go.AddComponent<Renderer>();
		var mesh = go.AddComponent<MyMeshTexture>();
		mesh.tx = MyTextures.f_share;
		Frames(1);
		Assert.Equal("TutorialAtlas", mesh.atlas);
		Assert.Equal("f_share", mesh.texture);
	}

	[Fact]
	public void AnimationStopsOnFrameFourAtStart()
	{
		var go = new GameObject("sprite");
		var anim = go.AddComponent<TPSpriteAnimation>();
		go.AddComponent<AnimationApiTest>().anim = anim;
		Frames(1);
		Assert.Equal(4, anim.frame);
	}

	[Fact]
	public void RotationTurnsFortyFiveDegreesInHalfASecond()
	{
		var go = new GameObject("spinner");
		go.AddComponent<MyRotation>().yRotation = 90;
		Frames(25);
		// A yRotation of 90 is expected to have turned halfway, 45 degrees to two decimal places,
		// after 25 frames.
		Assert.Equal(45f, go.transform.localEulerAngles.y, 2);
	}
}
