/*
 * Lets the user pick a firmware upgrade zip archive and stages its files beside the executing
 * assembly. OpenUpgradeFirmware goes through a set sequence: a monitor must be connected, the user
 * must answer Yes, and a file must be chosen in a dialog. If the archive has subdirectories it is
 * refused. Otherwise its folder is saved to preferences and it is unpacked into tmpunzipdir. Each
 * unpacked file is then moved into the assembly directory, and the archive's entry names are
 * returned through the out list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.IO;
using BLayer.Misc;

namespace NewMiniBatteryExplorer.BusinessLayer
{
	public class UI_UpgradeFirmware
	{
		static string upgradeDefaultFolderName = "Upgrade"; //... under Batteryexplorer dir
		static string fileExtension = "zip";

		//In Batteryexplorer folder
		static string upgradeDefaultPath = System.Environment.CurrentDirectory + "\\" + "Upgrade";


		/// <summary>
		/// It returns OK both when no monitor is connected and after an archive is unpacked.
		/// Callers should therefore test ExtractedFiles, which is null on every path except the one
		/// that unpacks.
		/// </summary>
		public static DialogResult OpenUpgradeFirmware(out List<string> ExtractedFiles)
		{
			ExtractedFiles = null;
			OpenFileDialog diag = new OpenFileDialog();

			if (SystemController.SystemControllerClass.Instance.bHardwareConnectioned != SystemController.SystemControllerClass.EnumConnectionStatus.Connected)
			{
				CustomUIControls1.Form_ThemeMessageBox MessageBoxWith = new CustomUIControls1
					.Form_ThemeMessageBox();
				MessageBoxWith.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.OK;
				MessageBoxWith.StatusText = "There is no connection to the Monitor.";
				MessageBoxWith.ShowDialog();
				ExtractedFiles = null;
				return DialogResult.OK;

			}

			CustomUIControls1.Form_ThemeMessageBox diag2 = new CustomUIControls1.Form_ThemeMessageBox();
			diag2.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.YES_NO;
			diag2.StatusText = "Are you sure you wish to upgrade UXCM?";
			diag2.StatusText = "Select 'Yes' to continue.";
			DialogResult result1 = diag2.ShowDialog();
			if (result1 != DialogResult.Yes)
			{
				ExtractedFiles = null;
				return result1;
			}


			String Path;
			// If the saved folder no longer exists, the Upgrade folder beside the executing
			// assembly is used instead. That folder is created when missing so the dialog can open
			// in it.
			if (UserPreferences.Instance.UserPreference.LastUpgradeFolderPath.Length > 1
				&& Directory.Exists(UserPreferences.Instance.UserPreference.LastUpgradeFolderPath))
			{
				Path = UserPreferences.Instance.UserPreference.LastUpgradeFolderPath;
			}
			else
			{
				String earthBasePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				Path = System.IO.Path.Combine(earthBasePath, upgradeDefaultFolderName);
			}

			if (!Directory.Exists(Path))
			{
				Directory.CreateDirectory(Path);
			}

			diag.CheckFileExists = true;
			diag.CheckPathExists = true;
			diag.DefaultExt = fileExtension;
			diag.Title = "Load Upgrade Firmware File";
			diag.Filter = String.Format("upgrade firmware file (*.{0})|*.{1}", fileExtension, fileExtension);
			diag.InitialDirectory = Path;
			diag.RestoreDirectory = true;
			DialogResult result = diag.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				ExtractedFiles = null;
				return result;
			}

			if (diag.FileName.Length > 1)
			{
				// This check runs before anything is saved or extracted, so a rejected archive
				// leaves the preferences and the assembly directory unchanged.
				if (UI_HelperMethods.ZipFileHasSubdirectory(diag.FileName) == true)
				{
					CustomUIControls1.Form_ThemeMessageBox MessageBoxWith = new CustomUIControls1
						.Form_ThemeMessageBox();
					MessageBoxWith.StatusText = "ERROR: Zip archive cannot contain subdirectories";
					MessageBoxWith.ShowDialog();
					return DialogResult.Cancel;
				}


				UserPreferences.Instance.UserPreference.LastUpgradeFolderPath = System.IO.Path.GetDirectoryName(diag.FileName);
				UserPreferences.Instance.SavePreferences(false);


				String Path1 = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				String UnZipPath = Path1 + "\\tmpunzipdir\\";

				UI_HelperMethods.UnZipFiles(diag.FileName, UnZipPath, "", "");				
				ExtractedFiles = UI_HelperMethods.GetZippedFileNames(diag.FileName);


				foreach (String f in Directory.GetFiles(UnZipPath))
				{
					string f1 = RemovePath(f);
					// For example, BDSU.fdm is stored as tmp_bdsu.fdm, while Data.BIN simply
					// becomes data.bin. The whole target path is lower-cased, Copy overwrites any
					// existing file, and the delete empties the temporary folder.
					if (f1.ToLower() == "bdsu.fdm" || f1.ToLower() == "bdsu.en")
					{
						f1 = "tmp_" + f1;
					}
					string f2 = Path1 + "\\" + f1;
					File.Copy(f, f2.ToLower(), true);
					File.Delete(f);
				}

			}

			return DialogResult.OK;
		}

		/// <summary>
		/// Returns the text after the last backslash. If there is no backslash, LastIndexOf gives
		/// -1 and the whole string comes back.
		/// </summary>
		private static string RemovePath(string filenameWithPath)
		{
			int SlashPosition = filenameWithPath.LastIndexOf('\\');
			return filenameWithPath.Substring(SlashPosition + 1);
		}
	}
}
