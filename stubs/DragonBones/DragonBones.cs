// Stand-in for DragonBones' Unity runtime: UnityArmatureComponent plays named clips in game time
// (1 s each unless SetClipLength says otherwise) and sends "complete" to its listeners after a
// clip's play times are over. Slots only keep their display settings; nothing is drawn. Written
// for this project from its callers; not DragonBones' code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public enum AnimationFadeOutMode { None, SameLayer, SameGroup, SameLayerAndGroup, All, Single }

    public class EventObject
    {
        public const string COMPLETE = "complete";
        public string type;
        public AnimationState animationState;
    }

    public class AnimationState
    {
        public string name;
        public float totalTime;
        public bool resetToPose = true;
        internal int playTimes;
        internal float time;
        internal bool playing;

        public bool isPlaying => playing;
        public void Stop() => playing = false;
    }

    /// DragonBones' bone transform, only declared: its name is UnityEngine's too.
    public class Transform { }

    public class Slot
    {
        public int displayIndex;
        public string displayController;
    }

    public class Armature
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Slot GetSlot(string name)
        {
            // Any name gives a slot, made on first use; DragonBones returns null for a slot the
            // armature does not have.
            if (!slots.TryGetValue(name, out Slot s)) slots[name] = s = new Slot();
            return s;
        }
    }

    /// What UnityArmatureComponent.animation returns; DragonBones, like UnityEngine, names it Animation.
    public class Animation
    {
        readonly UnityArmatureComponent owner;
        AnimationState state;
        string printedName;
        int printedFrame = -9;

        public float timeScale = 1;

        internal Animation(UnityArmatureComponent owner) { this.owner = owner; }

        public bool isPlaying => state != null && state.playing;

        /// <summary>
        /// Only one state is kept and each call replaces it; DragonBones can keep several states
        /// playing at once.
        /// </summary>
        AnimationState Set(string name, float progress, bool playing, int playTimes)
        {
            state = new AnimationState { name = name, totalTime = owner.ClipLength(name), playTimes = playTimes, playing = playing };
            state.time = progress * state.totalTime;
            return state;
        }

        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            string name = animationName ?? state?.name;
            if (name != printedName || Engine.FrameCount - printedFrame > 1)
                Engine.Print("[armature] " + Engine.PathOf(owner.gameObject) + ": " + name + (playTimes == 0 ? " (loop)" : ""));
            printedName = name;
            printedFrame = Engine.FrameCount;
            // A playTimes of -1 becomes 0, so the clip loops until stopped; DragonBones instead
            // takes -1 to mean the play count stored in the clip's data.
            return Set(name, 0, true, playTimes < 0 ? 0 : playTimes);
        }

        /// <summary>
        /// Fade time, layer, group and fade-out mode are ignored and the clip starts at once;
        /// DragonBones fades the new state in over fadeInTime and can keep states on other layers.
        /// </summary>
        public AnimationState FadeIn(string animationName, float fadeInTime = -1, int playTimes = -1, int layer = 0,
            string group = null, AnimationFadeOutMode fadeOutMode = AnimationFadeOutMode.SameLayerAndGroup) =>
            Play(animationName, playTimes);

        public void Stop(string animationName = null)
        {
            if (state != null && (animationName == null || animationName == state.name)) state.playing = false;
        }

        public AnimationState GotoAndStopByProgress(string animationName, float progress = 0) => Set(animationName, progress, false, 1);

        public AnimationState GotoAndStopByTime(string animationName, float time = 0)
        {
            Set(animationName, 0, false, 1).time = time;
            return state;
        }

        public AnimationState GotoAndPlayByProgress(string animationName, float progress = 0, int playTimes = -1) =>
            Set(animationName, progress, true, playTimes < 0 ? 0 : playTimes);

        internal void Advance(float dt)
        {
            AnimationState s = state;
            if (s == null || !s.playing) return;
            s.time += dt * timeScale;
            if (s.playTimes <= 0 || s.time < s.totalTime * s.playTimes - 1e-4f) return;
            s.playing = false;
            owner.Dispatch(EventObject.COMPLETE, s);
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public int sortingOrder;
        List<string> clipNames = new List<string>();
        List<float> clipLengths = new List<float>();
        [NonSerialized] Animation _animation;
        [NonSerialized] Armature _armature;
        [NonSerialized] readonly Dictionary<string, List<ListenerDelegate<EventObject>>> listeners =
            new Dictionary<string, List<ListenerDelegate<EventObject>>>();

        public Animation animation => _animation ?? (_animation = new Animation(this));
        public Armature armature => _armature ?? (_armature = new Armature());

        /// Sets how long one play of a clip lasts; clips are 1 s long otherwise.
        public void SetClipLength(string clip, float seconds)
        {
            clipNames.Add(clip);
            clipLengths.Add(seconds);
        }

        internal float ClipLength(string clip)
        {
            int i = clipNames.LastIndexOf(clip);
            return i < 0 ? 1 : clipLengths[i];
        }

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (!listeners.TryGetValue(type, out var list)) listeners[type] = list = new List<ListenerDelegate<EventObject>>();
            if (!list.Contains(listener)) list.Add(listener);
        }

        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener) => AddEventListener(type, listener);

        public void RemoveEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (listeners.TryGetValue(type, out var list)) list.Remove(listener);
        }

        internal void Dispatch(string type, AnimationState state)
        {
            if (!listeners.TryGetValue(type, out var list)) return;
            var evt = new EventObject { type = type, animationState = state };
            foreach (ListenerDelegate<EventObject> l in list.ToArray())
                if (list.Contains(l)) Engine.Guard(() => l(type, evt));
        }

        void Update() => animation.Advance(Time.deltaTime);
    }
}
