#pragma warning disable CS0618 
using UnityEngine;

/// <summary> 
/// TPSkinnedMeshTextureEx 
/// SkinnedMeshTexture class extension 
/// </summary>
[RequireComponent(typeof(TPHelper))]
public class TPSkinnedMeshTextureEx : TPSkinnedMeshTexture
{
}
