/*
 * Sprite texture component that also carries a TPFlags record editable in the inspector.
 */
using UnityEngine;

/// <summary>
/// TPSpriteTextureEx
/// SpriteTexture class extension
/// </summary>
public class TPSpriteTextureEx : TPSpriteTexture
{
	public TPFlags flags;
}
