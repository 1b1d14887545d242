/*
 * Asks the user for a firmware zip, saves its folder in the user preferences, and unpacks it next
 * to the running assembly, returning the archived file names through ZipFileNames. The dialog's
 * own result is returned, except that Cancel follows an error box when the archive holds
 * subdirectories or extraction fails.
 */
using System.Collections.Generic;
using System.IO;
using BLayer.HW;
using HardwareStartupConfig = BLayer.HW.HardwareStartupConfig;
using BLayer.Misc;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.BusinessLayer.UI_StateMachine_States
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    public class UI_UpgradeBAMSAM
    {
        private const string fileExtension = "zip";

        /// <summary>
        /// Built once, when the class is first used, from the working directory at that moment.
        /// </summary>
        private static string upgradeDefaultPath = Environment.CurrentDirectory + "\\Upgrade";

        public static DialogResult OnUpgradeSAMOrBAMExtractFiles(out  List<string> ZipFileNames, HardwareStartupConfig.HardwareType hardwareType, string SAMDeviceType)
        {
            // Stays null unless extraction succeeds, so callers should check it even when OK is
            // returned.
            ZipFileNames = null;            

            OpenFileDialog dlgOpenFile = new OpenFileDialog
                                             {
                                                 CheckFileExists = true,
                                                 CheckPathExists = true,
                                                 DefaultExt = fileExtension,
                                                
                                             };

            // Any type other than BAM is labelled with SAMDeviceType; for "X" the title becomes
            // "Load X Firmware File" and the filter "X firmware file (*.zip)|*.zip".
            if(hardwareType == HardwareStartupConfig.HardwareType.BAM)
            {
                dlgOpenFile.Title = "Load Firmware File";
                dlgOpenFile.Filter = string.Format("Firmware file (*.{0})|*.{1}", fileExtension, fileExtension);
            }
            else
            {
                dlgOpenFile.Title = "Load " + SAMDeviceType + " Firmware File";
                dlgOpenFile.Filter = string.Format(SAMDeviceType + " firmware file (*.{0})|*.{1}", fileExtension, fileExtension);
            }
            
            dlgOpenFile.InitialDirectory = upgradeDefaultPath;
            // RestoreDirectory puts the working directory back after the dialog, so paths built
            // from it elsewhere still resolve.
            dlgOpenFile.RestoreDirectory = true;

            DialogResult retValue = dlgOpenFile.ShowDialog();

            if (retValue != DialogResult.OK)
                return retValue;

            Form_ThemeMessageBox dlgMessageBox = new Form_ThemeMessageBox();            

            // A name of one character or less skips extraction and returns OK with ZipFileNames
            // still null.
            if (dlgOpenFile.FileName.Length > 1)
            {
                // The folder is saved before the archive is checked, so it is remembered even when
                // extraction is rejected.
                UserPreferences.Instance.UserPreference.LastUpgradeFolderPath = Path.GetDirectoryName(dlgOpenFile.FileName);
                UserPreferences.Instance.SavePreferences(false);

                //unzip all the files in the execution directory
                string executionDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                try
                {
                    // This service only supports a root directory in the zip file
                    // Do not allow subdirectories in zip to cause the service to fail

                    if (UI_HelperMethods.ZipFileHasSubdirectory(dlgOpenFile.FileName))
                    {
                        dlgMessageBox.StatusText = "ERROR: Zip archive cannot contain subdirectories";
                        dlgMessageBox.ShowDialog();
                        return DialogResult.Cancel;
                    }
                    else
                    {
                        // Files go into the assembly's folder, not into upgradeDefaultPath or the
                        // working directory.
                        UI_HelperMethods.UnZipFiles(dlgOpenFile.FileName, executionDir, string.Empty, string.Empty);
                        ZipFileNames = UI_HelperMethods.GetZippedFileNames(dlgOpenFile.FileName);
                    }
                }
                catch (Exception ex)
                {
                    dlgMessageBox.StatusText = "ERROR:" + ex.Message;
                    dlgMessageBox.ShowDialog();
                    return DialogResult.Cancel;
                }

            }

            return retValue;
        }

        /// <summary>
        /// Returns the text after the last backslash, so "C:\fw\a.zip" gives "a.zip"; with no
        /// backslash, LastIndexOf gives -1 and the whole string comes back.
        /// </summary>
        private static string RemovePath(string filenameWithPath)
        {
            int position = filenameWithPath.LastIndexOf('\\');
            return filenameWithPath.Substring(position + 1);
        }
    }
}
