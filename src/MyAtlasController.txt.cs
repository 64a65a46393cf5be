/*
 * Loads the shared atlas material from a Resources folder on first access and caches it.
 */
using UnityEngine;

/// <summary>
/// MyAtlasController - atlases controller plugin
/// each atlases needs Material resource for drawing
/// </summary>

public class MyAtlasController 
{
	private static Material _atlasMaterial = null;	
	public static Material atlasMaterial
	{
		get 
		{
			// If the load finds nothing or not a Material, the field stays null and the load is
			// retried on the next access.
			if (_atlasMaterial == null) 
			{
				_atlasMaterial = Resources.Load("TutorialAtlasMaterial") as Material;
			}
			return _atlasMaterial;
		}
	}
}
