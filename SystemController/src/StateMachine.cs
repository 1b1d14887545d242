/*
 * Runs a polled state machine in which each state is a handler registered with Add_State under a
 * ushort ID. Each ProcessStates call takes one queued event, or a Run event when the queue is
 * empty, passes it to the current state's handler and queues the follow-up event. A state sees
 * Enter, then Setup, then Run on every later call until TransitionTo clears the queue and queues
 * Cleanup. Cleanup leads to Exit, after which the machine moves to the requested state and starts
 * again with Enter. SaveCurrentState and GetSavedState keep a stack of states to return to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Versioning;
using System.Diagnostics;

namespace SystemController
{  
    public sealed class StateMachine
    {
        #region Private Data

        #region Classes

        /// <summary>
        /// One entry of the save stack: the state ID plus the flag given to SaveCurrentState, which
        /// is false from the one-argument overload.
        /// </summary>
        public class SaveStateInfo
        {
            public SaveStateInfo(ushort SaveState)
            { 
                _SaveState =  SaveState;
                _bNoHouseKeepingEvents = false;
            }
            public SaveStateInfo(ushort SaveState, bool bNoHouseKeepingEvents)
            {
                _SaveState =  SaveState;
                _bNoHouseKeepingEvents = bNoHouseKeepingEvents;
            }
            public ushort _SaveState;
            public bool   _bNoHouseKeepingEvents;

        }
        
        /// <summary>
        /// Built fresh for each handler call in ProcessStates; the handler reports back through
        /// _bEventProcessed.
        /// </summary>
        public class StateMachineEventArgs : EventArgs
        {

            public StateMachine Machine;
            public ushort _currentState;
            public ushort _nextState;
            public ushort _LastState;
            public string _name;
            public bool _bNoInitEvents;
            public StateMachineEvents _StateEvent;
            public StateMachineEvents _LastEvent;
            public UInt64 _EventID;
            /// <summary>
            /// Starts false, and ProcessStates returns whatever value the handler leaves here.
            /// </summary>
            public bool _bEventProcessed;
            public object _payload;

            public StateMachineEventArgs(UInt64 EventID, 
                                               StateMachineEvents CurrentEvent, 
                                               ushort LastState, 
                                               ushort NextState,
                                               ushort CurrentState,
                                               object payload,
                                               string Name,
                                               StateMachine m)
            {
                _EventID = EventID;
                _StateEvent = CurrentEvent;
                _currentState = CurrentState;
                _LastState = LastState;
                 _bNoInitEvents = false;
                _nextState = NextState;
                _bEventProcessed = false;
                _payload = payload;
                _name = Name;
                Machine = m;

            }
            public StateMachineEventArgs(UInt64 EventID, 
                                               StateMachineEvents CurrentEvent, 
                                               ushort LastState, 
                                               ushort NextState,
                                               ushort CurrentState,
                                               bool  NoInitEvents,
                                               object payload,
                                               string Name,
                                               StateMachine m)
            {
                _EventID = EventID;
                _StateEvent = CurrentEvent;
                _currentState = CurrentState;
                _bNoInitEvents = NoInitEvents;
                _LastState = LastState;
                _nextState = NextState;
                _bEventProcessed = false;
                _payload = payload;
                _name = Name;
                Machine = m;
            }
            public StateMachineEventArgs()
            {
                _name = "default";
            	_EventID = 0;
                _StateEvent = StateMachineEvents.StateEnterEvent;
                
                // Both states are set to UInt16.MaxValue (65535), while _LastState keeps its
                // default of 0.
                this._currentState = this._nextState = UInt16.MaxValue;
                _bEventProcessed = false;
                _bNoInitEvents = false;
                _payload = null;
                Machine = null;

            }

            /// <summary>
            /// Multi-line dump written to the console when a handler throws; it leaves out
            /// _LastState and the payload.
            /// </summary>
            public override string ToString()
            {
                base.ToString();

                string tempStr = String.Format("Statemachine [{0}]\n_EventID {1}\n _StateEvent {2}\n _currentState {3}\n _bNoInitEvents {4}\n _nextState {5}\n _bEventProcessed {6}",
                                       _name,
                                       _EventID,
                                       _StateEvent,
                                       _currentState,
                                       _bNoInitEvents,
                                       _nextState,
                                       _bEventProcessed);
                return tempStr;

            }
        }

        /// <summary>
        /// One queued event. The single-argument constructor leaves _bNoInitEvents at its default
        /// of false.
        /// </summary>
        public class EventMessage
        {
            public StateMachineEvents _event;
            public object _payload;
            public bool _bNoInitEvents;
            public EventMessage(StateMachineEvents newEvent)
            {
                _event = newEvent;
                _payload = null;
            }
            public EventMessage(StateMachineEvents newEvent, object data)
            {
                _event = newEvent;
                _payload = data;
                _bNoInitEvents = false;
            }
            public EventMessage(StateMachineEvents newEvent, object data, bool bNoInitEvents)
            {
                _event = newEvent;
                _payload = data;
                _bNoInitEvents = bNoInitEvents;
            }

            public EventMessage(StateMachineEvents newEvent,  bool bNoInitEvents)
            {
                _event = newEvent;
                _payload = null;
                _bNoInitEvents = bNoInitEvents;
            }
        }

        #endregion
        
        #region Data

        private string _name;

        private UInt16 _LastState;
        private UInt16 _CurrentState;
        private UInt16 _NextState;

        private StateMachineEvents _LastEvent;
        /// <summary>
        /// Static, so the counter is shared by every StateMachine: if machine X handles an event,
        /// then machine Y, then X again, they get IDs 0, 1 and 2.
        /// </summary>
        private static UInt64 _CurrentEventID = 0;

        private object _UserPayload;

        /// <summary>
        /// Holds EventMessage objects; 10 is only the initial capacity, and the queue grows as
        /// needed.
        /// </summary>
        private Queue _EventFifo = new Queue(10);

        // STATE REGISTRATION

        Dictionary<UInt16, EventHandler<StateMachineEventArgs>> _StateList = new Dictionary<UInt16, EventHandler<StateMachineEventArgs>>(20);

        /// <summary>
        /// 0xffff (65535) until the first SaveCurrentState call; GetSavedState falls back to it
        /// when the stack is empty.
        /// </summary>
        public ushort _SavedState = 0xffff;

        object _SavedUserPayload;

        private Stack<SaveStateInfo> _CurrentStateStack = new Stack<SaveStateInfo>();

        bool _bSuspend = false;

        private UInt16 _IdleState = 0 ;

        /// <summary>
        /// Only ProcessStates takes this lock.
        /// </summary>
        private Object _lock = new object();

        #endregion // Data

        #region Private Methods
            
            /// <summary>
            /// Makes _NextState equal the current state, so it names a different state only after
            /// TransitionTo sets it.
            /// </summary>
            private void TransitionDone()
            {
                _NextState = _CurrentState;
            }
            /// <summary>
            /// Called after Exit, or in the no-housekeeping Run path, to move into the state
            /// TransitionTo requested.
            /// </summary>
            private void SetNewState()
            {
                _LastState = _CurrentState;
                _CurrentState = _NextState;
            }

            private void NewEvent(StateMachineEvents newEvent,
                                  bool bNoInitEvents)
            {
                // The parameter is overwritten, so a message queued here always has the no-init
                // flag set and a null payload.
                bNoInitEvents = true;

                EventMessage _NewMsg = new EventMessage(newEvent, 
                                                        bNoInitEvents);
                _EventFifo.Enqueue(_NewMsg);
            }

            /// <summary>
            /// With nothing queued, a Run event with null payload and the flag false is made up, so
            /// an idle machine keeps running its current state.
            /// </summary>
            private EventMessage GetNextEvent()
            {
                EventMessage _NewMsg;

                if (_EventFifo.Count > 0)
                    _NewMsg = (EventMessage)_EventFifo.Dequeue();
                else
                    _NewMsg = new EventMessage(StateMachineEvents.StateRunEvent);
            
                return _NewMsg;
            }

            /// <summary>
            /// True for Enter, Setup, Cleanup and Exit; false for Run and User events.
            /// </summary>
            private bool bIsHouseKeepingEvent(StateMachineEvents nextEventInFifo)
            {
                bool bRetValue = false;

                switch(nextEventInFifo)
                {
                    case StateMachineEvents.StateEnterEvent:
                    case StateMachineEvents.StateSetupEvent:
                    case StateMachineEvents.StateCleanupEvent:
                    case StateMachineEvents.StateExitEvent:
                        bRetValue = true;
                        break;
                    // All other events process.
                    default:
                        break;
                }
                return bRetValue;
            }

        #endregion // Private Methods

        #endregion // Private Data

        #region Public Methods

            public StateMachine(string name)
            {
                    // Look For Design Time execution and skip ctor
                    if(LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                        return;

                    _name = name;
                    // The first ProcessStates call delivers this Enter to whichever state
                    // Add_State registered first.
                    NewEvent(StateMachineEvents.StateEnterEvent);
            }

            #region Properties

                public object SavedPayLoad
                {
                    get { return _SavedUserPayload; }
                    set { _SavedUserPayload = value; }
                }


                public UInt16 IdleState
                {
                    get { return _IdleState; }
                    set { _IdleState = value; }
                }


                // Current State
                public UInt16 CurrentState 
                {
                    get { return _CurrentState; } 
                }

                // Number of events waiting
                public int NumberEventInFifo
                {
                    get { return _EventFifo.Count; } 
                }

                // Suspend State
                public bool Suspend
                {
                    set { _bSuspend = value; } 
                }

            #endregion // Properties

            #region Methods

                public void TransitionTo(UInt16 NextState, 
                                         object UserPayloadData)
                {
                    // Asking for the current state queues nothing and leaves the payload
                    // unchanged.
                    if (NextState == _CurrentState)         // already there!
                        return;

                    // Pending events are dropped, including user events, so the current state's
                    // next event is Cleanup.
                    _EventFifo.Clear();
                    NewEvent (StateMachineEvents.StateCleanupEvent);

                    // SetNewState reads _NextState once Exit has been handled.
                    _NextState = NextState;
                    _UserPayload = UserPayloadData;

                }

                public void SetUserStateEventPayload( object Payload)
                {
                    _UserPayload = Payload;
                }

                public void SaveCurrentState()
                {
                    _SavedState = _CurrentState;

                    if(_CurrentStateStack != null)
                    {
                        SaveStateInfo info =  new SaveStateInfo(_SavedState);
                        _CurrentStateStack.Push(info);
                    }
                }


                /// <summary>
                /// Pops the stack if it holds anything, else returns _SavedState. For example,
                /// after saving in states 3 and then 5, successive calls return 5, then 3, then 5
                /// again, because _SavedState still holds the last value saved.
                /// </summary>
                public UInt16 GetSavedState()
                {
                    // Get Returning State
                    UInt16 RetVal = _SavedState;

                    // Check if there is any State on the Stack
                    if(_CurrentStateStack.Count > 0)
                    {
                        SaveStateInfo info = (SaveStateInfo)_CurrentStateStack.Pop();

                        RetVal = info._SaveState;
                    
                    }
                    return RetVal;

                }


                /// <summary>
                /// The pushed entry records whether the return transition skips housekeeping.
                /// </summary>
                public void SaveCurrentState(bool bNoHouseKeepingEvents)
                {
                    _SavedState = _CurrentState;

                    if(_CurrentStateStack != null)
                    {
                        SaveStateInfo info =  new SaveStateInfo(_SavedState, bNoHouseKeepingEvents);
                        _CurrentStateStack.Push(info);
                    }
                }

                /// <summary>
                /// With an empty stack this returns a new entry built from _SavedState, with the
                /// flag false.
                /// </summary>
                public SaveStateInfo GetSavedStateWithInfo()
                {
                    // Get Returning State
                    SaveStateInfo RetVal = new SaveStateInfo(_SavedState);;

                    // Check if there is any State on the Stack
                    if(_CurrentStateStack.Count > 0)
                    {
                        RetVal = (SaveStateInfo)_CurrentStateStack.Pop();
                    }
                    return RetVal;

                }

                public void TransitionTo(UInt16 NextState, 
                                         object UserPayloadData,
                                         bool bNoHouseKeepingEvents)
                {
                    if (NextState == _CurrentState)         // already there!
                        return;

                    _EventFifo.Clear();
                    // Without housekeeping, the private NewEvent overload queues a Run with the
                    // no-init flag. ProcessStates gives that Run to the old state, then switches
                    // straight to the new state's Run, with no Cleanup, Exit, Enter or Setup.
                    if (! bNoHouseKeepingEvents)
                    {
                        NewEvent (StateMachineEvents.StateCleanupEvent);
                    }
                    else
                    {
                        NewEvent(StateMachineEvents.StateRunEvent, true);
                    }

                    _NextState = NextState;
                    _UserPayload = UserPayloadData;

                }

                public void SuspendStateMachine()
                {
                    // While suspended, ProcessStates returns false without touching the queue, so
                    // pending events wait until ResumeStateMachine.
                    _bSuspend = true;
                }

                public void ResumeStateMachine()
                {
                    _bSuspend = false;
                }

                /// <summary>
                /// Data given here overrides _UserPayload for this one event, as long as it is not
                /// null.
                /// </summary>
                public void NewEvent(StateMachineEvents newEvent, 
                                     object data)
                {
                    EventMessage _NewMsg = new EventMessage(newEvent, 
                                                            data);
                    _EventFifo.Enqueue(_NewMsg);
                }

                public void NewEvent(StateMachineEvents newEvent)
                {
                    // Queued with a null payload, so ProcessStates fills in _UserPayload when the
                    // event is delivered.
                    EventMessage _NewMsg = new EventMessage(newEvent, null);
                    _EventFifo.Enqueue(_NewMsg);
                }


                public void Add_State(UInt16 state_ID, EventHandler<StateMachineEventArgs> handler)
                {
                    if(_StateList == null)
                        throw new SystemException("_StateList == NULL");

                    // This throw happens before the try block, so the catch below does not cover
                    // it.
                    if(handler == null)
                        throw new SystemException("State Handler is NULL");

                    try
                    {
                        if(handler != null)
                        {   
                            // The first state registered becomes both current and next; later
                            // registrations leave the current state alone.
                            if(_StateList.Count == 0)
                            {
                                _CurrentState = state_ID;
                                TransitionDone();
                            }

                            // A duplicate ID is ignored and the first handler stays registered.
                            if(!_StateList.ContainsKey(state_ID))
                                _StateList.Add(state_ID, handler);
                        }
                        
                    }
                    catch(Exception ex)
                    {
                        Console.WriteLine(string.Format("***State Engine Failed {0} State ID {1}\n***\n{2}", _name, state_ID, ex.Message));
                    }

                }

                public void TransitionTo (UInt16 NextState)
                {
                    if (NextState == _CurrentState)         // already there!
                        return;
                        
                    _EventFifo.Clear();
                    NewEvent (StateMachineEvents.StateCleanupEvent);

                    _NextState = NextState;
                    // This overload clears the payload, so events for the new state carry null
                    // unless they were queued with data.
                    _UserPayload = null;
                }


                /// <summary>
                /// Returns false when suspended, when the current state has no handler, or when the
                /// handler throws; otherwise it returns the handler's _bEventProcessed.
                /// </summary>
                public Boolean ProcessStates()
                {
                    if (_bSuspend)
                        return false;

                    Boolean retVal;

                    lock (_lock)
                    {
                        retVal = _StateList.ContainsKey( _CurrentState);
                        if(retVal)
                        {
                            EventHandler<StateMachineEventArgs> handler;
                            retVal = _StateList.TryGetValue(_CurrentState, out handler);
                            if(handler != null && retVal)
                            {
                                // The event leaves the queue before the handler runs, so it is
                                // lost if the handler throws.
                                EventMessage newEvent = GetNextEvent();

                                // An event queued with data delivers that data; any other event
                                // delivers the latest user payload.
                                if (newEvent._payload == null)
                                    newEvent._payload = _UserPayload;

                                // Post-increment, so the first event ever handled gets ID 0.
                                StateMachineEventArgs args = new StateMachineEventArgs(_CurrentEventID++,
                                                                                        newEvent._event, 
                                                                                        _LastState, 
                                                                                        _NextState,
                                                                                        _CurrentState,
                                                                                        newEvent._bNoInitEvents,
                                                                                        newEvent._payload,
                                                                                        _name,
                                                                                        this);

                                try
                                {
                                    // The sender argument is the current state ID, boxed.
                                    handler(_CurrentState, args);
                                }
                                catch(Exception ex)
                                {
                                    // After a throw no follow-up is queued; if Enter threw, the
                                    // next call finds an empty queue and delivers a made-up Run
                                    // without Setup.
                                    Console.WriteLine(string.Format("***State Engine Failed {0} current state {1}\n***\n", _name, _CurrentState));
                                    Console.WriteLine(string.Format("{0}\n\n", args.ToString()));
                                    System.Diagnostics.Debug.WriteLine(ex.ToString());

                                    // stop controller
                                    return false;
                                }


                                // Picks the next event from the one just handled. For example, a
                                // machine that starts in state 1 and is sent to state 2 delivers
                                // Enter, Setup and Run to 1, then Cleanup and Exit to 1, then
                                // Enter to 2.
                                switch(newEvent._event)
                                {
                                    case StateMachineEvents.StateEnterEvent:
                                        TransitionDone();
                                        NewEvent(StateMachineEvents.StateSetupEvent, _UserPayload);
                                        break;
							        case StateMachineEvents.StateSetupEvent:
                                        NewEvent(StateMachineEvents.StateRunEvent, _UserPayload);
                                        break;
                                    case StateMachineEvents.StateRunEvent:
                                        // The normal Run case queues another Run. The no-init case
                                        // is the old state's last call: the queue is cleared and
                                        // the machine moves to _NextState, whose first event is
                                        // Run.
                                        if(!newEvent._bNoInitEvents)
                                            NewEvent(StateMachineEvents.StateRunEvent, _UserPayload);
                                        else
                                        {
                                            _EventFifo.Clear();
                                            NewEvent(StateMachineEvents.StateRunEvent, _UserPayload);
                                            SetNewState();
                                        }
                                        break;
                                    case StateMachineEvents.StateCleanupEvent:
                                        // Clearing here drops anything queued while the cleanup
                                        // handler ran, so Exit always comes next.
                                        _EventFifo.Clear();
                                        NewEvent(StateMachineEvents.StateExitEvent, _UserPayload);
                                        break;
                                    case StateMachineEvents.StateExitEvent:
                                        NewEvent(StateMachineEvents.StateEnterEvent, _UserPayload);
                                        // Enter was queued before the switch, but it is delivered
                                        // to the new current state, since the handler is looked up
                                        // on each call.
                                        SetNewState();
                                        break;
                                    // A user event is followed by the ordinary Run loop.
                                    case StateMachineEvents.StateUserEvent:
                                        NewEvent(StateMachineEvents.StateRunEvent, _UserPayload); 
                                        break;
                                }

                                _LastEvent = newEvent._event;
                                return args._bEventProcessed;
                            }
                        }
                    }
                    
                    return false;
                }

            #endregion // Methods 

        #endregion // Public Methods

        /// <summary>
        /// Implicit values 0 to 5 in declaration order. The switch in ProcessStates handles each of
        /// them.
        /// </summary>
        public enum StateMachineEvents
        {
            StateEnterEvent,
            StateSetupEvent,
            StateUserEvent,
            StateRunEvent,
            StateCleanupEvent,
            StateExitEvent
        }
    }
}
