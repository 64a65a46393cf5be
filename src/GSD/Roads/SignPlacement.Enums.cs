/*
 * Where a sign sits across the road: centre, left or right.
 */
using UnityEngine;

namespace GSD.Roads
{
	public enum SignPlacementSubTypeEnum
	{
		Center = 0,
		Left = 1,
		Right = 2
	}

}
