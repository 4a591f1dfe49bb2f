/*
 * Serializable quality levels with explicit values, Low 0, Medium 1, High 2.
 */
using System;

namespace UnityStandardAssets.Water
{
	[Serializable]
	public enum WaterQuality
	{
		High = 2, 
		Medium = 1, 
		Low = 0
	}
}
