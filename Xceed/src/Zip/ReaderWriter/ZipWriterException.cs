/*
 * Exception type used to report archive-writing errors, keeping its own copies of the message and
 * the inner exception next to the base ones.
 */
using System;

namespace Xceed.Zip.ReaderWriter
{
    public class ZipWriterException : Exception
    {
        private Exception m_innerException;
        private string m_message;

        //'---------------------------------------------------------------------------
        //' Constructor
        //'---------------------------------------------------------------------------
        public ZipWriterException( string message )
            : this( message, null )
        {
        }

        //'---------------------------------------------------------------------------
        public ZipWriterException( string message, Exception innerException )
            : base( message, innerException )
        {
            // A null message is stored as an empty string in the private copy; the base class
            // still gets the value as passed.
            if( string.IsNullOrEmpty( message ) )
                m_message = string.Empty;
            else
                m_message = message;

            m_innerException = innerException;
        }
    }
}
