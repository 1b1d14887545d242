/*
 * Serializable exception that adds nothing to System.Exception; inside ModuleSupport the bare name
 * Exception resolves to it, so neighbouring classes write System.Exception for the base type.
 */
using System;
using System.Runtime.Serialization;
namespace ModuleSupport
{
    [Serializable]
    internal class Exception : System.Exception
    {
        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public Exception(string message, System.Exception innerException) : base(message, innerException)
        {
        }
        public Exception(string message)
            : base(message)
        {
        }
    }
}
