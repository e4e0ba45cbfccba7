/*
 * Routes touch gestures from EasyTouch's static events to callbacks that are registered per action
 * set, and picks the active sets from the current input state. Callers register callbacks with
 * AddAction under an ActionSet and a Touches kind. Setting State marks the manager dirty, and the
 * next gesture rebuilds a merged touch-to-callbacks table from the action sets that
 * InputStateConfig returns for that state. Each EasyTouch handler tags its gesture with a Touches
 * value and passes it to one dispatcher, which runs the merged callbacks in order. Dispose
 * detaches the handlers again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.input.config;
using com.elroria.actionRTS.input.enums;
using Opencoding.Console;

namespace com.elroria.actionRTS.input.impl {
    public class InputManager : IInputManager {
        /// <summary>
        /// Callbacks per action set and touch kind. Init puts an empty inner dictionary under every
        /// ActionSet value, so indexing by any defined action set never misses.
        /// </summary>
        private Dictionary<ActionSet, Dictionary<Touches, List<Action<Gesture>>>>
            actions;

        /// <summary>
        /// Merged table read at dispatch time and built by InvokeState from the current state's
        /// action sets. It holds its own lists, so changes made by AddAction and RemoveAction reach
        /// it only when it is rebuilt.
        /// </summary>
        private Dictionary<Touches, List<Action<Gesture>>> currentStateMappings;

        /// <summary>
        /// Set by SetDirty, and so also by the State setter. While it is true, each gesture
        /// rebuilds currentStateMappings before dispatch.
        /// </summary>
        private bool isDirty;
        private InputManagerState state;

        /// <summary>
        /// InputStateConfig.Init runs first, then the dictionaries are created, and only after that
        /// are handlers attached, so no gesture can reach EasyTouchListener before actions exists.
        /// Until State is assigned, isDirty is false and currentStateMappings stays empty, so
        /// gestures invoke nothing.
        /// </summary>
        public InputManager() {
            InputStateConfig.Init();

            Init();
            RegisterTouches();
        }

        public InputManagerState State {
            get { return state; }
            // Assigning State marks the table dirty, even when the value is unchanged. The rebuild
            // happens on the next gesture, not here.
            set {
                state = value;
                SetDirty();
            }
        }

        /// <summary>
        /// Replaces both dictionaries with new ones, which drops all registered callbacks; Clear
        /// reuses this for that purpose.
        /// </summary>
        private void Init() {
            actions = new Dictionary<ActionSet, Dictionary<Touches, List<Action<Gesture>>>>();
            currentStateMappings = new Dictionary<Touches, List<Action<Gesture>>>();
            // An entry is pre-created for each enum value so that AddAction and InvokeState can
            // index actions[actionSet] directly. An ActionSet value outside the enum would throw
            // KeyNotFoundException there.
            foreach (ActionSet key in Enum.GetValues(typeof (ActionSet))) {
                actions[key] = new Dictionary<Touches, List<Action<Gesture>>>();
            }
        }

        /// <summary>
        /// EasyTouch's events are static, so they keep a reference to this instance and go on
        /// delivering gestures to it until Dispose detaches the handlers.
        /// </summary>
        public void Dispose() {
            UnRegisterTouches();
        }

        /// <summary>
        /// Must list the same event-handler pairs as RegisterTouches. Any pair missing here stays
        /// subscribed after Dispose.
        /// </summary>
        private void UnRegisterTouches() {
            EasyTouch.On_Cancel       -= OnCancel;
            EasyTouch.On_Cancel2Fingers -= OnCancel2Fingers;
            EasyTouch.On_DoubleTap       -= OnDoubleTap;
            EasyTouch.On_DoubleTap2Fingers -= OnDoubleTap2Fingers;
            EasyTouch.On_Drag       -= OnDrag;
            EasyTouch.On_Drag2Fingers -= OnDrag2Fingers;
            EasyTouch.On_DragEnd       -= OnDragEnd;
            EasyTouch.On_DragEnd2Fingers -= OnDragEnd2Fingers;
            EasyTouch.On_DragStart       -= OnDragStart;
            EasyTouch.On_DragStart2Fingers -= OnDragStart2Fingers;
            EasyTouch.On_LongTap       -= OnLongTap;
            EasyTouch.On_LongTap2Fingers -= OnLongTap2Fingers;
            EasyTouch.On_LongTapEnd       -= OnLongTapEnd;
            EasyTouch.On_LongTapEnd2Fingers -= OnLongTapEnd2Fingers;
            EasyTouch.On_LongTapStart       -= OnLongTapStart;
            EasyTouch.On_LongTapStart2Fingers -= OnLongTapStart2Fingers;
            EasyTouch.On_OverUIElement       -= OnOverUiElement;
            EasyTouch.On_UIElementTouchUp       -= OnUiElementTouchUp;
            EasyTouch.On_Pinch       -= OnPinch;
            EasyTouch.On_PinchEnd       -= OnPinchEnd;
            EasyTouch.On_PinchIn       -= OnPinchIn;
            EasyTouch.On_PinchOut       -= OnPinchOut;
            EasyTouch.On_SimpleTap       -= OnSimpleTap;
            EasyTouch.On_SimpleTap2Fingers -= OnSimpleTap2Fingers;
            EasyTouch.On_Swipe       -= OnSwipe;
            EasyTouch.On_Swipe2Fingers -= OnSwipe2Fingers;
            EasyTouch.On_SwipeEnd       -= OnSwipeEnd;
            EasyTouch.On_SwipeEnd2Fingers -= OnSwipeEnd2Fingers;
            EasyTouch.On_SwipeStart       -= OnSwipeStart;
            EasyTouch.On_SwipeStart2Fingers -= OnSwipeStart2Fingers;
            EasyTouch.On_TouchDown       -= OnTouchDown;

            EasyTouch.On_TouchDown2Fingers -= OnTouchDown2Fingers;
            EasyTouch.On_TouchStart       -= OnTouchStart;
            EasyTouch.On_TouchStart2Fingers -= OnTouchStart2Fingers;
            EasyTouch.On_TouchUp       -= OnTouchUp;
            EasyTouch.On_TouchUp2Fingers -= OnTouchUp2Fingers;
            EasyTouch.On_Twist       -= OnTwist;
            EasyTouch.On_TwistEnd -= OnTwistEnd;
        }



        /// <summary>
        /// Each event gets its own handler, because the handler is what tells the dispatcher which
        /// event fired, through the Touches value it passes along.
        /// </summary>
        private void RegisterTouches() {
            EasyTouch.On_Cancel += OnCancel;
            EasyTouch.On_Cancel2Fingers += OnCancel2Fingers;
            EasyTouch.On_DoubleTap += OnDoubleTap;
            EasyTouch.On_DoubleTap2Fingers += OnDoubleTap2Fingers;
            EasyTouch.On_Drag += OnDrag;
            EasyTouch.On_Drag2Fingers += OnDrag2Fingers;
            EasyTouch.On_DragEnd += OnDragEnd;
            EasyTouch.On_DragEnd2Fingers += OnDragEnd2Fingers;
            EasyTouch.On_DragStart += OnDragStart;
            EasyTouch.On_DragStart2Fingers += OnDragStart2Fingers;
            EasyTouch.On_LongTap += OnLongTap;
            EasyTouch.On_LongTap2Fingers += OnLongTap2Fingers;
            EasyTouch.On_LongTapEnd += OnLongTapEnd;
            EasyTouch.On_LongTapEnd2Fingers += OnLongTapEnd2Fingers;
            EasyTouch.On_LongTapStart += OnLongTapStart;
            EasyTouch.On_LongTapStart2Fingers += OnLongTapStart2Fingers;
            EasyTouch.On_OverUIElement += OnOverUiElement;
            EasyTouch.On_UIElementTouchUp += OnUiElementTouchUp;
            EasyTouch.On_Pinch += OnPinch;
            EasyTouch.On_PinchEnd += OnPinchEnd;
            EasyTouch.On_PinchIn += OnPinchIn;
            EasyTouch.On_PinchOut += OnPinchOut;
            EasyTouch.On_SimpleTap += OnSimpleTap;
            EasyTouch.On_SimpleTap2Fingers += OnSimpleTap2Fingers;
            EasyTouch.On_Swipe += OnSwipe;
            EasyTouch.On_Swipe2Fingers += OnSwipe2Fingers;
            EasyTouch.On_SwipeEnd += OnSwipeEnd;
            EasyTouch.On_SwipeEnd2Fingers += OnSwipeEnd2Fingers;
            EasyTouch.On_SwipeStart += OnSwipeStart;
            EasyTouch.On_SwipeStart2Fingers += OnSwipeStart2Fingers;
            EasyTouch.On_TouchDown += OnTouchDown;

            EasyTouch.On_TouchDown2Fingers += OnTouchDown2Fingers;
            EasyTouch.On_TouchStart += OnTouchStart;
            EasyTouch.On_TouchStart2Fingers += OnTouchStart2Fingers;
            EasyTouch.On_TouchUp += OnTouchUp;
            EasyTouch.On_TouchUp2Fingers += OnTouchUp2Fingers;
            EasyTouch.On_Twist += OnTwist;
            EasyTouch.On_TwistEnd += OnTwistEnd;
        }

        /// <summary>
        /// Each handler below only tags the gesture with its matching Touches value. All filtering
        /// and dispatch happen in EasyTouchListener.
        /// </summary>
        private void OnDragEnd2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.DragEnd2Fingers, gesture);
        }

        private void OnDragStart2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.DragStart2Fingers, gesture);
        }

        private void OnDragStart(Gesture gesture) {
            EasyTouchListener(Touches.DragStart, gesture);
        }

        private void OnDragEnd(Gesture gesture) {
            EasyTouchListener(Touches.DragEnd, gesture);
        }

        private void OnDrag2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.Drag2Fingers, gesture);
        }

        private void OnDrag(Gesture gesture) {
            EasyTouchListener(Touches.Drag, gesture);
        }

        private void OnTwistEnd(Gesture gesture) {
            EasyTouchListener(Touches.TwistEnd, gesture);
        }

        private void OnTwist(Gesture gesture) {
            EasyTouchListener(Touches.Twist, gesture);
        }

        private void OnTouchUp2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.TouchUp2Fingers, gesture);
        }

        private void OnTouchUp(Gesture gesture) {
            EasyTouchListener(Touches.TouchUp, gesture);
        }

        private void OnTouchStart2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.TouchStart2Fingers, gesture);
        }

        private void OnTouchStart(Gesture gesture) {
            EasyTouchListener(Touches.TouchStart, gesture);
        }

        private void OnTouchDown2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.TouchDown2Fingers, gesture);
        }

        private void OnTouchDown(Gesture gesture) {
            EasyTouchListener(Touches.TouchDown, gesture);
        }

        private void OnSwipeStart2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.SwipeStart2Fingers, gesture);
        }

        private void OnSwipeStart(Gesture gesture) {
            EasyTouchListener(Touches.SwipeStart, gesture);
        }

        private void OnSwipeEnd2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.SwipeEnd2Fingers, gesture);
        }

        private void OnSwipeEnd(Gesture gesture) {
            EasyTouchListener(Touches.SwipeEnd, gesture);
        }

        private void OnSwipe2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.Swipe2Fingers, gesture);
        }

        private void OnSwipe(Gesture gesture) {
            EasyTouchListener(Touches.Swipe, gesture);
        }

        private void OnSimpleTap2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.SimpleTap2Fingers, gesture);
        }

        private void OnSimpleTap(Gesture gesture) {
            EasyTouchListener(Touches.SimpleTap, gesture);
        }

        private void OnPinchOut(Gesture gesture) {
            EasyTouchListener(Touches.PinchOut, gesture);
        }

        private void OnPinchIn(Gesture gesture) {
            EasyTouchListener(Touches.PinchIn, gesture);
        }

        private void OnPinchEnd(Gesture gesture) {
            EasyTouchListener(Touches.PinchEnd, gesture);
        }

        private void OnPinch(Gesture gesture) {
            EasyTouchListener(Touches.Pinch, gesture);
        }

        private void OnUiElementTouchUp(Gesture gesture) {
            EasyTouchListener(Touches.UiElementTouchUp, gesture);
        }

        private void OnOverUiElement(Gesture gesture) {
            EasyTouchListener(Touches.OverUiElement, gesture);
        }

        private void OnLongTapStart2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.LongTapStart2Fingers, gesture);
        }

        private void OnLongTapStart(Gesture gesture) {
            EasyTouchListener(Touches.LongTapStart, gesture);
        }

        private void OnLongTapEnd2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.LongTapEnd2Fingers, gesture);
        }

        private void OnLongTapEnd(Gesture gesture) {
            EasyTouchListener(Touches.LongTapEnd, gesture);
        }

        private void OnLongTap2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.LongTap2Fingers, gesture);
        }

        private void OnLongTap(Gesture gesture) {
            EasyTouchListener(Touches.LongTap, gesture);
        }

        private void OnDoubleTap2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.DoubleTap2Fingers, gesture);
        }

        private void OnDoubleTap(Gesture gesture) {
            EasyTouchListener(Touches.DoubleTap, gesture);
        }

        private void OnCancel2Fingers(Gesture gesture) {
            EasyTouchListener(Touches.Cancel2Fingers, gesture);
        }

        private void OnCancel(Gesture gesture) {
            EasyTouchListener(Touches.Cancel, gesture);
        }

        /// <summary>
        /// Appends the callback to the list for this set and touch, creating the list on first use.
        /// Adding the same delegate twice stores it twice, so it then runs twice per gesture. The
        /// change reaches dispatch only after the next rebuild in InvokeState.
        /// </summary>
        public void AddAction(ActionSet actionSet, Touches touch, Action<Gesture> action) {
            if (!actions[actionSet].ContainsKey(touch)) {
                actions[actionSet][touch] = new List<Action<Gesture>>();
            }
            actions[actionSet][touch].Add(action);
        }

        /// <summary>
        /// Rebuilds currentStateMappings from the action sets that InputStateConfig returns for the
        /// current state, taking the sets in array order and appending each set's callbacks per
        /// touch kind. Example: with sets [A, B], where A maps SimpleTap to [f] and B maps
        /// SimpleTap to [g] and Drag to [h], the result is SimpleTap → [f, g] and Drag → [h]. A tap
        /// then calls f and then g.
        /// </summary>
        private void InvokeState() {
            ActionSet[] actionSets = InputStateConfig.GetActionSets(state);
            // A fresh dictionary, rather than the old one, means touch kinds from action sets that
            // are no longer active do not remain.
            currentStateMappings = new Dictionary<Touches, List<Action<Gesture>>>();
            for (int j = 0; j < actionSets.Length; j++) {
                ActionSet actionSet = actionSets[j];
                foreach (Touches touch in actions[actionSet].Keys) {
                    List<Action<Gesture>> actionsList = actions[actionSet][touch];
                    if (!currentStateMappings.ContainsKey(touch)) {
                        currentStateMappings[touch] = new List<Action<Gesture>>();
                    }
                    // Concat followed by ToList builds a new list, so the lists stored in actions
                    // are never changed through the merged table.
                    currentStateMappings[touch] =
                        currentStateMappings[touch].Concat(actionsList).ToList();
                }
            }
        }

        /// <summary>
        /// Common sink for all EasyTouch handlers. It drops gestures while the debug console is
        /// visible, rebuilds the merged table when it is dirty, and then calls the callbacks for
        /// this touch kind in list order.
        /// </summary>
        private void EasyTouchListener(Touches touch, Gesture gesture) {
            // While the console is showing, every gesture returns here, so no registered callback
            // receives it.
            if (DebugConsole.IsVisible) {
                return;
            }

            if (isDirty) { //dirty because of state change
                InvokeState();
            }

            List<Action<Gesture>> cur;
            // TryGetValue leaves cur null when the touch kind has no callbacks in the current
            // state, and the check below then skips dispatch.
            currentStateMappings.TryGetValue(touch, out cur);

            if (currentStateMappings.ContainsKey(touch) && cur != null) {
                // Callbacks run synchronously in list order. If one throws, the remaining
                // callbacks for this gesture are skipped.
                for (int j = 0; j < cur.Count; j++) {
                    Action<Gesture> action = cur[j];
                    action.Invoke(gesture);
                }
            }
        }

        /// <summary>
        /// Drops every registered callback and empties the merged table by re-creating both
        /// dictionaries.
        /// </summary>
        public void Clear() {
            Init();
        }

        /// <summary>
        /// AddAction and RemoveAction do not set this flag themselves, so calling SetDirty
        /// afterwards is what makes their changes reach the next gesture.
        /// </summary>
        public void SetDirty() {
            isDirty = true;
        }

        /// <summary>
        /// Removes the first matching occurrence of the delegate, so a delegate added twice needs
        /// two calls. If the set, the touch or the delegate is missing, nothing changes.
        /// </summary>
        public void RemoveAction(ActionSet actionSet, Touches touch, Action<Gesture> action) {
            if (actions.ContainsKey(actionSet) && actions[actionSet].ContainsKey(touch) &&
                actions[actionSet][touch].Contains(action)) {
                actions[actionSet][touch].Remove(action);
            }
        }
    }
}
