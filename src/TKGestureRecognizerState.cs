/*
 * States a gesture recognizer can report, from possible through recognized.
 */
using UnityEngine;


public enum TKGestureRecognizerState
{
	Possible,
	Began,
	FailedOrEnded,
	RecognizedAndStillRecognizing,
	Recognized
}
