/*
 * Three-way bloom setting; Auto is zero, so it is the default.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum HDRBloomMode
	{
		Auto,
		On,
		Off
	}
}
