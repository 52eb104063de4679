// Stand-in for Vuforia, the camera's image-target tracker (a device). Targets are components
// with a name and a status; the host reports that a target is found or lost through
// TrackableBehaviour.Report, which sets its status and notifies the registered handlers, as
// the tracker would. The state manager lists the targets that are tracked now.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, UNKNOWN, UNDEFINED, DETECTED, TRACKED, EXTENDED_TRACKED }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        public string mTrackableName = string.Empty;

        public string TrackableName { get { return mTrackableName; } }
        public Status CurrentStatus { get; private set; } = Status.NOT_FOUND;

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

        // The camera sees (TRACKED) or loses (NOT_FOUND) this target; a disabled target is not
        // tracked, as in Vuforia.
        public void Report(Status newStatus)
        {
            if (!isActiveAndEnabled) return;
            Status previous = CurrentStatus;
            CurrentStatus = newStatus;
            foreach (ITrackableEventHandler h in handlers.ToArray()) h.OnTrackableStateChanged(previous, newStatus);
        }

        internal bool Tracked
        {
            get { return isActiveAndEnabled && (CurrentStatus == Status.DETECTED || CurrentStatus == Status.TRACKED || CurrentStatus == Status.EXTENDED_TRACKED); }
        }
    }

    public class ImageTargetBehaviour : TrackableBehaviour { }
    public class MarkerBehaviour : TrackableBehaviour { }
    public class MultiTargetBehaviour : TrackableBehaviour { }
    public class ObjectTargetBehaviour : TrackableBehaviour { }

    public class StateManager
    {
        public IEnumerable<TrackableBehaviour> GetActiveTrackableBehaviours()
        {
            return Engine.FindAll<TrackableBehaviour>().Where(t => t.Tracked).ToList();
        }
    }

    public class TrackerManager
    {
        public static readonly TrackerManager Instance = new TrackerManager();
        readonly StateManager stateManager = new StateManager();
        public StateManager GetStateManager() { return stateManager; }
    }

    // The AR camera's behaviour: the host starts or pauses the camera, which calls back.
    public class VuforiaBehaviour
    {
        public static readonly VuforiaBehaviour Instance = new VuforiaBehaviour();
        Action started;
        Action<bool> paused;

        public void RegisterVuforiaStartedCallback(Action callback) { started += callback; }
        public void RegisterOnPauseCallback(Action<bool> callback) { paused += callback; }
        public void UnregisterVuforiaStartedCallback(Action callback) { started -= callback; }
        public void UnregisterOnPauseCallback(Action<bool> callback) { paused -= callback; }
        public void Start() { if (started != null) started(); }
        public void Pause(bool isPaused) { if (paused != null) paused(isPaused); }
        public void Clear() { started = null; paused = null; }
    }
}
