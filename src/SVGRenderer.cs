/*
 * Scaling modes and preserveAspectRatio-style alignment values used for SVG rendering.
 */
using UnityEngine;


public enum SVGScaleType
{
	None,
	Horizontal,
	Vertical,
	MinDimension,
	MaxDimension
}


public enum SVGAlign
{
	None,
	XMinYMin,
	XMidYMin,
	XMaxYMin,
	XMinYMid,
	XMidYMid,
	XMaxYMid,
	XMinYMax,
	XMidYMax,
	XMaxYMax
}
