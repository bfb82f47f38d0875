using System.Collections.Generic;
using UnityEngine;

namespace DORVOZA.CCHalf.Util
{
    /// <summary>
    /// Named cool-downs: a state is done when its span has passed since it was last found done
    /// (or since AddState); finding it done starts the next span.
    /// </summary>
    public class CSStateManager : CSSingleton<CSStateManager>
    {
        private class State
        {
            public float span;
            public float doneTime;
        }

        private Dictionary<string, State> states = new Dictionary<string, State>();

        /// <summary>
        /// A new state is done at once; adding it again only changes its span.
        /// </summary>
        public void AddState(string name, float span)
        {
            State state;
            if (!states.TryGetValue(name, out state))
            {
                state = new State();
                state.doneTime = Time.time;
                states.Add(name, state);
            }
            state.span = span;
        }

        /// <summary>
        /// A name never added has nothing to wait for and is always done.
        /// </summary>
        public bool IsStateDone(string name)
        {
            State state;
            if (!states.TryGetValue(name, out state))
                return true;
            if (Time.time < state.doneTime)
                return false;
            state.doneTime = Time.time + state.span;
            return true;
        }
    }
}
