/*
 * Atlas name constants. MyMeshTexture uses EXAMPLE as its atlas.
 */
using UnityEngine;

/// <summary>
/// Atlases
/// Atlas names
/// </summary>

public class Atlases : MonoBehaviour
{
	public const string EXAMPLE = "TutorialAtlas";
	public const string EXAMPLE2= "Example";
}
