/*
 * Wraps the Xceed zip library so callers can build Zip or self-extracting archives from files
 * under the current working directory, list an archive's entries, and extract entries into an
 * existing folder. Instance methods rely on the constructor having set the library's license key,
 * which must be set before any archive is touched. The static method sets the key itself. Both
 * archive builders share one setup sequence: Deflated compression at Normal level, Compatible
 * encryption when a password is given, spanning enabled, and an optional stub prefix read from the
 * working directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xceed.Compression;
using Xceed.Zip;
using Xceed.FileSystem;
using Xceed.Zip.Sfx;
using System.Drawing.Design;

namespace GalmeRix
{
    public class CalnorixZip
    {
        const string LICENSE_KEY = "YOUR-XCEED-LICENSE-KEY";

        /// <summary>
        /// Sets the license key once, which covers the instance methods below that do not set it
        /// themselves.
        /// </summary>
        public CalnorixZip()
        {
            // Set the license (required to manipulate Zip files).
            Xceed.Zip.Licenser.LicenseKey = LICENSE_KEY;
        }

        #region methods - STATIC
        /// <summary>
        /// Needs no instance because it sets the license key itself before handing every argument
        /// straight to QuickZip.
        /// </summary>
        public static void ZipFiles(string destinationFullPath, bool replaceExistingFiles, bool recursive, bool preservePaths,
                                    params string[] filesToZip)
        {
            // Set the license (required to manipulate Zip files).
            Xceed.Zip.Licenser.LicenseKey = LICENSE_KEY;

            // Zip the given files. The Zip file is 
            // stored in the path contained in destinationFullPath.
            QuickZip.Zip(destinationFullPath, replaceExistingFiles, recursive, preservePaths, filesToZip);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Expects command-line style input in which args[0] is ignored, args[1] is the archive
        /// name and args[2] is the file spec. The method either returns true or throws.
        /// </summary>
        public bool ZipFiles(string[] args, bool selfExtracting)
        {
            if (args.Length < 3 || String.IsNullOrEmpty(args[1]) || String.IsNullOrEmpty(args[2]))
            {
                throw new ArgumentException("Must take at least three arguments");
            }

            string zipFilename = args[1];
            string fileSpec = args[2]; // file spec can be 'xxxx.*' OR 'folder/*'

            // EndsWith is case-sensitive here, so a name ending in ".EXE" is rejected.
            if (selfExtracting && !zipFilename.EndsWith(".exe"))
            {
                throw new ArgumentException("Self-extracting archive name must have a .exe extension.");
            }

            // The password is read only when there are at least six arguments and args[4] is
            // exactly "/p"; args[3] is never read. For example,
            // {"zip","out.zip","*.txt","x","/p","secret"} gives the password "secret".
            string password = String.Empty;

            // optional password switch
            if (args.Length >= 6)
                if (args[4] == "/p") password = args[5];
            
            DiskFile zipFile = new DiskFile(zipFilename);

            // An existing archive is opened and added to rather than replaced; a missing one is
            // created empty first.
            if (!zipFile.Exists)
            {
                zipFile.Create();
            }

            ZipArchive zipArchive = new ZipArchive(zipFile);

            // Examples of setting various defaults.
            zipArchive.DefaultCompressionMethod = CompressionMethod.Deflated;
            zipArchive.DefaultCompressionLevel = CompressionLevel.Normal;

            // encrypt the zipped files if the password is specified.
            if (!String.IsNullOrEmpty(password))
            {
                zipArchive.DefaultEncryptionPassword = password;
                zipArchive.DefaultEncryptionMethod = EncryptionMethod.Compatible;
            }

            zipArchive.AllowSpanning = true;

            // set the stub executable on the archive, if required
            XceedSfxPrefix sfx;

            if (selfExtracting)
            {
                // The stub file is resolved against the current working directory, not the
                // archive's folder.
                sfx = new XceedSfxPrefix(new DiskFile(@"xcdsfx32.bin"));
                zipArchive.SfxPrefix = sfx;
            }

            // copy (add) the files to the archive
           
            DiskFolder sourceFolder = new DiskFolder(".");
            ZipEvents events = new ZipEvents();

            // Sources come from the current working directory, so fileSpec is matched relative to
            // it.
            sourceFolder.CopyFilesTo(events, "Zipping", zipArchive, true, true, fileSpec); //preserve paths

            return true;
        }


        public void ZipFiles(string fileSpec, string zipFileName, bool selfExtracting, string password)
        {
            // set the license (required to manipulate zip files)
            Xceed.Zip.Licenser.LicenseKey = LICENSE_KEY;

            // create new archive
            if (System.IO.File.Exists(zipFileName))
            {
                // Removing any existing file makes each call build a fresh archive, unlike the
                // args-based overload, which appends.
                System.IO.File.Delete(zipFileName);
            }

            DiskFile zipFile = new DiskFile(zipFileName);
            ZipArchive zipArchive = new ZipArchive(zipFile);

            // set defaults
            zipArchive.DefaultCompressionMethod = CompressionMethod.Deflated;
            zipArchive.DefaultCompressionLevel = CompressionLevel.Normal;

            // encrypt the zipped files if the password is specified.
            if (!String.IsNullOrEmpty(password))
            {
                zipArchive.DefaultEncryptionPassword = password;
                zipArchive.DefaultEncryptionMethod = EncryptionMethod.Compatible;
            }

            // allow multi-volume archives
            zipArchive.AllowSpanning = true;

            // set the stub executable on the archive, if required
            XceedSfxPrefix sfx;
            if (selfExtracting)
            {
                sfx = new XceedSfxPrefix(new DiskFile(@"xcdsfx32.bin"));
                zipArchive.SfxPrefix = sfx;
            }

            // copy (add) the files to the archive
            DiskFolder sourceFolder = new DiskFolder(".");
            ZipEvents events = new ZipEvents();

            sourceFolder.CopyFilesTo(events, "Zipping", zipArchive, true, true, fileSpec); //preserve paths

        }

        /// <summary>
        /// Reports bad arguments by printing and returning false, whereas the overloads it calls
        /// throw on a missing archive or folder.
        /// </summary>
        public bool ExtractFiles(string[] args)
        {
            if (args.Length < 3 || String.IsNullOrEmpty(args[1]) || String.IsNullOrEmpty(args[2]))
            {
                Console.WriteLine("ERROR - Invalid arguments.");
                return false;
            }
            string zipFilename = args[1];
            string destFolder = args[2];
            string mask;

            // With exactly three arguments every entry is extracted; otherwise args[3] is used as
            // the mask, and any arguments after it are ignored.
            if (args.Length == 3)
                mask = "*.*";
            else
                mask = args[3];

            return ExtractFiles(zipFilename, destFolder, mask);
        }

        public bool ExtractFiles(string zipFilename, string destFolder, string mask)
        {
            return ExtractFiles(zipFilename, destFolder, mask, String.Empty);
        }

        /// <summary>
        /// Both the archive and the destination folder must already exist, and neither is created.
        /// </summary>
        public bool ExtractFiles(string zipFilename, string destFolder, string mask, string password)
        {
            DiskFile file = new DiskFile(zipFilename);
            Boolean ret = true;

            if (!file.Exists)
            {
                // The missing-archive case is signalled with this namespace's own exception type,
                // not a System.IO exception.
                throw new ZipFileNotFoundException();
            }

            if (!Directory.Exists(destFolder))
            {
                throw new DirectoryNotFoundException("ERROR - The specified directory does not exist.");
            }

            FileSystemEvents events = new FileSystemEvents();
            ZipArchive zipArchive = new ZipArchive(file);

            // Set even when empty, which is the case for the three-argument overload.
            zipArchive.DefaultEncryptionPassword = password;

            // extract into new folder
            DiskFolder destinationFolder = new DiskFolder(destFolder);

            try 
            {
                zipArchive.CopyFilesTo(events, "Extracting", destinationFolder, true, true, mask);
            }
            catch (Xceed.Zip.InvalidDecryptionPasswordException)
            {
                 // Translates the library's password error into this namespace's exception of the
                 // same name. The original exception is not passed on as an inner exception.
                 throw new InvalidDecryptionPasswordException();
            }
            catch (Exception)
            {
                // Any other failure propagates unchanged.
                throw;
            }

            // Only reached when extraction did not throw, so the result is always true.
            return ret;
        }

        /// <summary>
        /// Lists every entry that matches "*.*" by its full name inside the archive, in the order
        /// QuickZip returns them.
        /// </summary>
        public List<string> GetFilenamesInZip(string zipFilename)
        {
            List<string> list = new List<string>();
            QuickZipItem[] items = QuickZip.GetZipContents(zipFilename, "*.*");

            // Get the files only
            for (int i = 0; i < items.Length; i++)
            {
                QuickZipItem item = items[i];

                list.Add(item.FullName);
            }

            return list;
        }
#endregion
    }

    #region Exception classes

    /// <summary>
    /// Thrown by ExtractFiles when the archive path does not exist.
    /// </summary>
    public class ZipFileNotFoundException : Exception
    {
        public ZipFileNotFoundException()
            : base()
        {
        }
    }

    public class DestinationDirectoryDoesNotExistException : Exception
    {
        public DestinationDirectoryDoesNotExistException()
            : base()
        {
        }
    }
    /// <summary>
    /// Thrown by ExtractFiles in place of the library's exception when decryption fails because of
    /// the password.
    /// </summary>
    public class InvalidDecryptionPasswordException : Exception
    {
        public InvalidDecryptionPasswordException()
            : base()
        {
        }
    }
  #endregion
}
