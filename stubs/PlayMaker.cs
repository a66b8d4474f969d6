// Stand-in for PlayMaker (HutongGames): PlayMakerFSM, a small working state machine of named states, each a list of
// FsmStateActions and event -> state transitions. The layout (the PlayMaker editor's part) is built in code with
// AddState / AddTransition / AddGlobalTransition; the first state added is entered on Start.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    readonly Fsm fsm = new Fsm();

    public Fsm Fsm { get { return fsm; } }

    public string ActiveStateName { get { return fsm.ActiveState == null ? "" : fsm.ActiveState.Name; } }

    public void AddState(string name, params FsmStateAction[] actions)
    {
        fsm.AddState(name, actions);
    }

    public void AddTransition(string fromState, string eventName, string toState)
    {
        fsm.GetState(fromState).Transitions[eventName] = toState;
    }

    public void AddGlobalTransition(string eventName, string toState)
    {
        fsm.GlobalTransitions[eventName] = toState;
    }

    public void SendEvent(string eventName)
    {
        fsm.Event(eventName);
    }

    void Start()
    {
        fsm.Start();
    }

    void Update()
    {
        fsm.Update();
    }
}

namespace HutongGames.PlayMaker
{
    public class FsmState
    {
        public readonly string Name;
        public readonly FsmStateAction[] Actions;
        public readonly Dictionary<string, string> Transitions = new Dictionary<string, string>();

        public FsmState(string name, FsmStateAction[] actions)
        {
            Name = name;
            Actions = actions;
        }
    }

    public class Fsm
    {
        public const string FinishedEvent = "FINISHED";
        readonly List<FsmState> states = new List<FsmState>();
        internal readonly Dictionary<string, string> GlobalTransitions = new Dictionary<string, string>();
        bool busy;
        FsmState pending;

        public FsmState ActiveState { get; private set; }

        internal void AddState(string name, FsmStateAction[] actions)
        {
            foreach (FsmStateAction action in actions)
            {
                action.Fsm = this;
            }
            states.Add(new FsmState(name, actions));
        }

        internal FsmState GetState(string name)
        {
            FsmState state = states.Find(s => s.Name == name);
            if (state == null) throw new KeyNotFoundException("No FSM state named " + name);
            return state;
        }

        internal void Start()
        {
            if (ActiveState == null && states.Count > 0) Enter(states[0]);
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (!FsmEvent.IsNullOrEmpty(fsmEvent)) Event(fsmEvent.Name);
        }

        // Leaves the active state through the matching transition (its own first, then a global one);
        // an event with no transition is ignored. Sent from inside an action, the switch happens when it returns.
        internal void Event(string eventName)
        {
            if (ActiveState == null || string.IsNullOrEmpty(eventName)) return;
            string target;
            if (!ActiveState.Transitions.TryGetValue(eventName, out target) && !GlobalTransitions.TryGetValue(eventName, out target)) return;
            FsmState next = GetState(target);
            if (busy) pending = next;
            else Enter(next);
        }

        void Enter(FsmState state)
        {
            for (int switches = 0; state != null; switches++)
            {
                if (switches > 1000)
                {
                    Debug.LogError("FSM: too many state switches in one frame, stopped at " + state.Name);
                    return;
                }
                ActiveState = state;
                foreach (FsmStateAction action in state.Actions) action.Finished = false;
                busy = true;
                foreach (FsmStateAction action in state.Actions)
                {
                    action.OnEnter();
                    if (pending != null) break;
                }
                busy = false;
                state = TakePending();
            }
        }

        // A state whose actions have all finished sends FINISHED.
        FsmState TakePending()
        {
            FsmState next = pending;
            pending = null;
            if (next == null && ActiveState != null && System.Array.TrueForAll(ActiveState.Actions, a => a.Finished))
            {
                string target;
                if (ActiveState.Transitions.TryGetValue(FinishedEvent, out target)) next = GetState(target);
            }
            return next;
        }

        internal void Update()
        {
            if (ActiveState == null) return;
            bool anyRunning = false;
            busy = true;
            foreach (FsmStateAction action in ActiveState.Actions)
            {
                if (action.Finished) continue;
                anyRunning = true;
                action.OnUpdate();
                if (pending != null) break;
            }
            busy = false;
            if (anyRunning || pending != null) Enter(TakePending());
        }
    }

    /// <summary>
    /// Only OnEnter and OnUpdate are ever called in this stub. PlayMaker also calls OnExit when a
    /// state is left, plus OnFixedUpdate, OnLateUpdate and OnGUI.
    /// </summary>
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; internal set; }
        public bool Finished { get; internal set; }

        /// <summary>
        /// Reset and ErrorCheck are never called in this stub. PlayMaker calls them from its
        /// editor, to set an action's defaults and to flag setup errors.
        /// </summary>
        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual string ErrorCheck() { return string.Empty; }

        public void Finish()
        {
            Finished = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }
    }
}
