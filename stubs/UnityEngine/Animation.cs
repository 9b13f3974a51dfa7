// Stand-in for Unity's Animation (UnityEngine): plain engine for running the scripts without Unity.
// State only: which clip plays and its speed; nothing moves.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        int statesOwner;

        // The stand-in's own: the clip playing ("" when none).
        public string playing { get; private set; } = "";

        // A clip's state; a name not seen before is added (the scene's clips are not known here).
        public AnimationState this[string name]
        {
            get
            {
                List<AnimationState> list = States;
                foreach (AnimationState s in list)
                    if (s.name == name) return s;
                AnimationState added = new AnimationState(name);
                list.Add(added);
                return added;
            }
        }

        public bool IsPlaying(string name) { return playing == name; }

        // Plays the default clip: the first one known.
        public bool Play()
        {
            if (States.Count == 0) return false;
            playing = States[0].name;
            return true;
        }
        public bool Play(string animation) { playing = this[animation].name; return true; }
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { playing = ""; }

        // A copy made field by field (Instantiate) gets its own states.
        List<AnimationState> States
        {
            get
            {
                int me = RuntimeHelpers.GetHashCode(this);
                if (statesOwner != me)
                {
                    List<AnimationState> own = new List<AnimationState>();
                    if (states != null) foreach (AnimationState s in states) own.Add(s.Copy());
                    states = own;
                    statesOwner = me;
                }
                return states;
            }
        }
    }
}
