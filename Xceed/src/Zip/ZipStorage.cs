/*
 * Adapts the generic storage engine to the zip layout. ReadItems locates the end record, seeks to
 * the central directory and stores the end header, a header counter and the noname naming fields
 * on the ZipRefreshStream; the ReadItem override depends on that setup, checking each central
 * header signature and counting headers against the end record's total. The stream hooks wrap
 * read, write and update streams in ZipStream and parse local headers to fill each item's header,
 * data and footer sizes. The move and update overrides feed item and byte totals into the session
 * when it is a ZipEventsSession.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.Utils;
using Xceed.Utils.Storage;
using Xceed.Utils.Streams;
using Xceed.Zip.Sfx;



namespace Xceed.Zip
{
  internal class ZipStorage : Storage
  {
    public ZipStorage( ZipHandler handler, AbstractFile storageFile )
      : base( handler, storageFile )
    {
    }

    /// <summary>
    /// Null when the handler given to the constructor is not a ZipHandler, since it uses as; the
    /// members below dereference it without a check.
    /// </summary>
    public ZipHandler ZipHandler
    {
      get
      {
        return this.Handler as ZipHandler;
      }
    }

    /// <summary>
    /// A zip archive ends with its central directory and end record, so the base engine is told
    /// this storage has a trailing header.
    /// </summary>
    protected override bool HasEndingHeader
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Requires a ZipRefreshStream and throws ArgumentException otherwise. FileSystemIOException
    /// and IOException raised inside the try are rethrown as ZipIOException tied to StorageFile.
    /// </summary>
    public override void ReadItems(
     FileSystemEventsSession session,
     Stream source )
    {
      ZipRefreshStream zipStream = source as ZipRefreshStream;
      if( zipStream == null )
        throw new ArgumentException( "source must be of type ZipRefreshStream" );

      BinaryReader rawReader = zipStream.BinaryReader;
      ZipHandler handler = this.ZipHandler;
      ZipEventsSession entryEventsSession = session as ZipEventsSession;

      // Find the end of central directory record.
      EndHeader endHeader = handler.ReadEndHeader( rawReader, zipStream );
      EndHeader endRecord = endHeader;
      zipStream.EndHeader = endHeader;

      this.ZipHandler.OnReadingCentralDirectory( this.StorageFile );

      // The central directory can sit on a different disk of a spanned set than the one currently
      // open, so its disk is loaded before seeking into it.
      if( endRecord.CentralDiskNumber != zipStream.DiskNumber )
        zipStream.ChangeDisk( endRecord.CentralDiskNumber, DiskRequiredReason.Reading );

      try
      {
        // Seeds the first-header position from the end record; the seed stays in place when the
        // archive has no entries.
        zipStream.FirstHeaderDisk = endRecord.DiskNumber;
        zipStream.FirstHeaderOffset = endRecord.Offset;

        ZipItemHandler rootFolder = ( ZipItemHandler )handler.GetItem( Path.DirectorySeparatorChar.ToString(), true );

        // Get to the first expected central header.
        if( entryEventsSession != null )
          entryEventsSession.InitializeTotalItems( ( long )endRecord.CentralHeadersTotal );

        // With entries present, the seed becomes the central directory position, and ReadItem then
        // lowers it to the smallest local header position it sees.
        if( endRecord.CentralHeadersTotal > 0 )
        {
          zipStream.FirstHeaderDisk = endRecord.CentralDiskNumber;
          zipStream.FirstHeaderOffset = endRecord.CentralDirectoryOffset;
          zipStream.Seek( endRecord.CentralDirectoryOffset, SeekOrigin.Begin );

          // Folder name for entries stored without a name, built from the archive's last write
          // time as a 14-digit yyyyMMddHHmmss stamp; numbering starts at 1.
          zipStream.NonameFolder = "\\noname" + handler.CurrentZipFile.LastWriteDateTime.ToString( "yyyyMMddHHmmss" );
          zipStream.NonameIndex = 1;
        }

        base.ReadItems( session, zipStream );

        if( entryEventsSession != null )
          entryEventsSession.OnReadingZipItemCompletion();

        // If this is a Sfx file, the default sfx prefix was not set, do it now.
        if( ( zipStream.FirstHeaderDisk > 0 || zipStream.FirstHeaderOffset > 0 )
          && !( zipStream.FirstHeaderDisk == 0 && zipStream.FirstHeaderOffset == 4 )
          && ( endRecord.DiskNumber <= 0 ) )
        {
          // The Zip has been found to be Sfx.  Create the appropriate default prefix.
          zipStream.Seek( 0, SeekOrigin.Begin );

          // A first local header anywhere other than disk 0 at offset 0 or 4, in an archive whose
          // end record reports disk 0 or less, means bytes precede the zip data. The prefix is
          // then created from the stream rewound to 0 and the first header offset. For example, a
          // lowest header at disk 0 offset 2048 yields a prefix, while offset 0 does not.
          SfxPrefix sfxPrefix = SfxPrefix.CreateSfxPrefix( zipStream, zipStream.FirstHeaderOffset );
          if( sfxPrefix == null )
            throw new FileSystemInternalException( "Default prefix could not be created." );

          handler.SetSfxPrefix( sfxPrefix );
        }
      }
      catch( FileSystemIOException exception )
      {
        throw new ZipIOException( this.StorageFile, exception );
      }
      catch( IOException exception )
      {
        throw new ZipIOException( this.StorageFile, exception );
      }
    }

    public override Stream OpenWrite(
     FileSystemEventsSession session,
     StorageItem item,
     object context )
    {
      return base.OpenWrite( session, item, context );
    }

    /// <summary>
    /// Re-reads an item's local header in place. It seeks to LocalHeaderOffset, checks the 4-byte
    /// local file header signature, then parses the rest and records the header, data and footer
    /// sizes in the item's Location.
    /// </summary>
    protected void ReadLocalHeader(
      Stream readStream,
      ItemHeader itemHeader )
    {
      readStream.Seek( itemHeader.LocalHeaderOffset, SeekOrigin.Begin );

      Byte[] signature = new byte[ 4 ];
      readStream.Read( signature, 0, signature.Length );

      if( BitConverter.ToInt32( signature, 0 ) != 0x04034B50 )
        throw new Xceed.Zip.InvalidZipStructureException( "Could not find a local header where one was expected in the zip file.", this.ZipHandler.LastZipFile );

      // The reader is closed in finally, even when parsing throws.
      BinaryReader localReader = new BinaryReader( new TransientStream( readStream ) );
      try
      {
        int headerSize;
        itemHeader.ReadLocalHeader( localReader, out headerSize );

        // The header is header size + 4 (signature is before the size).
        itemHeader.Location.HeaderSize = headerSize + 4;
        // The data size is the compressed size, because the compressed bytes are what the archive
        // holds.
        itemHeader.Location.DataSize = itemHeader.CompressedSize;

        // The property will have been refreshed by ReadLocalHeader.
        if( itemHeader.HasDescriptorHeader )
        {
          // Data descriptor size without its optional signature: 12 is a 4-byte CRC plus two
          // 4-byte sizes, and 20 is the CRC plus two 8-byte Zip64 sizes.
          if( itemHeader.HasZip64ExtraHeader )
            itemHeader.Location.FooterSize = 20;
          else
            itemHeader.Location.FooterSize = 12;
        }
      }
      finally
      {
        localReader.Close();
      }
    }

    /// <summary>
    /// context must be the FileSystemEventsSession, or the cast throws. The zip handler opens the
    /// file for writing in every case, but only a storage that is not a slave adopts the returned
    /// file; a slave keeps the base result.
    /// </summary>
    protected override AbstractFile OnOpenWriteOpeningStorageFile(
      StorageItem item,
      AbstractFile storageFile,
      object context )
    {
      FileSystemEventsSession session = ( FileSystemEventsSession )context;

      storageFile = base.OnOpenWriteOpeningStorageFile( item, storageFile, context );

      AbstractFile openedStorageFile = this.ZipHandler.OpenWrite( session, storageFile );
      if( !this.Slave )
        storageFile = openedStorageFile;

      return storageFile;
    }

    /// <summary>
    /// Wraps the opened stream in a ZipStream bound to this storage and session, and callers then
    /// read through that wrapper.
    /// </summary>
    protected override Stream OnReadStreamOpened(
     FileSystemEventsSession session,
     StorageItem item,
     Stream stream,
     object context )
    {
      base.OnReadStreamOpened( session, item, stream, context );

      stream = new ZipStream( session, this, stream );

      return stream;
    }

    /// <summary>
    /// Undoes the wrapping from the read path. The inner stream is taken first and returned, and
    /// the ZipStream is marked Transient before it is closed, so the caller carries on with the
    /// inner stream.
    /// </summary>
    protected override Stream OnClosingReadStream(
      NotifyStream notifyStream,
      Stream stream )
    {
      base.OnClosingReadStream( notifyStream, stream );

      ZipStream zipStream = stream as ZipStream;
      if( zipStream != null )
      {
        stream = zipStream.InnerStream;
        zipStream.Transient = true;

        zipStream.Close();
      }

      return stream;
    }

    /// <summary>
    /// Positions readStream on an item's data. It seeks to the local header, checks the signature,
    /// parses the header to fill the Location sizes, then locks the IZipStream in the stack to the
    /// compressed size. item must be an ItemHeader, or the cast throws.
    /// </summary>
    protected override Stream OnPreparingReadStream(
     FileSystemEventsSession session,
     StorageItem item,
     Stream readStream,
     object context )
    {
      readStream = base.OnPreparingReadStream( session, item, readStream, context );

      ItemHeader itemHeader = ( ItemHeader )item;

      readStream.Seek( itemHeader.LocalHeaderOffset, SeekOrigin.Begin );

      Byte[] signature = new byte[ 4 ];
      readStream.Read( signature, 0, signature.Length );

      if( BitConverter.ToInt32( signature, 0 ) != 0x04034B50 )
        throw new Xceed.Zip.InvalidZipStructureException( "Could not find a local header where one was expected in the zip file.", this.ZipHandler.LastZipFile );

      // NOTE: We don't want the stream to go read the local header when sharing streams.
      // We just read the local header ourselves without using a ZipStream and then discard
      // the transient stream that we was used.
      BinaryReader localReader = new BinaryReader( new TransientStream( readStream ) );
      int localHeaderSize;
      try
      {
        itemHeader.ReadLocalHeader( localReader, out localHeaderSize );

        // The header is header size + 4 (signature is before the size).
        item.Location.HeaderSize = localHeaderSize + 4;
        item.Location.DataSize = itemHeader.CompressedSize;

        if( itemHeader.HasDescriptorHeader )
        {
          // Same descriptor sizes as in ReadLocalHeader: 12 bytes, or 20 with Zip64.
          if( itemHeader.HasZip64ExtraHeader )
            item.Location.FooterSize = 20;
          else
            item.Location.FooterSize = 12;
        }
      }
      finally
      {
        localReader.Close();
      }

      // This is a way to let the crypto stream know what the final stream size was.
      // Since we are lying about the stream end, the crypto decompressor would stop
      // before finishing the stream.
      IZipStream process = StreamStack.Find<IZipStream>( readStream );
      if( process == null )
        throw new ArgumentException( "stream must contain a IZipStream somewhere in the stack" );

      process.Lock( itemHeader.CompressedSize );

      return readStream;
    }

    /// <summary>
    /// Write streams get a ZipStream wrapper with the extra flag set, applied after the base hook
    /// has run.
    /// </summary>
    protected override Stream OnOpenWriteStreamOpened(
      FileSystemEventsSession session,
      StorageItem item,
      Stream stream,
      object context )
    {
      stream = base.OnOpenWriteStreamOpened( session, item, stream, context );

      stream = new ZipStream( session, this, stream, true );

      return stream;
    }

    /// <summary>
    /// Each write adds its byte count to CompressedSize, so once the stream closes the total equals
    /// the bytes that passed through this notification. UserData must be the ItemHeader; any other
    /// value ends in a NullReferenceException.
    /// </summary>
    protected override void OnWritingToStream(
      NotifyStream stream,
      DataNotifyStreamArgs args )
    {
      ItemHeader itemHeader = args.UserData as ItemHeader;

      itemHeader.CompressedSize += args.Count;
    }

    /// <summary>
    /// Update streams get the same ZipStream wrapping as write streams.
    /// </summary>
    protected override Stream OnUpdateStreamOpened(
      FileSystemEventsSession session,
      Stream stream,
      CommitFile commitFile )
    {
      stream = base.OnUpdateStreamOpened( session, stream, commitFile );

      stream = new ZipStream( session, this, stream, true );

      return stream;
    }

    /// <summary>
    /// A HeaderSize below 26 cannot belong to a real local header, which is 30 bytes with its
    /// signature before any name or extra field. Such a header is treated as unknown and re-read
    /// from the archive; otherwise the base handles the seek.
    /// </summary>
    protected override long OnMoveItemsSeekToData(
      FileSystemEventsSession session,
      Stream sourceStream,
      StorageItem item )
    {
      if( item.Location.HeaderSize < 26 )
      {
        ZipEventsSession entryEventsSession = session as ZipEventsSession;
        ZipHandler zipHandler = this.ZipHandler;
        ItemHeader itemHeader = item as ItemHeader;

        // The item's disk is brought up first so the seek lands on the right volume.
        if( item.Location.DiskNumber != zipHandler.CurrentDiskNumber )
          zipHandler.ChangeDisk( entryEventsSession, item.Location.DiskNumber, DiskRequiredReason.Updating );

        // The returned position assumes that Location.Offset and LocalHeaderOffset name the same
        // spot, since ReadLocalHeader seeks to the latter.
        long sourcePosition = sourceStream.Seek( item.Location.Offset, SeekOrigin.Begin );

        // NOTE: This only Seeks and Reads the local header, it does not skip loading the item metadata,
        // so unless we want to loose some items every time, this is all we can do.
        this.ReadLocalHeader( sourceStream, itemHeader );

        // Read the header size.
        sourcePosition += item.Location.HeaderSize;

        // Data starts right after the local header. For example, offset 1000 with a 30-byte fixed
        // part and a 10-byte name gives HeaderSize 40, and the method returns 1040.
        return sourcePosition;
      }
      else
      {
        return base.OnMoveItemsSeekToData( session, sourceStream, item );
      }
    }

    /// <summary>
    /// Finishing a write pass is delegated to the zip handler's Flush on the output stream.
    /// </summary>
    protected override void Complete( FileSystemEventsSession session, Stream stream )
    {
      this.ZipHandler.Flush( session, stream );
    }

    /// <summary>
    /// Every item the engine creates is an ItemHeader, which the casts in the other overrides rely
    /// on.
    /// </summary>
    protected override StorageItem CreateItem()
    {
      return new ItemHeader();
    }

    /// <summary>
    /// Produces one item per central header until NumHeadersRead reaches the end record's total,
    /// then sets endOfStorage and returns null. It needs the EndHeader, counter and noname fields
    /// that ReadItems stores on the ZipRefreshStream.
    /// </summary>
    protected override StorageItem ReadItem( FileSystemEventsSession session, Stream source, ref bool endOfStorage )
    {
      ZipRefreshStream zipStream = source as ZipRefreshStream;
      if( zipStream == null )
        throw new ArgumentException( "source must be of type ZipRefreshStream" );

      endOfStorage = ( zipStream.NumHeadersRead >= zipStream.EndHeader.CentralHeadersTotal );
      if( endOfStorage )
        return null;

      BinaryReader rawReader = zipStream.BinaryReader;
      ZipEventsSession entryEventsSession = session as ZipEventsSession;

      // Validate that the stream is positioned at the correct location for a central header.
      byte[] signature = rawReader.ReadBytes( sizeof( int ) );
      // Fewer than 4 bytes means the stream ended where a header was expected; a wrong value means
      // the position does not hold a central file header signature.
      if( signature.Length != sizeof( int ) )
        throw new Xceed.Zip.InvalidZipStructureException( "Could not find a central header where one was expected in the zip file.", this.StorageFile );

      if( BitConverter.ToInt32( signature, 0 ) != 0x02014B50 )
        throw new Xceed.Zip.InvalidZipStructureException( "Could not find a central header where one was expected in the zip file.", this.StorageFile );

      ItemHeader item = base.ReadItem( session, zipStream, ref endOfStorage ) as ItemHeader;

      zipStream.NumHeadersRead++;

      // Nameless files get a unique path under the noname folder, such as \noname<stamp>\noname1
      // and then noname2. Nameless folders keep their empty name and are left out of the
      // first-header search below.
      if( ( item.FileName.Length == 0 ) && !( item.IsFolder ) )
      {
        int noneIndex = zipStream.NonameIndex;

        item.FileName = zipStream.NonameFolder + "\\noname" + noneIndex.ToString();

        zipStream.NonameIndex = zipStream.NonameIndex + 1;
      }

      // First header is set to the headers lowest offset that is not a folder name.
      if( item.FileName.Length > 0 )
      {
        // Keeps the lowest (disk, offset) pair, comparing disks first and offsets only on the same
        // disk. Starting from (0, 5000), an item at (0, 120) lowers it and one at (1, 0) does not.
        if( ( zipStream.FirstHeaderDisk > item.LocalHeaderDisk )
          || ( ( zipStream.FirstHeaderDisk == item.LocalHeaderDisk )
          && ( zipStream.FirstHeaderOffset > item.LocalHeaderOffset ) ) )
        {
          zipStream.FirstHeaderDisk = item.LocalHeaderDisk;
          zipStream.FirstHeaderOffset = item.LocalHeaderOffset;
        }
      }

      if( entryEventsSession != null )
        entryEventsSession.OnReadingZipItemProgression( this.StorageFile );

      return item;
    }

    /// <summary>
    /// Finalises an item after its data is written. DataSize takes the counted CompressedSize, and
    /// the State chosen at the end decides whether the update pass counts the item.
    /// </summary>
    protected override void OnClosingWriteStream(
      NotifyStream notifyStream,
      Stream destStream,
      StorageItem item )
    {
      base.OnClosingWriteStream( notifyStream, destStream, item );

      ItemHeader itemHeader = ( ItemHeader )item;
      item.Location.DataSize = itemHeader.CompressedSize;

      if( itemHeader.IsFolder )
        itemHeader.HasDescriptorHeader = false;

      // An item with no written bytes, such as an empty file, is stored with level None and
      // without encryption.
      if( itemHeader.CompressedSize == 0 )
      {
        itemHeader.CompressionMethod = ZipCompressionMethod.Stored;
        itemHeader.CompressionLevel = CompressionLevel.None;
        itemHeader.Encrypted = false;
      }

      // Set the last accessed and last modified date/time of the item.
      if( !itemHeader.Encrypted
       || ( itemHeader.EncryptionMethod != EncryptionMethod.Compatible ) )
      {
        // Both dates are set to the current time only in this branch; a Compatible-encrypted item
        // instead keeps its dates and copies EncryptionKey into OriginalEncryptionKey.
        itemHeader.LastModifiedDateTime = System.DateTime.Now;
        itemHeader.LastAccessedDateTime = itemHeader.LastModifiedDateTime;
      }
      else
      {
        itemHeader.OriginalEncryptionKey = itemHeader.EncryptionKey;
      }

      // The descriptor can only be dropped when the stream is seekable, the item is on the
      // current disk and it is not encrypted with the compatible method.
      bool seekable = destStream.CanSeek
        && ( this.ZipHandler.CurrentDiskNumber == itemHeader.LocalHeaderDisk )
        && ( !itemHeader.Encrypted || ( itemHeader.EncryptionMethod != EncryptionMethod.Compatible ) );

      // If we have a descriptor and we are seekable, we don't need the descriptor.
      if( itemHeader.HasDescriptorHeader && seekable )
      {
        // Dropping the descriptor marks the item NeedUpdate, and CalculateUpdateTotals counts
        // NeedUpdate items for the header rewrite pass.
        itemHeader.HasDescriptorHeader = false;
        itemHeader.State = StorageItemState.NeedUpdate;
      }
      else if( itemHeader.HasDescriptorHeader )
      {
        itemHeader.HasDescriptorHeader = true;
        // Here the descriptor stays and the item is UpToDate, so the update totals skip it.
        itemHeader.State = StorageItemState.UpToDate;
      }
      else
      {
        itemHeader.State = StorageItemState.UpToDate;
      }
    }

    /// <summary>
    /// Returns the offset just past the last of the first count items: its offset plus its current
    /// header, data and current footer sizes. For example, offset 0 with header 40, data 1000 and
    /// footer 12 gives 1052. count must be at least 1 and within items.
    /// </summary>
    protected override long OnGetNextOffset( IList<StorageItem> items, int count )
    {
      StorageItem lastItem = items[ count - 1 ];

      long headerSize = lastItem.CurrentHeaderSize;
      long footerSize = lastItem.CurrentFooterSize;

      return lastItem.Location.Offset + headerSize + lastItem.Location.DataSize + footerSize;
    }

    /// <summary>
    /// Maps the item's state to the reason sent with the disk request: NeedUpdate gives Updating,
    /// Discarded gives Deleting, and any other state gives Reading. The stream stack must contain
    /// an IZipStream.
    /// </summary>
    protected override void ChangeDisk(
      FileSystemEventsSession session,
      uint diskNumber,
      Stream stream,
      StorageItem item )
    {
      IZipStream zipStream = StreamStack.Find<IZipStream>( stream );
      if( zipStream == null )
        throw new ArgumentException( "stream must contain a IZipStream somewhere in the stack" );

      DiskRequiredReason reason;
      if( item.State == StorageItemState.NeedUpdate )
        reason = DiskRequiredReason.Updating;
      else if( item.State == StorageItemState.Discarded )
        reason = DiskRequiredReason.Deleting;
      else
        reason = DiskRequiredReason.Reading;

      zipStream.ChangeDisk( diskNumber, reason );
    }

    /// <summary>
    /// Resets the session's item and byte totals to zero before the base update runs, and raises
    /// the building completion after it.
    /// </summary>
    public override void Update( FileSystemEventsSession session )
    {
      ZipEventsSession entryEventsSession = session as ZipEventsSession;
      if( entryEventsSession != null )
      {
        entryEventsSession.InitializeTotalItems( 0 );
        entryEventsSession.InitializeTotalBytes( 0 );
      }

      base.Update( session );

      if( entryEventsSession != null )
        entryEventsSession.OnBuildingZipItemCompletion();
    }

    /// <summary>
    /// Adds every kept item of this storage and its slaves to the session's current totals rather
    /// than replacing them, then hands off to the base move.
    /// </summary>
    protected override void MoveItems(
      FileSystemEventsSession session,
      Stream destStream,
      Storage destStorage )
    {
      ZipEventsSession entryEventsSession = session as ZipEventsSession;
      if( entryEventsSession != null )
      {
        // Determine the next totals of the aggregated bytes and the amount of items which will be processed.
        long itemCount = entryEventsSession.ZipAllItems.Total;
        long byteCount = entryEventsSession.ZipAllFileBytes.Total;

        ZipStorage.CalculateMoveTotals( this, ref itemCount, ref byteCount );
        foreach( Storage slaveStorage in this.Slaves )
          ZipStorage.CalculateMoveTotals( slaveStorage, ref itemCount, ref byteCount );

        // Set the new totals of the aggregated bytes and the amount of items, which will be processed.
        entryEventsSession.InitializeTotalItems( itemCount );
        entryEventsSession.InitializeTotalBytes( byteCount );
      }

      base.MoveItems( session, destStream, destStorage );
    }

    /// <summary>
    /// The item's size becomes the current byte total, and an item progression is raised before the
    /// base moves the item.
    /// </summary>
    protected override void OnPreparingItemMove(
      FileSystemEventsSession session,
      StorageItem item,
      long itemSize,
      Stream destStream )
    {
      ZipEventsSession entryEventsSession;

      if( ( entryEventsSession = session as ZipEventsSession ) != null )
      {
        entryEventsSession.InitializeCurrentTotalBytes( itemSize );
        entryEventsSession.OnBuildingZipItemProgression( this.StorageFile );
      }

      base.OnPreparingItemMove( session, item, itemSize, destStream );
    }

    protected override void OnMovingItem(
      FileSystemEventsSession session,
      long bytesWritten )
    {
      ZipEventsSession entryEventsSession;

      if( ( entryEventsSession = session as ZipEventsSession ) != null )
        entryEventsSession.OnBuildingZipByteProgression( bytesWritten );

      base.OnMovingItem( session, bytesWritten );
    }

    protected override void OnItemMoved(
      FileSystemEventsSession session,
      StorageItem item,
      Stream destStream )
    {
      // Byte completion is raised only after the base has finished with the item.
      base.OnItemMoved( session, item, destStream );

      ZipEventsSession entryEventsSession;

      if( ( entryEventsSession = session as ZipEventsSession ) != null )
        entryEventsSession.OnBuildingZipByteCompletion();
    }

    /// <summary>
    /// Works like MoveItems, except that this storage contributes only NeedUpdate items, while
    /// slave items are still counted with the move totals.
    /// </summary>
    protected override void UpdateItems(
      FileSystemEventsSession session,
      Stream destStream )
    {
      ZipEventsSession entryEventsSession = session as ZipEventsSession;
      if( entryEventsSession != null )
      {
        // Determine the next totals of the aggregated bytes and the amount of items which will be processed.
        long itemCount = entryEventsSession.ZipAllItems.Total;
        long byteCount = entryEventsSession.ZipAllFileBytes.Total;

        ZipStorage.CalculateUpdateTotals( this, ref itemCount, ref byteCount );
        foreach( Storage slaveStorage in this.Slaves )
          ZipStorage.CalculateMoveTotals( slaveStorage, ref itemCount, ref byteCount );

        // Set the new totals of the aggregated bytes and the amount of items, which will be processed.
        entryEventsSession.InitializeTotalItems( itemCount );
        entryEventsSession.InitializeTotalBytes( byteCount );
      }

      base.UpdateItems( session, destStream );
    }

    /// <summary>
    /// Same progress sequence as OnPreparingItemMove, applied to the update pass.
    /// </summary>
    protected override void OnPrepartingItemUpdate(
      FileSystemEventsSession session,
      StorageItem item,
      long itemSize,
      Stream destStream )
    {
      ZipEventsSession entryEventsSession = session as ZipEventsSession;

      if( entryEventsSession != null )
      {
        entryEventsSession.InitializeCurrentTotalBytes( itemSize );
        entryEventsSession.OnBuildingZipItemProgression( this.StorageFile );
      }

      base.OnPrepartingItemUpdate( session, item, itemSize, destStream );
    }

    protected override void OnUpdatingItem(
      FileSystemEventsSession session,
      StorageItem item,
      long bytesWritten )
    {
      ZipEventsSession entryEventsSession;

      if( ( entryEventsSession = session as ZipEventsSession ) != null )
        entryEventsSession.OnBuildingZipByteProgression( bytesWritten );

      base.OnUpdatingItem( session, item, bytesWritten );
    }

    protected override void OnItemUpdated(
      FileSystemEventsSession session,
      StorageItem item,
      Stream destStream )
    {
      base.OnItemUpdated( session, item, destStream );

      ZipEventsSession entryEventsSession;

      if( ( entryEventsSession = session as ZipEventsSession ) != null )
        entryEventsSession.OnBuildingZipByteCompletion();
    }

    /// <summary>
    /// Counts items that stay in the archive, UpToDate or NeedUpdate, with their full on-disk size.
    /// For example, header 46, data 1000 and footer 0 add 1046 bytes and one item; Discarded items
    /// add nothing.
    /// </summary>
    private static void CalculateMoveTotals(
      Storage storage,
      ref long itemCount,
      ref long byteCount )
    {
      foreach( StorageItem item in storage.Items )
      {
        if( ( item.State == StorageItemState.UpToDate )
         || ( item.State == StorageItemState.NeedUpdate ) )
        {
          byteCount += item.CurrentHeaderSize;
          byteCount += item.Location.DataSize;
          byteCount += item.CurrentFooterSize;

          itemCount += 1;
        }
      }
    }

    /// <summary>
    /// Counts only NeedUpdate items, and only the header and footer sizes from Location, without
    /// the data size. Items whose two sizes sum to 0 add neither bytes nor a count.
    /// </summary>
    private static void CalculateUpdateTotals(
      Storage storage,
      ref long itemCount,
      ref long byteCount )
    {
      foreach( StorageItem item in storage.Items )
      {
        if( item.State == StorageItemState.NeedUpdate )
        {
          long bytes = item.Location.HeaderSize + item.Location.FooterSize;
          if( bytes > 0 )
          {
            byteCount += bytes;
            itemCount += 1;
          }
        }
      }
    }
  }
}
