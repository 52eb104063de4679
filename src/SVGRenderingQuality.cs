/*
 * Antialiasing quality levels for SVG rendering, from none up to better.
 */
using UnityEngine;


public enum SVGRenderingQuality
{
	NonAntialiased,
	Faster,
	Better
}
