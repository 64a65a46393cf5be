using UnityEngine;

/// <summary>
/// TPSpriteEx
/// Sprite class extension
/// </summary>
public class TPSpriteEx : TPSprite
{
}
