#pragma warning disable CS0618 
using UnityEngine;

/// <summary>
/// TPMeshSpriteAnimationEx
/// meshSpriteAnimation class extension
/// </summary>
[RequireComponent(typeof(TPMeshTextureNoHelperEx))]
public class TPMeshSpriteAnimationEx : TPMeshSpriteAnimation
{
}
