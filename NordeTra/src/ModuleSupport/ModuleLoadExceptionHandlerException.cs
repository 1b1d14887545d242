/*
 * Adds a second, nested exception to the module-load exception and keeps the primary cause as
 * InnerException. ToString prints the type, message, primary and nested exceptions as one
 * marked-up block. Serialization stores the nested exception under the key NestedException.
 */
using System;
using System.Runtime.Serialization;
namespace ModuleSupport
{
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        private System.Exception _nestedException;
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Reads back the key that GetObjectData writes; both names must stay identical, or
            // deserialized instances lose their nested exception.
            NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
        }
        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }
        public override string ToString()
        {
            string result;
            string inner = null;
            string nested = null;
            if (InnerException != null)
                inner = InnerException.ToString();
            else
                inner = string.Empty;
            if (NestedException != null)
                nested = NestedException.ToString();
            else
                nested = string.Empty;
            // An absent inner or nested exception becomes an empty string, so both start and end
            // marker pairs are printed every time.
            result = string.Format(formatString, GetType(), Message ?? string.Empty, inner ?? string.Empty, nested ?? string.Empty);
            return result;
        }
        [System.Security.SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info,context);
            info.AddValue("NestedException", NestedException, typeof(System.Exception));
        }
        public System.Exception NestedException
        {
            get { return _nestedException; }
            set { _nestedException = value; }
        }
    }
}
