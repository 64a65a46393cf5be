using UnityEngine;

/// <summary>
/// TPSpriteAnimationEx
/// spriteAnimation class extension
/// </summary>
public class TPSpriteAnimationEx : TPSpriteAnimation
{
}
