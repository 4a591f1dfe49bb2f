/*
 * Serializable Basic or Complex choice; Basic is the zero default.
 */
using System;

namespace UnityStandardAssets.ImageEffects
{
	[Serializable]
	public enum TweakMode34
	{
		Basic,
		Complex
	}
}
