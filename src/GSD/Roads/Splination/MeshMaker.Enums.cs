/*
 * Mesh options: an axis limited to X or Z, the UV repeat direction, and the collider shape, from
 * none to box.
 */
using UnityEngine;

namespace GSD.Roads.Splination
{
	public enum AxisTypeEnum
	{
		X = 0,
		Z = 1
	}

	public enum RepeatUVTypeEnum
	{
		None = 0,
		X = 1,
		Y = 2
	}

	public enum CollisionTypeEnum
	{
		None = 0,
		SimpleMeshTriangle = 1,
		SimpleMeshTrapezoid = 2,
		MeshCollision = 3,
		BoxCollision = 4
	}

}
