/*
 * Defines shared message enums and the generic handler delegate shapes, which take a comm client
 * and a DispatcherHandlerContext.
 */
using System;

namespace BLayer.HW
{
    public enum Enum_MessageResultCode
    {
        enNoHandler,
        enInvalidMessage,
        enResponseSuccess,
        enResponseError
    }

    public enum Enum_WriteType
    {
        enSingleString,
        enEntireBattery
    }
        /// <summary>
        /// Flag bits, so Reset and Acknowledge together give 6.
        /// </summary>
        [Flags]
        public enum Enum_ResetAckAlarms
        {
            Unknown = 0,
            Unknown2 = 1,
            Reset = 2,
            Acknowledge = 4         
        }

    /// <summary>
    /// Returns a bool, unlike the post-handler below, which returns nothing.
    /// </summary>
    public delegate bool fnMessageHandler<T>(T commClient, DispatcherHandlerContext ctx);
    public delegate void fnPostMessageHandler<T>(T commClient, DispatcherHandlerContext ctx);

    

}
