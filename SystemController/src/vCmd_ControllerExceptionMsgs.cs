/*
 * Two exception types that both carry the message "Stop requested." and write it to the debug
 * output each time one is constructed, whether or not it is thrown.
 */
using System;

namespace SystemController
{
    public class StopRequestExceptionClass : ApplicationException
    {
        public StopRequestExceptionClass() 
                    : base("Stop requested.")
        {

            System.Diagnostics.Debug.WriteLine(this.Message);
        }
    }

    public class DebugExceptionClass : ApplicationException
    {
        public DebugExceptionClass() 
                    : base("Stop requested.")
        {

            System.Diagnostics.Debug.WriteLine(this.Message);
        }
    }

}
