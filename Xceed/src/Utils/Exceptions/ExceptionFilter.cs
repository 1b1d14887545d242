/*
 * Reports whether an exception belongs to one of seven listed types.
 */
using System;
using System.Security;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

using Xceed.Utils.Licensing;

namespace Xceed.Utils.Exceptions
{
  internal class ExceptionFilter
  {
    public static bool IsPublicException( Exception exception )
    {
      // The is checks also match subclasses, so ArgumentNullException and
      // ArgumentOutOfRangeException count as ArgumentException.
      return ( exception is ExecutionEngineException )
          || ( exception is LicenseException )
          || ( exception is OutOfMemoryException )
          || ( exception is SecurityException )
          || ( exception is UnauthorizedAccessException )
          || ( exception is ArgumentException )
          || ( exception is TargetInvocationException );
    }
  }
}
