#pragma warning disable CS0618 
using UnityEngine;

/// <summary>
/// TPMeshTextureEx
/// meshTexture class with helper extension
/// </summary>
[RequireComponent(typeof(TPHelper))]
public class TPMeshTextureEx : TPMeshTexture
{
}
