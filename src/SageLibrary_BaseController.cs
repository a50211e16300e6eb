/*
 * Drives legacy Animation clips through a set of small state machines described by tables. The
 * public Trigger_, Force_, Start_ and Stop_ methods route into Trigger, StartMachine and
 * StopMachine, and every change of state goes through Enter. Enter runs the old state's exit
 * callback, records the new state and hands its clip to Play, which sets layer and wrap mode and
 * then cross-fades. Update is the only place that changes states without an outside call, reading
 * the public parameters that other components set. Callbacks are stored under the key machine
 * name, slash, state name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sage
{
    /// <summary>
    /// Animation controller base. Five state machines ("Base", "UseBat", "UseSling", "UseObj",
    /// "Defense"), each on its own animation layer, are in one state at a time and play that
    /// state's clip on animationTarget. Base always runs; the others run between their Start_ and
    /// Stop_ calls. Triggers and Force_ calls change state, a Once state moves on when its clip has
    /// played (a blow at once when a combo hit is queued), and speed moves Base between idle and run. Each frame the current state of every
    /// running machine gets its updated delegate; a state that is left gets its exited delegate.
    /// </summary>
    public class SageLibrary_BaseController : MonoBehaviour
    {
        /// <summary>
        /// IsStateMachineActive needs one of these names: with any other, GetMachine returns null
        /// and reading Active throws NullReferenceException. A callback set under another name is
        /// stored but never called, since Update and Exit only build keys from these names.
        /// </summary>
        private const string Base = "Base", UseBat = "UseBat", UseSling = "UseSling", UseObj = "UseObj", Defense = "Defense";

        /// <summary>
        /// Loop stays until a trigger, a Force_ call or locomotion changes it. Update leaves a Once
        /// state when its clip stops playing. Hold plays with ClampForever and, not being Once, is
        /// never left by Update.
        /// </summary>
        private enum E_Mode { Loop, Once, Hold }

        private class StateInfo
        {
            public string Clip;
            public E_Mode Mode;
            public StateInfo(string clip, E_Mode mode) { Clip = clip; Mode = mode; }
        }

        private class Machine
        {
            /// <summary>
            /// State is the current state name and Clip the clip actually playing; the two differ
            /// from the table only in RunState, where RunClip picks the clip. Return is the last
            /// Loop state entered on Base, the target when a Base Once state ends.
            /// </summary>
            public string Name, Default, State, Clip, Return;
            public int Layer;
            public bool Active;
        }

        /// <summary>
        /// Every state that is entered must be a key here: Update, Enter and Play index it
        /// directly, so an unknown state throws KeyNotFoundException. The clip listed for RunState
        /// is not used, as Enter asks RunClip instead.
        /// </summary>
        private static readonly Dictionary<string, StateInfo> States = new Dictionary<string, StateInfo>
        {
            { AnimName.IdleState, new StateInfo(AnimName.Idle, E_Mode.Loop) },
            { AnimName.AttackIdle, new StateInfo("AttackIdle", E_Mode.Loop) },
            { AnimName.RunState, new StateInfo(AnimName.Run, E_Mode.Loop) },
            { AnimName.BasketballState, new StateInfo("Basketball", E_Mode.Loop) },
            { AnimName.Attack0State, new StateInfo("Attack0", E_Mode.Once) },
            { AnimName.Attack1State, new StateInfo("Attack1", E_Mode.Once) },
            { AnimName.Attack2State, new StateInfo("Attack2", E_Mode.Once) },
            { AnimName.ThumpState, new StateInfo("Thump", E_Mode.Once) },
            { AnimName.InjuryState, new StateInfo("Injury", E_Mode.Once) },
            { AnimName.HitLeftState, new StateInfo("HitLeft", E_Mode.Once) },
            { AnimName.HitRightState, new StateInfo("HitRight", E_Mode.Once) },
            { AnimName.RestState, new StateInfo("Rest", E_Mode.Once) },
            { AnimName.JumpState, new StateInfo("Jump", E_Mode.Once) },
            { AnimName.KissState, new StateInfo("Kiss", E_Mode.Once) },
            { AnimName.HelloState, new StateInfo("Hello", E_Mode.Once) },
            { AnimName.ProvokeState, new StateInfo("Provoke", E_Mode.Once) },
            { AnimName.ThreatState, new StateInfo("Threat", E_Mode.Once) },
            { AnimName.AfraidState, new StateInfo("Afraid", E_Mode.Once) },
            { AnimName.TalkState, new StateInfo("Talk", E_Mode.Once) },
            { AnimName.HappyState, new StateInfo("Happy", E_Mode.Once) },
            { AnimName.PickState, new StateInfo("Pick", E_Mode.Once) },
            { AnimName.ThrowState, new StateInfo("Throw", E_Mode.Once) },
            { AnimName.BasketThrowState, new StateInfo("BasketThrow", E_Mode.Once) },
            { AnimName.DodgeLeftState, new StateInfo("DodgeLeft", E_Mode.Once) },
            { AnimName.DodgeRightState, new StateInfo("DodgeRight", E_Mode.Once) },
            { AnimName.DeathState, new StateInfo("Death", E_Mode.Hold) },
            { AnimName.BatState, new StateInfo("Bat", E_Mode.Loop) },
            { AnimName.SlingAimState, new StateInfo("SlingAim", E_Mode.Loop) },
            { AnimName.SlingShotState, new StateInfo("SlingShot", E_Mode.Once) },
            { AnimName.ObjAimState, new StateInfo("ObjAim", E_Mode.Loop) },
            { AnimName.ObjShotState, new StateInfo("ObjShot", E_Mode.Once) },
            { AnimName.DefenseState, new StateInfo("Defense", E_Mode.Loop) },
            { AnimName.DefenseHitState, new StateInfo("DefenseHit", E_Mode.Once) },
        };

        public Animation animationTarget;

        // Parameters the states read: speed 0, 0.2, 0.9 or 1.5 picks idle, walk, run or fast run;
        // boxing is the queued combo hit (1 or 2); boxingTime above 0 keeps the fighting stance.
        [NonSerialized] public float speed;
        [NonSerialized] public float runDir = 0.5f;
        [NonSerialized] public float walkDir = 0.5f;
        [NonSerialized] public float boxing;
        [NonSerialized] public float boxingTime = -1f;
        [NonSerialized] public float restTime;

        /// <summary>
        /// Update walks this array in order, so Base is handled first each frame. Each machine
        /// needs its own layer because CrossFade by default fades out only clips on the same layer,
        /// so an aim or guard clip plays over the base clip instead of replacing it.
        /// </summary>
        private readonly Machine[] m_Machines =
        {
            new Machine { Name = Base, Default = AnimName.IdleState, Layer = 0 },
            new Machine { Name = UseBat, Default = AnimName.BatState, Layer = 1 },
            new Machine { Name = UseSling, Default = AnimName.SlingAimState, Layer = 2 },
            new Machine { Name = UseObj, Default = AnimName.ObjAimState, Layer = 3 },
            new Machine { Name = Defense, Default = AnimName.DefenseState, Layer = 4 },
        };
        /// <summary>
        /// Setting a callback again under the same key replaces the old one, so a state has at most
        /// one update and one exit callback.
        /// </summary>
        private readonly Dictionary<string, Action<float>> m_Updated = new Dictionary<string, Action<float>>();
        private readonly Dictionary<string, Action> m_Exited = new Dictionary<string, Action>();

        protected void Awake()
        {
            // Awake runs before Start, so the target is found before the first clip plays;
            // GetComponentInChildren also checks this object itself.
            if (animationTarget == null)
            {
                animationTarget = GetComponentInChildren<Animation>();
            }
        }

        protected virtual void Start()
        {
            // Base starts in IdleState with no fade, which also makes IdleState its Return. A
            // subclass overriding Start must call this, or Base stays inactive, its triggers do
            // nothing and Update skips it.
            StartMachine(Base, 0f);
        }

        protected void Update()
        {
            foreach (Machine m in m_Machines)
            {
                if (!m.Active)
                {
                    continue;
                }
                if (m.Name == Base)
                {
                    UpdateLocomotion(m);
                }
                // A combo hit queued by the blow's update goes on at once, as the boxing parameter
                // moves it; other Once states when their clip has played.
                if (m.State == AnimName.Attack0State && boxing >= 1f || m.State == AnimName.Attack1State && boxing >= 2f
                    || States[m.State].Mode == E_Mode.Once && !animationTarget.IsPlaying(m.Clip))
                {
                    // Example: in Attack0 with boxing at 1, Base moves to Attack1 at once, even
                    // mid-clip; with boxing at 0 it waits for the clip to stop and then goes to
                    // AttackIdle.
                    Enter(m, NextState(m), 0.2f);
                }
                // The callback is looked up after any change this frame, so a state just entered
                // gets its first update on the same frame. A callback that raises boxing during
                // Attack0 is seen by the check above on the next frame.
                Action<float> updated;
                if (m_Updated.TryGetValue(m.Name + "/" + m.State, out updated))
                {
                    updated(Time.deltaTime);
                }
            }
        }

        public void SetStateUpdatedDelegate(string stateMachine, string state, Action<float> updated)
        {
            // Called each frame in which the machine is active and in that state, with
            // Time.deltaTime.
            m_Updated[stateMachine + "/" + state] = updated;
        }

        public void SetStateExitedDelegate(string stateMachine, string state, Action exited)
        {
            // Called when the machine leaves that state: on any Enter, including one that
            // re-enters the same state, and on StopMachine. A clip change inside RunState goes
            // through Play only, so it does not call this.
            m_Exited[stateMachine + "/" + state] = exited;
        }

        public bool IsStateMachineActive(string stateMachine)
        {
            return GetMachine(stateMachine).Active;
        }

        public string Get_BaseSM_CurrentState()
        {
            // Gives the state, not the clip: while running this is RunState whichever run clip is
            // playing.
            return GetMachine(Base).State;
        }

        /// <summary>
        /// Force_ calls go straight to Enter with the caller's fade, skipping the Active check that
        /// Trigger makes.
        /// </summary>
        public void Force_BaseSM_IdleState(float fade) { Enter(GetMachine(Base), AnimName.IdleState, fade); }
        public void Force_BaseSM_AttackIdleState(float fade) { Enter(GetMachine(Base), AnimName.AttackIdle, fade); }

        /// <summary>
        /// Triggers use a fixed 0.1 fade and act only while their machine is active; a trigger for
        /// the current state enters it again and calls its exit callback.
        /// </summary>
        public void Trigger_Attack() { Trigger(Base, AnimName.Attack0State); }
        public void Trigger_Thump() { Trigger(Base, AnimName.ThumpState); }
        /// <summary>
        /// Enters RunState, whose clip RunClip picks; with speed at 0, the next Update moves Base
        /// back to AttackIdle or IdleState, depending on boxingTime.
        /// </summary>
        public void Trigger_BoxingWalk() { Trigger(Base, AnimName.RunState); }
        public void Trigger_Injury() { Trigger(Base, AnimName.InjuryState); }
        public void Trigger_HitLeft() { Trigger(Base, AnimName.HitLeftState); }
        public void Trigger_HitRight() { Trigger(Base, AnimName.HitRightState); }
        public void Trigger_Rest() { Trigger(Base, AnimName.RestState); }
        public void Trigger_Jump() { Trigger(Base, AnimName.JumpState); }
        public void Trigger_Kiss() { Trigger(Base, AnimName.KissState); }
        public void Trigger_Hello() { Trigger(Base, AnimName.HelloState); }
        public void Trigger_Provoke() { Trigger(Base, AnimName.ProvokeState); }
        public void Trigger_Threat() { Trigger(Base, AnimName.ThreatState); }
        public void Trigger_Afraid() { Trigger(Base, AnimName.AfraidState); }
        public void Trigger_Talk() { Trigger(Base, AnimName.TalkState); }
        public void Trigger_Happy() { Trigger(Base, AnimName.HappyState); }
        public void Trigger_Pick() { Trigger(Base, AnimName.PickState); }
        public void Trigger_Throw() { Trigger(Base, AnimName.ThrowState); }
        public void Trigger_Basketball() { Trigger(Base, AnimName.BasketballState); }
        public void Trigger_BasketThrow() { Trigger(Base, AnimName.BasketThrowState); }
        public void Trigger_DodgeLeft() { Trigger(Base, AnimName.DodgeLeftState); }
        public void Trigger_DodgeRight() { Trigger(Base, AnimName.DodgeRightState); }
        /// <summary>
        /// Death is a Hold state that UpdateLocomotion ignores, so Base stays in it until a Force_
        /// call or another trigger enters a different state.
        /// </summary>
        public void Trigger_Death() { Trigger(Base, AnimName.DeathState); }
        public void Trigger_SlingShot() { Trigger(UseSling, AnimName.SlingShotState); }
        public void Trigger_ObjShot() { Trigger(UseObj, AnimName.ObjShotState); }
        public void Trigger_DefenseHit() { Trigger(Defense, AnimName.DefenseHitState); }

        /// <summary>
        /// Starting an active machine or stopping an inactive one does nothing; each start enters
        /// the machine's default state again.
        /// </summary>
        public void Start_UseBatSM(float fade) { StartMachine(UseBat, fade); }
        public void Stop_UseBatSM(float fade) { StopMachine(UseBat); }
        public void Start_UseSlingSM(float fade) { StartMachine(UseSling, fade); }
        public void Stop_UseSlingSM(float fade) { StopMachine(UseSling); }
        public bool Is_UseSlingSM_Active() { return IsStateMachineActive(UseSling); }
        public void Start_UseObjSM(float fade) { StartMachine(UseObj, fade); }
        public void Stop_UseObjSM(float fade) { StopMachine(UseObj); }
        public bool Is_UseObjSM_Active() { return IsStateMachineActive(UseObj); }
        public void Start_DefenseSM(float fade) { StartMachine(Defense, fade); }
        public void Stop_DefenseSM(float fade) { StopMachine(Defense); }

        private Machine GetMachine(string name)
        {
            return Array.Find(m_Machines, m => m.Name == name);
        }

        private void Trigger(string stateMachine, string state)
        {
            Machine m = GetMachine(stateMachine);
            if (m.Active)
            {
                Enter(m, state, 0.1f);
            }
        }

        private void StartMachine(string stateMachine, float fade)
        {
            Machine m = GetMachine(stateMachine);
            if (!m.Active)
            {
                m.Active = true;
                Enter(m, m.Default, fade);
            }
        }

        private void StopMachine(string stateMachine)
        {
            Machine m = GetMachine(stateMachine);
            if (m.Active)
            {
                Exit(m);
                // Only the machine's current clip is disabled, so it stops adding to the pose and
                // the lower layers show again.
                AnimationState clip = animationTarget[m.Clip];
                if (clip != null)
                {
                    clip.enabled = false;
                }
                m.Active = false;
            }
        }

        /// <summary>
        /// Base moves from idle to run when speed rises above 0 and back when it falls to 0; while
        /// running the clip follows speed.
        /// </summary>
        private void UpdateLocomotion(Machine m)
        {
            // Any other Base state, such as a Once action, Death or Basketball, is left alone, so
            // a change of speed never cuts an action short.
            if (m.State != AnimName.IdleState && m.State != AnimName.AttackIdle && m.State != AnimName.RunState)
            {
                return;
            }
            if (speed > 0f)
            {
                if (m.State != AnimName.RunState)
                {
                    // Entering RunState picks the clip for the current speed by itself.
                    Enter(m, AnimName.RunState, 0.2f);
                }
                else if (m.Clip != RunClip())
                {
                    // A change of pace stays in RunState and only cross-fades the clip, so no exit
                    // callback runs. For example, speed rising from 0.2 to 1.5 swaps Walk for
                    // RunFast.
                    Play(m, RunClip(), 0.2f);
                }
            }
            else if (m.State == AnimName.RunState)
            {
                Enter(m, boxingTime > 0f ? AnimName.AttackIdle : AnimName.IdleState, 0.2f);
            }
        }

        private string RunClip()
        {
            // Boundaries are inclusive: 0.2 gives Walk, or BoxingWalk while boxingTime is above 0;
            // 0.9 gives Run; anything above gives RunFast.
            if (speed <= 0.2f)
            {
                return boxingTime > 0f ? AnimName.BoxingWalk : AnimName.Walk;
            }
            return speed <= 0.9f ? AnimName.Run : AnimName.RunFast;
        }

        /// <summary>
        /// Where a Once state goes when it ends: the next combo hit while one is queued, the stance
        /// after an attack, the aim or guard of its machine, and otherwise the last looping Base
        /// state.
        /// </summary>
        private string NextState(Machine m)
        {
            switch (m.State)
            {
                case AnimName.Attack0State:
                    return boxing >= 1f ? AnimName.Attack1State : AnimName.AttackIdle;
                case AnimName.Attack1State:
                    return boxing >= 2f ? AnimName.Attack2State : AnimName.AttackIdle;
                case AnimName.Attack2State:
                case AnimName.ThumpState:
                    return AnimName.AttackIdle;
            }
            // Example: while running, Trigger_Jump plays Jump but Return stays RunState, so when
            // Jump ends Base runs again and UpdateLocomotion then settles it by speed.
            return m.Name == Base ? m.Return : m.Default;
        }

        private void Enter(Machine m, string state, float fade)
        {
            Exit(m);
            m.State = state;
            // Only Loop states on Base become the return target; Once actions and Death never do.
            if (m.Name == Base && States[state].Mode == E_Mode.Loop)
            {
                m.Return = state;
            }
            Play(m, state == AnimName.RunState ? RunClip() : States[state].Clip, fade);
        }

        private void Exit(Machine m)
        {
            Action exited;
            if (m.State != null && m_Exited.TryGetValue(m.Name + "/" + m.State, out exited))
            {
                exited();
            }
        }

        private void Play(Machine m, string clip, float fade)
        {
            m.Clip = clip;
            // For a clip name the Animation lacks, indexing gives null and the layer and wrap mode
            // are skipped.
            AnimationState state = animationTarget[clip];
            if (state != null)
            {
                // The wrap mode comes from the state, not the clip, so a clip picked by RunClip
                // loops because RunState is a Loop state.
                E_Mode mode = States[m.State].Mode;
                state.layer = m.Layer;
                state.wrapMode = mode == E_Mode.Loop ? WrapMode.Loop : mode == E_Mode.Hold ? WrapMode.ClampForever : WrapMode.Once;
            }
            // Fades this clip in over fade seconds and, by default, fades out the other clips on
            // the same layer, which is what ends the machine's previous clip.
            animationTarget.CrossFade(clip, fade);
        }
    }
}
