using System;

using Xceed.FileSystem;

namespace Xceed.Zip
{
  public delegate void ReadingZipItemProgressionEventHandler( object sender, ItemProgressionEventArgs e );

  public delegate void BuildingZipItemProgressionEventHandler( object sender, ItemProgressionEventArgs e );

  public delegate void BuildingZipByteProgressionEventHandler( object sender, ByteProgressionEventArgs e );

  public delegate void CopyingZipByteProgressionEventHandler( object sender, ByteProgressionEventArgs e );

  public delegate void GatheringZipContentByteProgressionEventHandler( object sender, ByteProgressionEventArgs e );

  /// <summary>
  /// Holds an item handler of a zip file, and the zip file with it, while it is used: changes
  /// made through it are written when the last holder lets go.
  /// </summary>
  internal class ZipItemHandlerToken : IDisposable
  {
    public ZipItemHandlerToken( ZipItemHandler itemHandler )
    {
      if( itemHandler == null )
        throw new ArgumentNullException( "itemHandler" );

      m_itemHandler = itemHandler;
      m_itemHandler.Handler.AddReference();
    }

    public ZipItemHandler ZipItemHandler
    {
      get { return m_itemHandler; }
    }

    public ZipItemHandler ItemHandler
    {
      get { return m_itemHandler; }
    }

    public void Dispose()
    {
      if( !m_disposed )
      {
        m_disposed = true;
        m_itemHandler.Handler.ReleaseReference();
      }
    }

    private ZipItemHandler m_itemHandler;
    private bool m_disposed;
  }
}
