/*
 * Exception raised when reading a license key fails, carrying a default message, a given message,
 * an inner exception, or an error code.
 */
using System;

namespace Xceed.Utils.Licensing
{
	internal class LicenseKeyReadException : ApplicationException
	{
		public LicenseKeyReadException() : base("Error reading the license key")
		{
		}

		public LicenseKeyReadException(string message) : base(message)
		{
		}

		public LicenseKeyReadException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// The message is the error code's enum name, or its number when the value matches no
		/// defined name.
		/// </summary>
		public LicenseKeyReadException(LicenseErrorCode errorCode) : base(errorCode.ToString())
		{
		}
	}
}
