// Stand-in for the Unity engine: Animator with clips given by the host, AudioSource, SpriteRenderer.
// Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    // Holds the "State" integer. While the state's clip plays, its events are sent by name to the
    // scripts on this object as scaled time passes; clips loop.
    public class Animator : Behaviour
    {
        // The clips are assets that are missing: the host gives them per state.
        public Dictionary<int, AnimationClip> clips = new Dictionary<int, AnimationClip>();
        int state;
        float time;

        public void SetInteger(string name, int value)
        {
            if (value == state) return;
            state = value;
            time = 0;
        }

        public int GetInteger(string name) => state;

        internal void Tick(float dt)
        {
            if (dt <= 0 || !clips.TryGetValue(state, out var clip)) return;
            int playing = state;
            float from = time, to = time + dt;
            while (true)
            {
                foreach (var e in clip.events)
                    if (e.time >= from && e.time < to && e.time < clip.length)
                    {
                        Engine.Send(gameObject, e.functionName, e.intParameter);
                        if (state != playing) return;
                    }
                if (to < clip.length)
                {
                    time = to;
                    return;
                }
                to -= clip.length;
                from = 0;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        // From Play until Stop.
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Behaviour
    {
    }
}
