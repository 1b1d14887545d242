using System;
using System.IO;

namespace Xceed.Utils.Streams
{
  /// <summary>
  /// A stream that wraps another; Transient tells that the inner stream stays open when the
  /// wrapper is closed.
  /// </summary>
  internal interface ITransientStream
  {
    Stream InnerStream { get; }

    bool Transient { get; }
  }

  /// <summary>
  /// A wrapper that passes the data of its inner stream through unchanged.
  /// </summary>
  internal interface IPassThroughStream
  {
  }

  internal delegate void DisposeFromInternalMethodHandler( object sender, NotifyStreamArgs e );

  internal delegate void ReadingFromStreamEventHandler( object sender, DataNotifyStreamArgs e );

  internal delegate void WritingToStreamEventHandler( object sender, DataNotifyStreamArgs e );

  /// <summary>
  /// Finds a stream of a given kind in a stack of wrapped streams.
  /// </summary>
  internal static class StreamStack
  {
    /// <summary>
    /// Walks from the given stream down through the inner streams and returns the first one that
    /// is a T, or null.
    /// </summary>
    public static T Find<T>( Stream stream ) where T : class
    {
      while( stream != null )
      {
        T found = stream as T;

        if( found != null )
          return found;

        ITransientStream wrapper = stream as ITransientStream;

        stream = ( wrapper != null ) ? wrapper.InnerStream : null;
      }

      return null;
    }
  }
}
