/*
 * Static helpers for zip archives and Windows path names. UnZipFiles checks the archive and the
 * target folder, reports problems through a themed message box, and then passes extraction to
 * CalnorixZip. GetZippedFileNames and ZipFileHasSubdirectory read the archive's entry list through
 * the same class. IsFileName8dot3 checks a name's shape only by string lengths, and
 * GetShortFilename asks kernel32 for the short form of a path. The methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using CustomUIControls1;
using GalmeRix;
using System.Security.Cryptography;
using BLayer;

namespace NewMiniBatteryExplorer.BusinessLayer
{
    static class UI_HelperMethods
    {
        /// <summary>
        /// Windows API imports from kernel32. With CharSet.Auto and LPTStr the strings are
        /// marshalled as Unicode on current Windows, and each call writes its result into a
        /// StringBuilder whose capacity the caller sets.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetLongPathName(
           [MarshalAs(UnmanagedType.LPTStr)]
         string path,
           [MarshalAs(UnmanagedType.LPTStr)]
         StringBuilder longPath,
           int longPathLength
           );

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetShortPathName(
          [MarshalAs(UnmanagedType.LPTStr)]
        string path,
          [MarshalAs(UnmanagedType.LPTStr)]
        StringBuilder shortPath,
          int shortPathLength
          );

        /// <summary>
        /// Extracts the files matching fileMask from zipFilename into destFolder. A missing archive
        /// or folder is shown in a message box and the method returns; an extraction error is
        /// rethrown to the caller, which shows it and stops.
        /// </summary>
        public static void UnZipFiles(string zipFilename, string destFolder, string fileMask, string password)
        {
            // One message box instance, with only an OK button, serves whichever early-exit error
            // below occurs.
            Form_ThemeMessageBox messageBoxError = new Form_ThemeMessageBox();
            messageBoxError.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;

            if (!File.Exists(zipFilename))
            {
                messageBoxError.StatusText = "The specified zip file does not exist.";
                messageBoxError.ShowDialog();
                return;
            }

            // A missing destination folder is created here; if creation fails, the error is shown
            // and nothing is extracted.
            if (!Directory.Exists(destFolder))
            {
                try
                {
                    Directory.CreateDirectory(destFolder);
                }
                catch (Exception ex)
                {
                    messageBoxError.StatusText = "Cannot create temporary directory " + destFolder + " to unzip files to: " + ex.Message;
                    messageBoxError.ShowDialog();
                    return;
                }
            }

            // A null or empty mask becomes "*.*", so every file in the archive is extracted.
            if (string.IsNullOrEmpty(fileMask))
            {
                fileMask = "*.*";
            }

            bool passwordIsValid = false;

            // The loop body runs once: success sets the flag, and any error leaves the method by
            // throwing.
            do
            {
                CalnorixZip azip = new CalnorixZip();

                try
                {
                    azip.ExtractFiles(zipFilename, destFolder, fileMask, password);
                    passwordIsValid = true;
                }
                catch (InvalidDecryptionPasswordException invalidPassword)
                {
                    // Only a wrong-password error is caught, and it is thrown on; any other
                    // exception from ExtractFiles also reaches the caller.
                    throw invalidPassword;
                }
            } while (!passwordIsValid);

        }

        /// <summary>
        /// Returns the archive's entry names as CalnorixZip lists them, with no filtering.
        /// </summary>
        public static List<string> GetZippedFileNames(string ZipFileName)
        {
            CalnorixZip azip = new CalnorixZip();
            return azip.GetFilenamesInZip(ZipFileName);
        }

        /// <summary>
        /// Counts each entry's backslashes by removing them and comparing lengths, and returns true
        /// at the first entry with two or more. For example, "logs\" or "logs\a.txt" has one and
        /// does not count, while "logs\old\" or "logs\old\a.txt" has two. An archive with no such
        /// entry, or no entries at all, returns false.
        /// </summary>
        public static bool ZipFileHasSubdirectory(string ZipFileName)
        {
            CalnorixZip azip = new CalnorixZip();
            List<string> filesAndFolderNames = azip.GetFilenamesInZip(ZipFileName);

            foreach (var fileOrFolderName in filesAndFolderNames)
            {
                string NameWithoutSlashes = fileOrFolderName.Replace("\\", ""); //Folder names end with '\'

                if (fileOrFolderName.Length - NameWithoutSlashes.Length >= 2)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Accepts only names with exactly one dot, a base of at most 8 characters and an extension
        /// of at most 3. "REPORT.TXT" passes. "a.b.c" fails because it has three parts, "README"
        /// because it has one part, and any name over 12 characters is rejected before it is split.
        /// </summary>
        public static bool IsFileName8dot3(string FilenameWithoutPath)
        {
            if (FilenameWithoutPath.Length > 12) //8 + 1(.) + 3
                return false;

            string[] objs = FilenameWithoutPath.ToLower().Split(new char[] { '.' });

            if (objs.Length != 2)
                return false;

            // Check length of both strings.
            if (objs[0].Length > 8 || objs[1].Length > 3)
                return false; 

            return true;
        }

        public static string GetShortFilename(string FileNameWithPath)
        {
            // A path that starts with a backslash is cut down to its bare file name before the
            // lookup.
            if(FileNameWithPath.StartsWith("\\"))
            {
                FileNameWithPath = Path.GetFileName(FileNameWithPath);
            }

            // The result is limited to the 256-character buffer, and whatever GetShortPathName
            // writes into it is returned unchanged.
            int longPathLen = 256;
            StringBuilder shortPathSb = new StringBuilder(longPathLen);
            GetShortPathName(FileNameWithPath, shortPathSb, longPathLen);

            return shortPathSb.ToString();
        }
    }
}
