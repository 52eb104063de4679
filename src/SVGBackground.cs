/*
 * Choices for SVG background rendering: screen orientation, meet-or-slice fitting and which axis
 * to scale along.
 */
using UnityEngine;


public enum SSHOrientation
{
	portrait = 0,
	landscape = 1
}


public enum SVGMeetOrSlice{
	Meet,
	Slice
}


public enum SVGBackgroundScaleType{
	Horizontal,
	Vertical
}
