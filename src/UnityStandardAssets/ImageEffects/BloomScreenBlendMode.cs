/*
 * Two bloom blend choices, Screen or Add; Screen is value zero.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum BloomScreenBlendMode
	{
		Screen,
		Add
	}
}
