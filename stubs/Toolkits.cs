// Stand-in for outside script packages the game extends: the texture-atlas toolkit (TP* base
// classes and TPHelper) and the skid-mark drawing script WheelSkidmarks. Each is a MonoBehaviour
// with the members the game's scripts call; nothing is drawn.
using UnityEngine;

/// <summary>Atlas helper component that the TP* mesh scripts require.</summary>
public class TPHelper : MonoBehaviour { }

/// <summary>A mesh textured from a named atlas (atlas and texture names).</summary>
public class TPMeshTexture : MonoBehaviour
{
	public string atlas;
	public string texture;
	protected virtual void Update() { }
}

public class TPSprite : MonoBehaviour { }
public class TPStaticSprite : MonoBehaviour { }
public class TPMeshAnimation : MonoBehaviour { }
public class TPMeshSpriteAnimation : MonoBehaviour { }
public class TPSkinnedMeshTexture : MonoBehaviour { }
public class TPSpriteTexture : MonoBehaviour { }

/// <summary>A frame-by-frame sprite animation.</summary>
public class TPSpriteAnimation : MonoBehaviour
{
	/// <summary>The frame it stopped on; -1 while it plays.</summary>
	public int frame = -1;
	public void GoToAndStop(int frame) { this.frame = frame; }
}

/// <summary>Draws skid marks behind a wheel while enabled.</summary>
public class WheelSkidmarks : MonoBehaviour { }
