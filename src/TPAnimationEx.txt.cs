using UnityEngine;

/// <summary>
/// TPAnimationEx
/// </summary>
public class TPAnimationEx : MonoBehaviour
{
}
