/*
 * Defines an exception hierarchy for file system operations, rooted in FileSystemException, which
 * derives from ApplicationException and can carry the FileSystemItem involved. The base Message
 * property appends that item's runtime type and full name to the plain text. Each subclass adds
 * only a private default message. Constructors that take no message string pass that default up,
 * and every other argument goes straight to the matching base constructor, so the subclasses
 * differ from one another only in type and default text.
 */
using System;

namespace Xceed.FileSystem
{
    public class FileSystemException : ApplicationException
    {
        public FileSystemException(string message):
          base(message)
        {
        }

        public FileSystemException(string message, Exception inner):
          base(message, inner)
        {
        }

        /// <summary>
        /// The item is stored without a null check; a null item makes Message fall back to the
        /// plain base text.
        /// </summary>
        public FileSystemException(string message, FileSystemItem item): 
          base(message)
        {
            m_item = item;
        }

        public FileSystemException(string message, FileSystemItem item,
          Exception inner):
          base(message, inner)
        {
            m_item = item;
        }

        /// <summary>
        /// The setter lets the item be replaced after construction, and Message reads it again on
        /// every access.
        /// </summary>
        public FileSystemItem Item
        {
            get { return m_item; }
            set { m_item = value; }
        }

        /// <summary>
        /// The text is rebuilt on each read as three lines: the base message, "Type: " with the
        /// item's runtime type name, and "FullName: " with the item's FullName. With no item, only
        /// the base message is returned.
        /// </summary>
        public override string Message
        {
            get
            {
                string message = base.Message;
                string item;

                if (Item != null)
                {
                    // The catch has no exception type, so any failure while building the extra
                    // lines, such as a throwing FullName getter, is swallowed and the plain base
                    // message is returned instead.
                    try
                    {
                        item = message + Utils.Environment.XceedEnvironment.NewLine
                          + @"Type: " + Item.GetType().ToString()
                          + Utils.Environment.XceedEnvironment.NewLine
                          + @"FullName: " + Item.FullName;
                    }
                    catch
                    {
                        return message;
                    }
                }
                else
                    return message;

                return item;
            }
        }

        /// <summary>
        /// Null by default, so the constructors that take only a message, or a message and an inner
        /// exception, produce the plain message.
        /// </summary>
        private FileSystemItem m_item = null;
    }

    /// <summary>
    /// Used for unexpected failures. FileSystemEventsSession.OnException wraps exceptions in this
    /// type through the constructor that takes only an inner exception, so the default message
    /// below applies there.
    /// </summary>
    public class FileSystemInternalException:FileSystemException
    {
        public FileSystemInternalException():
          base(m_defaultMessage)
        {
        }

        public FileSystemInternalException(string message):
          base(message)
        {
        }

        public FileSystemInternalException(FileSystemItem item):
          base(m_defaultMessage, item)
        {
        }

        public FileSystemInternalException(string message,
          FileSystemItem item):
          base(message, item)
        {
        }

        public FileSystemInternalException(Exception inner):
          base(m_defaultMessage, inner)
        {
        }

        public FileSystemInternalException(string message,
          Exception inner): 
          base(message, inner)
        {
        }

        public FileSystemInternalException(FileSystemItem item,
          Exception inner):
          base(m_defaultMessage, item ,inner)
        {
        }

        public FileSystemInternalException(string message,
          FileSystemItem item, Exception inner):
          base(message, item, inner)
        {
        }

        /// <summary>
        /// A const is implicitly static, which is why the constructor initializers above can pass
        /// it to base(); an instance field could not be referenced there.
        /// </summary>
        private const string m_defaultMessage =
          @"An unexpected internal failure occurred in the FileSystem " +
          @"component, or one of its descendants.";
    }

    /// <summary>
    /// Has only three constructors; the one that takes only a message leaves Item null.
    /// </summary>
    public class FileSystemIOException:FileSystemException
    {
        public FileSystemIOException(string message):
          base(message)
        {
        }

        public FileSystemIOException(string message,
          FileSystemItem item, Exception inner):
          base(message, item, inner)
        {
        }

        public FileSystemIOException(FileSystemItem item, Exception inner):
          base(m_defaultMessage, item, inner)
        {
        }

        private const string m_defaultMessage =
          @"An I/O exception occurred while reading from or writing to " +
          @"a file item.";
    }

    /// <summary>
    /// Every constructor of this type and of the four item exceptions below takes the item, so
    /// Message always has an item to report unless null is passed explicitly.
    /// </summary>
    public class FileSystemNotSupportedException:FileSystemException
    {
        public FileSystemNotSupportedException(FileSystemItem item):
          base(m_defaultMessage, item)
        {
        }

        public FileSystemNotSupportedException(string message,
          FileSystemItem item): 
          base(message, item)
        {
        }

        public FileSystemNotSupportedException(FileSystemItem item, 
          Exception inner): 
          base(m_defaultMessage, item, inner)
        {
        }

        public FileSystemNotSupportedException(string message,
          FileSystemItem item, Exception inner): 
          base(message, item, inner)
        {
        }

        private const string m_defaultMessage =
          @"The requested operation is not supported by the item.";
    }

    public class ItemAlreadyExistsException:FileSystemException
    {
        public ItemAlreadyExistsException(FileSystemItem item):
          base(m_defaultMessage, item)
        {
        }

        public ItemAlreadyExistsException(string message, 
          FileSystemItem item):
          base(message, item)
        {
        }

        public ItemAlreadyExistsException(FileSystemItem item, 
          Exception inner):
          base(m_defaultMessage, item, inner)
        {
        }

        public ItemAlreadyExistsException(string message,
          FileSystemItem item, Exception inner):
          base(message, item, inner)
        {
        }

        private const string m_defaultMessage =
          @"Cannot perform the requested operation on an item that " +
          @"exists.";
    }

    public class ItemDoesNotExistException:FileSystemException
    {
        public ItemDoesNotExistException(FileSystemItem item):
          base(m_defaultMessage, item)
        {
        }

        public ItemDoesNotExistException(string message,
          FileSystemItem item):
          base(message, item)
        {
        }

        public ItemDoesNotExistException(FileSystemItem item, 
          Exception inner):
          base(m_defaultMessage, item, inner)
        {
        }

        public ItemDoesNotExistException(string message,
          FileSystemItem item, Exception inner):
          base(message, item, inner)
        {
        }

        private const string m_defaultMessage =
          @"Cannot perform the requested operation on an item that " +
          @"does not exist.";
    }

    public class ItemIsReadOnlyException:FileSystemException
    {
        public ItemIsReadOnlyException(FileSystemItem item):
          base(m_defaultMessage, item)
        {
        }

        public ItemIsReadOnlyException(string message,
          FileSystemItem item):
          base(message, item)
        {
        }

        public ItemIsReadOnlyException(FileSystemItem item, 
          Exception inner):
          base(m_defaultMessage, item, inner)
        {
        }

        public ItemIsReadOnlyException(string message,
          FileSystemItem item, Exception inner):
          base(message, item, inner)
        {
        }

        private const string m_defaultMessage =
          @"Cannot perform the requested operation on an item that " +
          @"has the read-only attribute.";
    }

    public class ItemIsRootFolderException:FileSystemException
    {
        public ItemIsRootFolderException(FileSystemItem item):
          base(m_defaultMessage, item)
        {
        }

        public ItemIsRootFolderException(string message,
          FileSystemItem item):
          base(message, item)
        {
        }

        public ItemIsRootFolderException(FileSystemItem item,
          Exception inner):
          base(m_defaultMessage, item, inner)
        {
        }

        public ItemIsRootFolderException(string message,
          FileSystemItem item, Exception inner):
          base(message, item, inner)
        {
        }

        private const string m_defaultMessage =
          @"Cannot perform the requested operation on an item that " +
          @"is a root folder.";
    }
}
