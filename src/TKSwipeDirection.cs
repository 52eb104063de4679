/*
 * Bit flags for swipe directions, combinable into horizontal, vertical or all.
 */
using UnityEngine;


[System.Flags]
public enum TKSwipeDirection
{
	Left = 1 << 0,
	Right = 1 << 1,
	Up = 1 << 2,
	Down = 1 << 4,
	Horizontal = Left | Right,
	Vertical = Up | Down,
	All = Horizontal | Vertical
}
