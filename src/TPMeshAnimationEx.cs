#pragma warning disable CS0618 
using UnityEngine;

/// <summary>
/// TPMeshAnimationEx
/// meshAnimation class extension
/// </summary>
public class TPMeshAnimationEx : TPMeshAnimation
{
}
