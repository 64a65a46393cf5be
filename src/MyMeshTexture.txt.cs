/*
 * Mesh texture that, every frame in the editor and at runtime, sets its atlas to Atlases.EXAMPLE
 * and its texture name from tx's string form, then runs the base update.
 */
using UnityEngine;

/// <summary>
/// MyMeshTexture
/// meshTexture class with atlases and texture settings
/// </summary>

[ExecuteInEditMode]
public class MyMeshTexture : TPMeshTexture 
{
	public MyTextures tx;
	
	protected override void Update() 
	{
		#region Set material
		
		// The material is swapped only outside play mode. ExecuteInEditMode makes Update run in
		// the editor so this can happen.
		if(!Application.isPlaying)
		{
			if (renderer.sharedMaterial != MyAtlasController.atlasMaterial) 
			{
		    	renderer.sharedMaterial = MyAtlasController.atlasMaterial;
		    }
		}
		
		#endregion
		
		atlas = Atlases.EXAMPLE;
		texture = tx.ToString();
		
		base.Update();
	}
}
