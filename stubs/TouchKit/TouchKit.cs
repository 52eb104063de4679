// Stand-in for TouchKit, the touch-gesture plug-in (the phone's touch screen is a device):
// the scripts add pan and pinch recognizers, and the host feeds a pan or a pinch, which
// raises the recognizers' gestureRecognizedEvent.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class TKAbstractGestureRecognizer
{
    public uint zIndex;
}

public class TKPanRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKPanRecognizer> gestureRecognizedEvent;
    readonly float minimumDistance;
    int fingers;
    public Vector2 deltaTranslation;

    public TKPanRecognizer(float minPanDistance = 0.5f) { minimumDistance = minPanDistance; }
    public int numberOfFingers() { return fingers; }

    internal void Feed(Vector2 delta, int touches)
    {
        if (Math.Abs(delta.x) + Math.Abs(delta.y) < minimumDistance) return;
        deltaTranslation = delta;
        fingers = touches;
        if (gestureRecognizedEvent != null) gestureRecognizedEvent(this);
    }
}

public class TKPinchRecognizer : TKAbstractGestureRecognizer
{
    public event Action<TKPinchRecognizer> gestureRecognizedEvent;
    public float deltaScale;

    internal void Feed(float delta)
    {
        deltaScale = delta;
        if (gestureRecognizedEvent != null) gestureRecognizedEvent(this);
    }
}

public static class TouchKit
{
    static readonly List<TKAbstractGestureRecognizer> recognizers = new List<TKAbstractGestureRecognizer>();

    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer) { recognizers.Add(recognizer); }
    public static void removeAllGestureRecognizers() { recognizers.Clear(); }

    // The host's touch screen: a drag by delta with a number of fingers, or a pinch.
    public static void Pan(Vector2 delta, int fingers)
    {
        foreach (TKAbstractGestureRecognizer r in recognizers.ToArray())
            if (r is TKPanRecognizer) ((TKPanRecognizer)r).Feed(delta, fingers);
    }
    public static void Pinch(float deltaScale)
    {
        foreach (TKAbstractGestureRecognizer r in recognizers.ToArray())
            if (r is TKPinchRecognizer) ((TKPinchRecognizer)r).Feed(deltaScale);
    }
}
