/*
 * Two tuning levels, Basic or Complex; Basic is value zero.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode
	{
		Basic,
		Complex
	}
}
