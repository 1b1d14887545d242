/*
 * Gathers static helpers that each construct and throw one exception type, so a call to any of
 * them never returns.
 */
using System;
using System.ComponentModel;

using Xceed.Utils.Licensing;

namespace Xceed.Utils.Exceptions
{
  internal class ThrowException
  {
    private ThrowException()
    {
    }

    public static void ThrowArgumentException( string message, string paramName, Exception innerExcept )
    {
      throw new ArgumentException( message, paramName, innerExcept );
    }

    /// <summary>
    /// Argument order differs from ThrowArgumentException: the parameter name comes first and the
    /// message last.
    /// </summary>
    public static void ThrowArgumentOutOfRangeException( string paramName, object value, string message )
    {
      throw new ArgumentOutOfRangeException( paramName, value, message );
    }

    public static void ThrowLicenseException( Type type, object instance, string message )
    {
      throw new LicenseException( type, instance, message );
    }
  }
}
