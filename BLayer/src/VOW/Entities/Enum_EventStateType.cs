    /*
     * Event states 0 to 4 run from normal through start, latch and acknowledgement to reset; not
     * marked serializable.
     */
    namespace BLayer.VOW.Entities
    {
        
        public enum Enum_EventStateType
        {
            NormalState = 0,
            
            StartState = 1,
            
            LatchState = 2,
            
            AcknowledgementState = 3,
            
            ResetState = 4,
        }
    }
