using UnityEngine;

/// <summary>
/// TPStaticSpriteEx 
/// staticSprite class extension
/// </summary>
public class TPStaticSpriteEx : TPStaticSprite
{
}
