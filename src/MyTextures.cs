/*
 * Names of textures: one play texture and three share variants.
 */
using UnityEngine;


public enum MyTextures
{
	play,
	t_share,
	f_share,
	b_share,

}
