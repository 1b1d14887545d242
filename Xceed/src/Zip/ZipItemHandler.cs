/*
 * Represents one entry of a zip archive on top of the generic storage item handler, keeping its
 * metadata in an ItemHeader that the properties read and write. Reading goes through OpenRead,
 * which passes the password as context; OnPreparingStorageOpenRead moves to the disk holding the
 * local header, and OnPreparingReadStream layers decryption, decompression and CRC checking over
 * the raw stream. Writing goes through the OpenWrite overload that packs its arguments into an
 * OpenWriteContext; OpenWrite resets the header's sizes and CRC, OnPreparingWriteStream layers
 * compression over encryption, and OnWritingToStream accumulates CRC and size as data passes.
 * Afterwards WriteLocalHeader, WriteDescriptorHeader and WriteCentralHeader settle the header
 * flags, state and end-header totals.
 */
using System;
using System.IO;

using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Storage;
using Xceed.Utils.Streams;

namespace Xceed.Zip
{
	internal sealed class ZipItemHandler : StorageItemHandler
	{
		/// <summary>
		/// Shared with the base class; also exposed through the typed ZipHandler property.
		/// </summary>
		private ZipHandler m_zipHandler;

		/// <summary>
		/// Starts true; cleared only when the constructor gets a name ending in a separator, and
		/// set again whenever a folder's metadata changes or the folder is created.
		/// </summary>
		private bool m_folderPersistent = true;

		private AbstractFile m_tempFile;

		private ItemHeader m_header;

		private bool m_isRootFolder;

		/// <summary>
		/// Built on the first IncrementFullName call and reused by later calls together with
		/// m_copyIndex.
		/// </summary>
		private string m_copyTemplate = string.Empty;

		private int m_copyIndex;

		/// <summary>
		/// When true, a write with the compatible encryption method stamps the current time into
		/// the header; OnClosingWriteStream sets it back to true after each write.
		/// </summary>
		private bool m_touchFile = true;

		public ZipItemHandler(ZipHandler zipHandler, ItemHeader header) : base(zipHandler, header)
		{
			if (zipHandler == null)
				throw new ArgumentNullException("zipHandler");
			if (header == null)
				throw new ArgumentNullException("header");

			m_zipHandler = zipHandler;
			m_header = header;
		}

		/// <summary>
		/// A one-character name is treated as an existing item, and the next constructor marks it
		/// as the root folder.
		/// </summary>
		public ZipItemHandler(ZipHandler zipHandler, string fullName) : this(zipHandler, fullName, fullName.Length == 1)
		{
		}

		public ZipItemHandler(ZipHandler zipHandler, string fullName, bool exists) : base(zipHandler, exists)
		{
			if (zipHandler == null)
				throw new ArgumentNullException("zipHandler");
			if (fullName == null)
				throw new ArgumentNullException("fullName");

			m_zipHandler = zipHandler;
			m_item = m_header = new ItemHeader(fullName);
			m_isRootFolder = (fullName.Length == 1);

			// A name with a trailing separator starts as a non-persistent folder.
			if (fullName.EndsWith(Path.DirectorySeparatorChar.ToString()))
				m_folderPersistent = false;
		}

		public override bool IsRootFolder
		{
			get
			{
				return m_isRootFolder;
			}
		}

		/// <summary>
		/// Always false, so the base class applies no length limit to names inside the archive.
		/// </summary>
		protected override bool FullNameTooLong(string path, string name)
		{
			return false;
		}

		protected override void OnPreparingStorageOpenRead(FileSystemEventsSession session, FileShare share, object context)
		{
			base.OnPreparingStorageOpenRead(session, share, context);

			// Both the handler's current disk and the header's storage location must point at the
			// local header's disk before reading starts.
			if (m_zipHandler.CurrentDiskNumber != m_header.LocalHeaderDisk)
			{
				m_zipHandler.ChangeDisk(session as ZipEventsSession, m_header.LocalHeaderDisk, DiskRequiredReason.Reading);
				m_header.Location.Storage.DiskChanged(false, m_zipHandler.CurrentDiskNumber, m_zipHandler.CurrentZipFile);
			}
		}

		protected override Stream OnPreparingReadStream(FileSystemEventsSession session, FileShare share, Stream innerStream, object context)
		{
			// OpenRead passes the decryption password as the context object.
			string decryptionPassword = (string)context;
			innerStream = base.OnPreparingReadStream(session, share, innerStream, context);

			try
			{
				bool useChecksumStream = true;

				if (Encrypted)
				{
					// Validate the pwd.
					if (decryptionPassword.Length == 0)
						throw new InvalidDecryptionPasswordException("The decryption password is empty.", m_zipHandler.LastZipFile);

					switch (m_header.EncryptionMethod)
					{
						case EncryptionMethod.Compatible:
							// When a descriptor header was used, the CRC was unknown at the time
							// the local header was written, so the stored key is used; otherwise
							// the top 16 bits of the CRC are used, e.g. 0x12345678 >> 16 gives
							// 0x1234.
							long checkBits = (m_header.HasDescriptorHeader) ? m_header.OriginalEncryptionKey : (Crc32 >> 16);

							try
							{
								// The ZCryptStream constructor reports a bad password as
								// ZCryptException, which is turned into the password exception
								// here.
								innerStream = new ZCryptStream(innerStream, decryptionPassword, checkBits, false);
							}
							catch (ZCryptException)
							{
								throw new InvalidDecryptionPasswordException("The decryption password is invalid.");
							}
							break;
						case EncryptionMethod.WinZipAes:
							Licenser.VerifyLicense(FeatureID.WinZipAes);
							innerStream = new AesEncryptionStream(innerStream, decryptionPassword, m_header.EncryptionStrength, false);

							// no need to check the crc since AES checks its integrity
							useChecksumStream = false;
							break;
						default:
							throw new FileSystemInternalException("Unexpected encryption method.");
					}
				}

				try
				{
					// Decompression wraps the decryption stream, so data is decrypted first and
					// then decompressed, the reverse of the write order.
					if (CompressionMethod != CompressionMethod.LZMA)
						innerStream = new CompressedStream(innerStream, CompressionMethod, CompressionLevel);
					else
					{
						// Use a special CompressedStream due to
						// the different LZMA data format in the Zip file
						long compressedSize = CompressedSize;
						long uncompressedSize = UncompressedSize;
						// The LZMA decompressor needs both sizes from the header rather than the
						// method and level.
						Decompressor d = new ManagedLZMADecompressor(compressedSize, uncompressedSize, LZMAHeaderType.Zip);
						innerStream = new CompressedStream(innerStream, d);
					}
				}
				catch (ArgumentException e)
				{
					throw new InvalidZipStructureException("The file is compressed with an unknown compression method.", m_zipHandler.LastZipFile, e);
				}

				// The checksum stream compares the data read against the header's Crc32; AES
				// entries skip this because useChecksumStream was cleared.
				if (useChecksumStream)
					return new ChecksumStream(innerStream, ChecksumType.CRC32, (int)Crc32);

				return innerStream;
			}
			catch
			{
				throw;
			}
		}

		public override Stream OpenWrite(FileSystemEventsSession session, object _context)
		{
			if (IsFolder)
				throw new FileSystemInternalException("An unexpected attempt was made to open a folder for writing.", m_zipHandler.LastZipFile);

			// Our extension to the base method used for passing
			// additional information is open-write context.

			OpenWriteContext context = (OpenWriteContext)(_context);

			// Sizes and CRC start at zero because OnWritingToStream adds to them as data is
			// written; the descriptor flag is set because these values are unknown when the local
			// header goes out, and WriteLocalHeader or WriteDescriptorHeader may clear it later.
			m_header.HasDescriptorHeader = true;
			m_header.UncompressedSize = 0;
			m_header.CompressedSize = 0;
			m_header.Crc32 = 0;
			// The checked cast throws an OverflowException if the method value doesn't fit in an
			// unsigned 16-bit number.
			m_header.CompressionMethod = (ZipCompressionMethod)checked((ushort)context.CompressionMethod);
			m_header.CompressionLevel = context.CompressionLevel;
			// Any non-empty password marks the entry as encrypted.
			m_header.Encrypted = context.EncryptionPassword.Length != 0;
			m_header.EncryptionMethod = context.EncryptionMethod;
			m_header.EncryptionStrength = context.EncryptionStrength;
			m_header.LanguageEncoding = (context.TextEncoding == TextEncoding.Unicode);
			m_header.UnicodeOnNonASCIIOnly = (context.UnicodeUsagePolicy == UnicodeUsagePolicy.NonASCIIOnly);

			return base.OpenWrite(session, _context);
		}

		protected override Stream OnPreparingWriteStream(FileSystemEventsSession session, Stream stream, object _context)
		{
			OpenWriteContext context = (OpenWriteContext)_context;

			// The base stream is prepared first; encryption and compression are then layered over
			// it.
			stream = base.OnPreparingWriteStream(session, stream, context);

			// Check for licensing limitations.
			if (context.CompressionMethod == CompressionMethod.Deflated64)
				Licenser.VerifyLicense(FeatureID.Deflate64);
			else if (context.CompressionMethod == CompressionMethod.BWT ||
				context.CompressionMethod == CompressionMethod.BZip2)
				Licenser.VerifyLicense(FeatureID.BZip2_BWT);
			else if (context.CompressionMethod == CompressionMethod.PPMd)
				Licenser.VerifyLicense(FeatureID.PPMd);

			CompressedStream compressedStream = null;
			// Defaults to the storage stream, so an entry without a password is compressed
			// straight into storage.
			Stream encryptionStream = stream;

			try
			{
				if (context.EncryptionPassword.Length > 0)
				{
					// The stream consumer knows the complete
					// size of the file at this point but doesn't update
					// the Zip structures until the file has completely
					// been written to the stream.

					switch (context.EncryptionMethod)
					{
						case EncryptionMethod.Compatible:
							// The timestamps are written before the ZCryptStream constructor reads
							// m_header.EncryptionKey.
							if (TouchFile)
							{
								m_header.LastModifiedDateTime = DateTime.Now;
								m_header.LastAccessedDateTime = m_header.LastModifiedDateTime;
							}
							encryptionStream = new ZCryptStream(stream, context.EncryptionPassword, m_header.EncryptionKey, true);
							break;
						case EncryptionMethod.WinZipAes:
							Licenser.VerifyLicense(FeatureID.WinZipAes);
							encryptionStream = new AesEncryptionStream(stream, context.EncryptionPassword, context.EncryptionStrength, true);
							break;
						default:
							throw new FileSystemInternalException("Unexpected encryption method.");
					}
				}

				if (context.CompressionMethod == CompressionMethod.LZMA)
				{
					// Use a special CompressedStream due to
					// the different LZMA data format in the Zip file
					m_header.UsesLZMAEndOfStreamMarker = true;

					// Data is compressed first and then passed to the encryption stream below it.
					compressedStream =
						new CompressedStream(encryptionStream,
						(Compressor)new ManagedLZMACompressor(context.CompressionLevel, LZMAHeaderType.Zip));
				}
				else
					compressedStream = new CompressedStream(encryptionStream, context.CompressionMethod, context.CompressionLevel);
			}
			catch (Exception e)
			{
				// exception occured while creating the CompressedStream

				if (compressedStream != null)
					compressedStream.Close();
				else
					if (stream != null)
						stream.Close();

				// On failure the storage stream is closed, and compression-engine errors are
				// rethrown as a ZipIOException.
				if (e is CompressionException)
					throw new ZipIOException("An exception occurred in the compression engine.", m_zipHandler.LastZipFile, e);
				else
					throw;
			}

			// Iterates backwards so RemoveAt doesn't shift entries that haven't been visited yet;
			// unknown extra headers are always kept.
			int i = m_header.ExtraHeaders.Count;
			while (--i >= 0)
			{
				// Remove extra headers that were added during an update operation
				// if they are not needed anymore, e.g. remove AES and Zip64 extra
				// headers if the ArchiveTool target isn't enough anymore.
				ExtraHeader extraHeader = m_header.ExtraHeaders[i];

				if (!(extraHeader is UnknownExtraHeader))
				{
					if (ZipHandler.AvailableExtraHeaders.Find(extraHeader.Signature) == null)
						m_header.ExtraHeaders.RemoveAt(i);
				}
			}

			return compressedStream;
		}

		/// <summary>
		/// Hides the base property so callers get the typed handler.
		/// </summary>
		public new ZipHandler ZipHandler
		{
			get
			{
				return m_zipHandler;
			}
		}

		public override bool IsFolder
		{
			get
			{
				return m_header.IsFolder;
			}
		}

		public FileAttributes FileAttributes
		{
			get
			{
				return m_header.FileAttributes;
			}
			set
			{
				// The Directory bit must match IsFolder, so attributes can never switch an item
				// between file and folder.
				if (((value & FileAttributes.Directory) == 0) && IsFolder)
					throw new ArgumentException("A folder can't be turned into a file.");

				if (((value & FileAttributes.Directory) != 0) && !IsFolder)
					throw new ArgumentException("A file can't be turn into a folder.");

				// Only a real change marks the item for update, and it makes a folder persistent.
				if (m_header.FileAttributes != value)
				{
					m_header.FileAttributes = value;
					if (IsFolder)
						FolderPersistent = true;
					RequiresUpdate();
				}
			}
		}

		public DateTime CreationDateTime
		{
			get
			{
				return m_header.CreationDateTime;
			}
			set
			{
				if (m_header.CreationDateTime != value)
				{
					m_header.CreationDateTime = value;
					if (IsFolder)
						FolderPersistent = true;
					RequiresUpdate();
				}
			}
		}

		public DateTime LastModifiedDateTime
		{
			get
			{
				return m_header.LastModifiedDateTime;
			}
			set
			{
				// For a file using the compatible encryption method with a descriptor header, new
				// values are silently ignored; SetLastModifiedDateTimeCore bypasses this check.
				if (!IsFolder && Encrypted && this.EncryptionMethod == EncryptionMethod.Compatible && m_header.HasDescriptorHeader)
					return;

				SetLastModifiedDateTimeCore(value);
			}
		}

		public void SetLastModifiedDateTimeCore(DateTime value)
		{
			if (m_header.LastModifiedDateTime != value)
			{
				m_header.LastModifiedDateTime = value;
				if (IsFolder)
					FolderPersistent = true;
				RequiresUpdate();
			}
		}

		/// <summary>
		/// Cleared by a caller to keep the existing timestamps on the next compatible-encrypted
		/// write only.
		/// </summary>
		public bool TouchFile
		{
			get
			{
				return m_touchFile;
			}

			set
			{
				m_touchFile = value;
			}
		}

		public DateTime LastAccessDateTime
		{
			get
			{
				return m_header.LastAccessedDateTime;
			}
			set
			{
				if (m_header.LastAccessedDateTime != value)
				{
					m_header.LastAccessedDateTime = value;
					if (IsFolder)
						FolderPersistent = true;
					RequiresUpdate();
				}
			}
		}

		public CompressionLevel CompressionLevel
		{
			get
			{
				return m_header.CompressionLevel;
			}
			set
			{
				m_header.CompressionLevel = value;
			}
		}

		public CompressionMethod CompressionMethod
		{
			get
			{
				return (CompressionMethod)m_header.CompressionMethod;
			}
			set
			{
				// Check for licensing limitations.
				if (value == CompressionMethod.Deflated64)
					Licenser.VerifyLicense(FeatureID.Deflate64);
				else if (value == CompressionMethod.BWT ||
					value == CompressionMethod.BZip2)
					Licenser.VerifyLicense(FeatureID.BZip2_BWT);
				else if (value == CompressionMethod.PPMd)
					Licenser.VerifyLicense(FeatureID.PPMd);

				// The same license checks and checked cast as in OnPreparingWriteStream apply when
				// the method is set directly.
				m_header.CompressionMethod = (ZipCompressionMethod)checked((ushort)value);
			}
		}

		public uint Crc32
		{
			get
			{
				return m_header.Crc32;
			}
			set
			{
				m_header.Crc32 = value;
			}
		}

		public long CompressedSize
		{
			get
			{
				return m_header.CompressedSize;
			}
			set
			{
				m_header.CompressedSize = value;
			}
		}

		public long UncompressedSize
		{
			get
			{
				return m_header.UncompressedSize;
			}
			set
			{
				m_header.UncompressedSize = value;
			}
		}

		public string FileComment
		{
			get
			{
				return m_header.FileComment;
			}
			set
			{
				if (m_header.FileComment != value)
				{
					m_header.FileComment = value;
					if (IsFolder)
						FolderPersistent = true;
					RequiresUpdate();
				}
			}
		}

		public bool Encrypted
		{
			get
			{
				return m_header.Encrypted;
			}
		}

		public EncryptionMethod EncryptionMethod
		{
			get
			{
				return m_header.EncryptionMethod;
			}
		}

		public int EncryptionStrength
		{
			get
			{
				return m_header.EncryptionStrength;
			}
		}

		/// <summary>
		/// Read and written by the metadata setters, OnCreated and the constructor.
		/// </summary>
		public bool FolderPersistent
		{
			get
			{
				return m_folderPersistent;
			}
			set
			{
				m_folderPersistent = value;
			}
		}

		public uint DiskNumber
		{
			get
			{
				return m_header.LocalHeaderDisk;
			}
		}

		public bool UsesTempFile
		{
			get
			{
				return (m_tempFile != null);
			}
		}

		public ExtraHeaderList ExtraHeaders
		{
			get
			{
				return m_header.ExtraHeaders;
			}
		}

		public bool LanguageEncoding
		{
			get
			{
				return m_header.LanguageEncoding;
			}
			set
			{
				m_header.LanguageEncoding = value;
			}
		}

		public bool UnicodeOnNonASCIIOnly
		{
			get
			{
				return m_header.UnicodeOnNonASCIIOnly;
			}
			set
			{
				m_header.UnicodeOnNonASCIIOnly = value;
			}
		}

		/// <summary>
		/// The password travels to OnPreparingReadStream as the context; compression and IO errors
		/// from the whole read setup are rethrown as ZipIOException.
		/// </summary>
		public new Stream OpenRead(FileSystemEventsSession session, FileShare share, string decryptionPassword)
		{
			try
			{
				return base.OpenRead(session, share, decryptionPassword);
			}
			catch (CompressionException e)
			{
				throw new ZipIOException("An exception occurred in the compression engine.", m_zipHandler.LastZipFile, e);
			}
			catch (IOException e)
			{
				throw new ZipIOException((AbstractFile)null, e);
			}
		}

		/// <summary>
		/// The context is cast back from object by OpenWrite and OnPreparingWriteStream.
		/// </summary>
		public Stream OpenWrite(FileSystemEventsSession session, FileShare share, CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword, EncryptionMethod encryptionMethod, int encryptionStrength, TextEncoding textEncoding, UnicodeUsagePolicy unicodeUsagePolicy)
		{
			OpenWriteContext context = new OpenWriteContext();
			context.CompressionMethod = compressionMethod;
			context.CompressionLevel = compressionLevel;
			context.EncryptionPassword = encryptionPassword;
			context.EncryptionMethod = encryptionMethod;
			context.EncryptionStrength = encryptionStrength;
			context.TextEncoding = textEncoding;
			context.UnicodeUsagePolicy = unicodeUsagePolicy;

			return OpenWrite(session, context);
		}

		public void WriteCentralHeader(Stream stream, EndHeader endHeader)
		{
			if (stream == null)
				throw new ArgumentNullException("stream");
			if (endHeader == null)
				throw new ArgumentNullException("endHeader");

			int size;

			// The central header offset returned for the first entry becomes the central directory
			// start in the end header.
			// The disk number is read before the write, so a disk change during the write resets
			// the per-disk counter below.
			uint diskNumber = m_zipHandler.CurrentDiskNumber;
			long offset = m_header.WriteCentralHeader(stream, out size);
			if (endHeader.CentralHeadersTotal == 0)
			{
				endHeader.CentralDirectoryOffset = offset;
				endHeader.CentralDiskNumber = m_zipHandler.CurrentDiskNumber;
			}
			else
			{
				if (m_zipHandler.CurrentDiskNumber != diskNumber)
					endHeader.CentralHeadersCurrentDisk = 0;
			}

			// Each header's byte size is added to the directory size; checked arithmetic throws
			// instead of wrapping on overflow.
			endHeader.CentralDirectorySize = checked(endHeader.CentralDirectorySize + (ulong)size);
			checked
			{
				// Example: for the first entry, total is 0, so the offset and disk are recorded
				// and both counters become 1; for a later entry whose write crossed to a new disk,
				// the per-disk counter is reset to 0 and then becomes 1.
				endHeader.CentralHeadersCurrentDisk++;
				endHeader.CentralHeadersTotal++;
			}
		}

		public void WriteLocalHeader(FileSystemEventsSession session, ZipStream stream)
		{
			try
			{
				// The descriptor header is only kept for files encrypted
				// with the compatible encryption method.

				if (!IsFolder)
				{
					if (!Encrypted || this.EncryptionMethod != EncryptionMethod.Compatible)
						m_header.HasDescriptorHeader = false;
				}
				else
					m_header.HasDescriptorHeader = false;

				// Same pruning as in OnPreparingWriteStream, run again before the local header is
				// written.
				int i = m_header.ExtraHeaders.Count;
				while (--i >= 0)
				{
					// Remove extra headers that were added during an update operation
					// if they are not needed anymore, e.g. remove AES and Zip64 extra
					// headers if the ArchiveTool target isn't enough anymore.
					ExtraHeader extraHeader = m_header.ExtraHeaders[i];

					if (!(extraHeader is UnknownExtraHeader))
					{
						if (ZipHandler.AvailableExtraHeaders.Find(extraHeader.Signature) == null)
							m_header.ExtraHeaders.RemoveAt(i);
					}
				}
			}
			catch (FileSystemIOException e)
			{
				// Both IO exception types are rethrown as ZipIOException tied to the last zip
				// file.
				throw new ZipIOException(m_zipHandler.LastZipFile, e);
			}
			catch (IOException e)
			{
				throw new ZipIOException(m_zipHandler.LastZipFile, e);
			}
		}

		public void WriteDescriptorHeader(Stream stream)
		{
			// The descriptor is unnecessary when the flag is off, or when the stream can seek, is
			// still on the local header's disk, and the entry isn't compatible-encrypted.
			if (!m_header.HasDescriptorHeader ||
				(stream.CanSeek && m_zipHandler.CurrentDiskNumber == m_header.LocalHeaderDisk && (!Encrypted || this.EncryptionMethod != EncryptionMethod.Compatible)))
			{
				// The local header had the correct information. There's no need
				// to write the option descriptor header
				// because the local header already did it.

				if (m_header.HasDescriptorHeader)
				{
					m_header.HasDescriptorHeader = false;
					// The flag was dropped here, so the item is marked as needing an update rather
					// than up to date.
					m_header.State = StorageItemState.NeedUpdate;
				}
				else
					m_header.State = StorageItemState.UpToDate;
			}
			else
			{
				// We have write the descriptor file because the local header
				// had fake information.

				m_header.HasDescriptorHeader = true;
				m_header.State = StorageItemState.UpToDate;
			}
		}

		protected override void OnCreated()
		{
			// A single time value is shared so all three timestamps match.
			DateTime now = DateTime.Now;
			// MinValue means no time was ever set, so the timestamps are initialized once here.
			if (LastModifiedDateTime == DateTime.MinValue)
			{
				LastModifiedDateTime = now;
				CreationDateTime = now;
				LastAccessDateTime = now;
			}

			if (IsFolder)
				FolderPersistent = true;

			base.OnCreated();
		}

		protected override void OnDeleted()
		{
			base.OnDeleted();
		}

		/// <summary>
		/// Any exception from the delete is ignored.
		/// </summary>
		public void ClearTempFile()
		{
			try
			{
				if (m_tempFile != null)
					m_tempFile.Delete();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Example: "report.txt" gives the template "report({0}).txt", so successive calls produce
		/// "report(1).txt", "report(2).txt" and so on; the template is built only once, so the
		/// numbers never nest.
		/// </summary>
		public void IncrementFullName()
		{
			if (++m_copyIndex == 1)
			{
				string fileName = m_header.FileName;
				// request the original extension
				string extension = Path.GetExtension(fileName);
				if (extension.Length > 0)
					fileName = fileName.Substring(0, fileName.Length - extension.Length);

				m_copyTemplate = String.Format("{0}({{0}}){1}", fileName, extension);
			}

			m_header.FileName = String.Format(m_copyTemplate, m_copyIndex.ToString());
		}

		private void OnReadingFromStreamEvent(object sender, DataNotifyStreamArgs args)
		{
		}

		protected override void OnWritingToStream(NotifyStream stream, DataNotifyStreamArgs args)
		{
			// Receives the data written by the caller before compression.
			ItemHeader header = this.m_header;

			// Compute the crc of, and the size of, the uncompressed data.

			if (!header.Encrypted || header.EncryptionMethod != EncryptionMethod.WinZipAes)
				header.Crc32 = ChecksumStream.CalculateCrc32(args.Buffer, args.Offset, args.Count, header.Crc32);
			header.UncompressedSize += args.Count;
		}

		protected override void OnClosingWriteStream(NotifyStream stream, Stream storageStream)
		{
			// Restores the default so a cleared TouchFile affects a single write.
			TouchFile = true;
		}

		/// <summary>
		/// Carries OpenWrite arguments through the object-typed context parameter of the base
		/// methods.
		/// </summary>
		private class OpenWriteContext
		{
			public CompressionMethod CompressionMethod;
			public CompressionLevel CompressionLevel;
			public string EncryptionPassword;
			public EncryptionMethod EncryptionMethod;
			public int EncryptionStrength;
			public TextEncoding TextEncoding;
			public UnicodeUsagePolicy UnicodeUsagePolicy;
		}
	}
}
