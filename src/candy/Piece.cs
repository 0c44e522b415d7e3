/*
 * Enums for neighbour sides, star tiers, bomb powerups and level goals, with Side.Null as the
 * default 0.
 */
using UnityEngine;

namespace candy
{
	public enum Side
	{
		Null,
		Top,
		Bottom,
		Right,
		Left,
		TopRight,
		TopLeft,
		BottomRight,
		BottomLeft
	}

	public enum StarType
	{
		First,
		Second,
		Third
	}

	public enum Powerup
	{
		SimpleBomb,
		CrossBomb,
		ColorBomb
	}

	public enum FieldTarget
	{
		Score,
		Timer,
		Jelly
	}
}
