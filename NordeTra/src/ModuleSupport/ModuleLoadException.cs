/*
 * Exception for a module that fails to load, with pass-through constructors for a message, a
 * message with an inner exception, and serialization.
 */
using System;
using System.Runtime.Serialization;
namespace ModuleSupport
{
    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        /// <summary>
        /// Fixed text describing a failure raised while the first one was being handled.
        /// </summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public ModuleLoadException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }
}
