/*
 * Serializable set of common shader texture property names, with Other as a fallback.
 */
using System;
using UnityEngine;

namespace DCM
{
    [Serializable]
    public enum CommonShaderProperties {  _MainTex, _BumpMap, _Cube, _DecalTex, _Detail, _ParallaxMap, Other }
}
