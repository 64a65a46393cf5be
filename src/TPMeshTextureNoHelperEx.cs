#pragma warning disable CS0618 
using UnityEngine;

/// <summary>
/// TPMeshTextureNoHelperEx
/// meshTexture class extension
/// </summary>
public class TPMeshTextureNoHelperEx : TPMeshTexture
{
}
