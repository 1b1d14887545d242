/*
 * Wraps Linker maintenance operations on the HALSetupMode singleton: file and firmware transfers,
 * time requests, reset, debug-log retrieval, backup, restore and diagnostics. Most methods build a
 * request and a fresh response, pass both to a single HALSetupMode call and return its result. The
 * methods that record a failure reason clear LastErrorDescription on entry, so it describes only
 * the latest of those calls. Backup and restore each have a dialog overload that asks for a .bkup
 * path, remembers the chosen folder in user preferences and then calls the path overload. Both
 * move named database files through the current working directory and zip them into, or unzip them
 * out of, the chosen file.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using CustomUIControls1;
using NewMiniBatteryExplorer.Hardware;
using GalmeRix;
using BLayer.Misc;
using BLayer.VOW.Entities;
using NewMiniBatteryExplorer.BusinessLayer;
using BLayer.HW;
using BLayer.HW.HardwareSetup;
using BLayer.HW.HardwareStartupConfig;
#endregion

namespace NewMiniBatteryExplorer.Controls.Views
{
  /// <summary>
  /// Mod class that controls the functionality of the CLinker_UpdateReset customization.
  /// </summary>
  public class CLinker_UpdateResetMod
  {
    #region Member Data

    private bool hardwareConnect = false;
    /// <summary>
    /// The extension is stored without the dot and is used for the dialog filters, the default
    /// extension and the default new file name.
    /// </summary>
    private const string BKUP_FILE_EXTENSION = "bkup";
    private string m_lastErrorDesc;
    /// <summary>
    /// Both LinkerBackup(hw, path) and LinkerRestore(hw, path) set this to the path they were given
    /// before any step can fail, so it holds that path even after a failed run.
    /// </summary>
    private string m_backupFilePath;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="CLinker_UpdateResetMod"/> class.
    /// </summary>
    public CLinker_UpdateResetMod()
    {
      m_lastErrorDesc = string.Empty;
      m_backupFilePath =string.Empty;
    }

    #endregion

    #region Properties

    ///<summary>
    ///Returns details concerning the last error to occur
    ///</summary>
    public string LastErrorDescription
    {
      get
      {
        return m_lastErrorDesc;
      }
    }

    //Flag indicating if the Hardware is connected
    public bool HardwareConnect
    {
      get { return hardwareConnect; }
      set { hardwareConnect = value; }
    }

    public string BackupFilePath
    {
      get { return m_backupFilePath; }
      set { m_backupFilePath = value; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// This method, like UpdateLinker below, passes the request straight to HALSetupMode with a
    /// throwaway response; only the returned connection state reaches the caller.
    /// </summary>
    public ProgressConnectionState SendFilesToLinker(FileXferRequest req)
    {
      ProgressConnectionState state;
      var response = new CAbsHWResponse();

      state = HALSetupMode.Instance.SendFilesToLinker(req, response);

      return state;
    }

   public ProgressConnectionState UpdateLinker(LinkerUpdate_WriteReq req)
    {
      ProgressConnectionState state;
      var response = new CAbsHWResponse();

      state = HALSetupMode.Instance.UpdateLinker_Write(req, response);

      return state;
    }

    /// <summary>
    /// Both time methods return HALSetupMode's Boolean directly; the response is local and not
    /// inspected, so no error text is recorded.
    /// </summary>
    public bool UpdateLinkerTime(LinkerUpdateTimeReq LinkerUpdateTimeReq)
    {
      var response = new CAbsHWResponse();
      bool flag = HALSetupMode.Instance.UpdateLinker_Time(LinkerUpdateTimeReq, response);

      return flag;
    }

    public bool SendGetSystemTimeReq(LinkerGetSystemTimeReq LinkerGetSystemTimeReq)
    {
      var response = new CAbsHWResponse();
      bool flag = HALSetupMode.Instance.RequestSystemTime(LinkerGetSystemTimeReq, response);

      return flag;
    }

    public bool ResetLinker()
    {
      bool flag = false;
      // The error is cleared first, so a caller reading LastErrorDescription after a true result
      // sees an empty string.
      m_lastErrorDesc = "";
      CAbsHWResponse response = new CAbsHWResponse();
      LinkerReset_WriteReq req = new LinkerReset_WriteReq();
      flag = HALSetupMode.Instance.ResetLinker_Write(req, response);
      if (!flag)
      {
        m_lastErrorDesc = response.ToString();
      }

      return flag;
    }

    public bool SendBAMSAMFirmware(BAMSAMFileXfer_WriteReq req)
    {
      bool flag = false;
      CAbsHWResponse response = new CAbsHWResponse();
      flag = HALSetupMode.Instance.UpdateBAMSAM_Write(req, response);

      return flag;
    }

    public bool InitiateBAMSAMUpgrade(BAMSAMUpgrade_WriteReq req)
    {
      bool flag = false;
      CAbsHWResponse response = new CAbsHWResponse();
      // The write's own result is returned unchanged unless the response reports a timeout, in
      // which case the outcome is decided by polling the upgrade status instead.
      flag = HALSetupMode.Instance.InitiateUpgradeBAMSAM_Write(req, response);

      //If a Timeout occurred, then we have an unreliable response, so keep reading the
      //upgrade status until it completes or the retries run out
      if (response.ReturnCode == CAbsHWResponse.ResponseReturnCode.TimedOut)
      {
        System.Diagnostics.Debug.WriteLine("InitiateBAMSAMUpgrade: TIMEOUT");
        
        // The status request copies the address, all-devices flag, hardware type and tag from the
        // upgrade request, so the poll asks about the same devices.
        ReadReportBAMSAMUpgrade_WriteReq statusReq = new ReadReportBAMSAMUpgrade_WriteReq();
        statusReq.AddressID = req.AddressID;
        statusReq.AllSAMBAMS = req.AllSAMBAMS;
        statusReq.HardwareType = req.HardwareType;
        statusReq.TagID = req.TagID;

        if (null == statusReq)
        {
          return false;
        }

        // The loop stops once cltimeout exceeds 5 or clinprogress reaches 10. Six timeouts in a
        // row therefore end it after about 9 seconds of sleeping, and ten in-progress replies end
        // it after 50 seconds.
        const uint TIMEOUT_RETRIES_MAX = 5;
        const uint INPROGRESS_RETRIES_MAX = 10;
        uint cltimeout = 0;
        uint clinprogress = 0;
        do
        {
          System.Diagnostics.Debug.WriteLine("InitiateBAMSAMUpgrade: Retry: ReadingSAMBAMUpgrade Status");
          // The same response object is reused on every poll, so ReturnCode always holds the
          // latest reply.
          HALSetupMode.Instance.ReadBAMSAMUpgradeStatus(statusReq, response);
          switch (response.ReturnCode)
          {
            case CAbsHWResponse.ResponseReturnCode.TimedOut:
              System.Diagnostics.Debug.WriteLine("InitiateBAMSAMUpgrade: Retry: Timed Out again");
              // A timeout waits 1.5 s before polling again; codes caught by default are counted
              // against the same timeout limit.
              System.Threading.Thread.Sleep(1500);
              cltimeout++;
              break;
            // GeneralOperationFailure is handled as the upgrade still running: the loop waits 5 s
            // and counts the reply against the in-progress limit, not the timeout limit.
            case CAbsHWResponse.ResponseReturnCode.GeneralOperationFailure:
              {
                System.Diagnostics.Debug.WriteLine("InitiateBAMSAMUpgrade: Retry: In Progress");
                System.Threading.Thread.Sleep(5000);
                clinprogress++;
              }
              break;
            case CAbsHWResponse.ResponseReturnCode.OperationComplete:
              System.Diagnostics.Debug.WriteLine("InitiateBAMSAMUpgrade: Retry: Upgrade Complete");
              return true;
            case CAbsHWResponse.ResponseReturnCode.Unknown:
              System.Diagnostics.Debug.WriteLine("InitiateBAMSAMUpgrade: Retry: Unknown failure");
              return true;
            default:
              System.Threading.Thread.Sleep(1500);
              cltimeout++;
              break;
          }

        } while (cltimeout <= TIMEOUT_RETRIES_MAX && clinprogress < INPROGRESS_RETRIES_MAX);
        System.Diagnostics.Debug.WriteLine("InitiateBAMSAMUpgrade: Retry: Maxed Out On Retries - Giving Up");
        return false;
      }

      return flag;
    }

    /// <summary>
    /// Gets the current system debug file and passes back the file name of the 
    /// combined debug file that output
    /// </summary>
    /// <param name="outputFilePath">output parameter, file path of created file</param>
    /// <returns></returns>
    public bool GetDebugFile(HardwareBO hw,  ref string outputFilePath)
    {
      bool status = true;
      string serverFileCurrent = string.Empty;
      string serverFilePrevious = string.Empty;
      string outputFileName = string.Empty;

      m_lastErrorDesc =string.Empty;

      // The debug log is held in two files, a current one and a previous one, and each is
      // requested under the same name as its local client file.
      serverFileCurrent = "uxcm_c.dbg";
      serverFilePrevious = "uxcm_p.dbg";

      //Build File Xfer
      FileXferRequest fileXferReq = new FileXferRequest();
      fileXferReq.FileXferReqList.Add(new FileData(serverFileCurrent, serverFileCurrent));
      fileXferReq.FileXferReqList.Add(new FileData(serverFilePrevious, serverFilePrevious));

      FileXferResponse response = new FileXferResponse();
      // The Boolean returned here is replaced on the next line: success means at least one of the
      // two files arrived, so a single file is enough to carry on.
      status = HALSetupMode.Instance.FileXfer_Download(fileXferReq, response, true);

      //check number of files transfered
      status = response.NumFilesTransfered > 0;
      
      // On failure the response text is kept as the error; the paths below are still built, and
      // each later step checks status.
      if (status == false)
      {
        m_lastErrorDesc = response.ToString();
      }

      outputFileName = "uxcm_cp.txt";
      // The relative client names are resolved against the current directory for all later
      // existence checks, reads and deletes.
      serverFileCurrent = System.IO.Path.Combine(System.Environment.CurrentDirectory, serverFileCurrent);
      serverFilePrevious = System.IO.Path.Combine(System.Environment.CurrentDirectory, serverFilePrevious);
      outputFileName = System.IO.Path.Combine(System.Environment.CurrentDirectory, outputFileName);

      //Clear out any existing combined file
      if (status == true)
      {
        // Any old combined file is removed because both writes below append to it.
        if (File.Exists(outputFileName))
        {
          File.Delete(outputFileName);
        }
      }

      //Read in the previous system file as string, replace line breaks as application
      //will read in without windows line feed characters, then write to new output file
      if (status == true)
      {
        // The previous log is written before the current one, so its content comes first in the
        // combined file.
        string text =string.Empty;
        if (File.Exists(serverFilePrevious))
        {
          StreamReader sr = new StreamReader(serverFilePrevious);
          text = sr.ReadToEnd();
          sr.Close();
          text = text.Replace("\n", "\r\n");
        }
           
        // An absent or empty file adds nothing, so the output may hold only one of the two logs.
        if (text.Length > 0)
        {
          StreamWriter sw = new StreamWriter(outputFileName, true);
          sw.Write(text);
          sw.Close();
        }
      }

      //Read in the current system file as string, replace line breaks as application
      //will read in without windows line feed characters, then write to new output file
      if (status == true)
      {
        string text = string.Empty;
        if (File.Exists(serverFileCurrent))
        {
          StreamReader sr = new StreamReader(serverFileCurrent);
          text = sr.ReadToEnd();
          sr.Close();
          text = text.Replace("\n", "\r\n");
        }

        if (text.Length > 0)
        {
          StreamWriter sw = new StreamWriter(outputFileName, true);
          sw.Write(text);
          sw.Close();
        }
      }

      //Clean up the downloaded file system files so they are not in the way
      //when we view the normal system alarms
      if (status == true)
      {
        if (File.Exists(serverFileCurrent))
        {
          File.Delete(serverFileCurrent);
        }

        if (File.Exists(serverFilePrevious))
        {
          File.Delete(serverFilePrevious);
        }
      }

      //Pass back the combined file name
      if (File.Exists(outputFileName))
      {
        // The result depends on the combined file existing. If neither log had content, nothing
        // was written, the path comes back empty and the method returns false even though the
        // download succeeded.
        outputFilePath = outputFileName;
      }
      else
      {
        outputFilePath = string.Empty;
        status = false;
      }

      return status;
    }

    /// <summary>
    /// Performs a backup of the Hmi configuraiton and database, placing compressed files
    /// in a single backup file.
    /// Displays a dialog box to select the output backup file.
    /// </summary>
    public bool LinkerBackup(HardwareBO hw)
    {
      bool status = false;
      string destinationFileFullPath = string.Empty;
      try
      {
        m_lastErrorDesc = string.Empty;

        //Promp for filename to create
        SaveFileDialog fileDlg = new SaveFileDialog();
        fileDlg.Title = "Choose New Backup File Name";

        // The dialog opens in the remembered backup/restore folder if that folder exists.
        // Otherwise it opens in a Backups folder under the current directory, which is created if
        // missing. If creating it throws, the dialog falls back to the current directory.
        string backupdir = UserPreferences.Instance.UserPreference.AppStartupData.LastBackupRestoreFolderPath;
        if (!string.IsNullOrEmpty(backupdir) && System.IO.Directory.Exists(backupdir))
        {
          fileDlg.InitialDirectory = UserPreferences.Instance.UserPreference.AppStartupData.LastBackupRestoreFolderPath;
        }
        else
        {
          backupdir = Directory.GetCurrentDirectory() + @"\Backups";
          if (!Directory.Exists(backupdir))
          {
            //No user preference set and default location doesnt exist yet, create it
            try
            {
              Directory.CreateDirectory(backupdir);
              fileDlg.InitialDirectory = backupdir;
            }
            catch
            {
              System.Diagnostics.Debug.WriteLine("ERROR: Cannot create backup directory " + backupdir);
              //unable to create the directory so use the application directory
              fileDlg.InitialDirectory = Environment.CurrentDirectory;
            }
          }
          else
          {
            fileDlg.InitialDirectory = backupdir;
          }
        }
        
         // With the constant this gives "Backup Files (*.bkup)|*.bkup", the extension used once in
         // the description and once in the pattern.
         fileDlg.Filter = string.Format("Backup Files (*.{0})|*.{1}", BKUP_FILE_EXTENSION, BKUP_FILE_EXTENSION);
        fileDlg.FilterIndex = 0;
        // CheckFileExists is off so the user can name a file that does not exist yet.
        fileDlg.CheckFileExists = false;
        fileDlg.CheckPathExists = true;
        fileDlg.AddExtension = true;
        fileDlg.DefaultExt = BKUP_FILE_EXTENSION;   
        fileDlg.RestoreDirectory = true;
        fileDlg.FileName = ApplicationStartup.GetDefaultNewFileName(fileDlg.InitialDirectory,BKUP_FILE_EXTENSION);      

        DialogResult result = fileDlg.ShowDialog();
        if (result == DialogResult.OK)
        {
          destinationFileFullPath = fileDlg.FileName;
          // Only a confirmed choice updates and saves the remembered folder; cancelling leaves the
          // preference as it was.
          UserPreferences.Instance.UserPreference.AppStartupData.LastBackupRestoreFolderPath= Path.GetDirectoryName(fileDlg.FileName);
          UserPreferences.Instance.SavePreferences(false);
          
        }

        // A cancelled dialog leaves the path empty, which is reported as a failure with a cancel
        // message rather than as an exception.
        status = destinationFileFullPath.Length > 0;
        if (status == false)
        {
          m_lastErrorDesc = "Backup operation canceled, no backup file name was specified";
        }

        if (status == true)
        {
          // The path overload does the download and the zipping, and sets its own error text.
          status = LinkerBackup(hw, destinationFileFullPath);
        }
      }
      catch (Exception ex)
      {
        status = false;
        m_lastErrorDesc = ex.Message;
        Debug.WriteLine(ex.ToString());
      }

      return status;
    }

    /// <summary>
    /// Performs a backup of the Hmi configuraiton and database, placing compressed files
    /// in a single backup file.
    /// </summary>
    public bool LinkerBackup(HardwareBO hw, string destinationFileFullPath)
    {
      bool status = false;
      // The same relative names serve as the Linker file names, as the local file names in the
      // current directory and as the zip entries.
      string[] backupFileList = {"bdsu_cfg.db", "bdsu_dat.db", "pst_data.db"};
      m_backupFilePath = destinationFileFullPath;
      try
      {
        m_lastErrorDesc = string.Empty;

        int i = 0;
        //clear local backup files
        for (i = 0; i < backupFileList.Length; i++)
        {
          // Old local copies are deleted first, so the File.Exists checks after the download show
          // that each file was freshly transferred and not left over from an earlier run.
          if (File.Exists(backupFileList[i]))
          {
            File.Delete(backupFileList[i]);
          }
        }

        FileSizeRequest fsreq = new FileSizeRequest();
        FileSizeResponse fsresp = new FileSizeResponse();
        foreach (string serverFile in backupFileList)
        {
          fsreq.FileList.Add(new FileData(serverFile, serverFile));
        }
        //Setup the File size query
        hw.Data.FileDownloadInProgress = false;
        hw.Data.FileDownloadProgress = 0;
        hw.Data.FileDownloadTotalSize = 0;

        // The size query only primes the progress fields in hw.Data; its Boolean in status is
        // overwritten by the download result.
        status = HALSetupMode.Instance.GetFileSizes(fsreq, fsresp);
        // On success the file count and total size are set before the download. Sizes of 1000,
        // 2000 and 500 bytes give a total of 3500. On failure the download still runs, with
        // in-progress set but a total size of zero.
        if (fsresp.ReturnCode == BLayer.HW.CAbsHWResponse.ResponseReturnCode.Ok)
        {
          hw.Data.FileDownloadInProgress = true;
          hw.Data.FileDownloadProgress = 0;
          hw.Data.FileDownloadTotalSize = 0;
          hw.Data.FileDownloadTotalNumberOfFilesInDownload = (ushort)fsresp.FileSizes.Values.Count;
          hw.Data.FileDownloadTotalBytesDownloaded = 0;

          hw.Data.FileDownloadCurrentFileBeingDownloadedIndex = 0;
          foreach (uint size in fsresp.FileSizes.Values)
          {
            hw.Data.FileDownloadTotalSize = hw.Data.FileDownloadTotalSize + size;
          }
        }
        else
        {
          hw.Data.FileDownloadInProgress = true;
          hw.Data.FileDownloadProgress = 0;
          hw.Data.FileDownloadTotalSize = 0;          
        }
        FileXferRequest fileXferReq = new FileXferRequest();
        FileXferResponse response = new FileXferResponse();

        for (i = 0; i < backupFileList.Length; i++)
        {
          FileData nextReq = new FileData();
          nextReq.ServerFile = backupFileList[i];
          nextReq.ClientFile = backupFileList[i];
          fileXferReq.FileXferReqList.Add(nextReq);
        }

        // The download result is checked here only for the error text; the file count and the
        // local files are checked separately below.
        status = HALSetupMode.Instance.FileXfer_Download(fileXferReq, response, false);
        if (status == false)
        {
          m_lastErrorDesc = response.ToString();
        }

        //Setup the File Xfer
        hw.Data.FileDownloadInProgress = false;
        // These fields are reset whether or not the download worked, so the in-progress flag does
        // not stay set once the transfer call has returned.
        hw.Data.FileDownloadProgress = 0;
        hw.Data.FileDownloadTotalSize = 0;
        hw.Data.FileDownloadTotalNumberOfFilesInDownload = 0;
        hw.Data.FileDownloadTotalBytesDownloaded = 0;
        hw.Data.FileDownloadCurrentFileBeingDownloadedIndex = 0;


        if (status == true)
        {
          // A true result is not enough on its own: all three files must be counted as
          // transferred, and then each must exist locally.
          status = response.NumFilesTransfered == backupFileList.Length;
          if (status == false)
          {
            m_lastErrorDesc = "The backup operation did not download all files";
          }
        }

        if (status == true)
        {
          //Make sure each file was created
          for (i = 0; i < backupFileList.Length; i++)
          {
            // The first missing file stops the check and is named in the error.
            status = File.Exists(backupFileList[i]);
            if (status == false)
            {
              m_lastErrorDesc = string.Format("Error, the following backup file could not be downloaded: {0}", backupFileList[i]);
              break;
            }
          }
        }

        if (status == true)
        {
          // The three local files are zipped into the chosen path, and success is judged only by
          // whether the zip file exists afterwards.
          CalnorixZip.ZipFiles(destinationFileFullPath, true, false, false, backupFileList);
          status = File.Exists(destinationFileFullPath);
          if (status == false)
          {
            m_lastErrorDesc = "Backup destination file could not be created";
          }
        }
      }
      catch (Exception ex)
      {
        status = false;
        m_lastErrorDesc = ex.Message;
        Debug.WriteLine(ex.ToString());
      }

      return status;
    }    

    /// <summary>
    /// Asks the user to provide the file path they want to use to restore the Hmi configuration from
    /// </summary>
    /// <param name="fullFilePath"></param>
    /// <returns></returns>
    private bool LinkerRestore_PromptForFilePath(out string fullFilePath)
    {
      bool status = true;

      // Supplies the default dialog title used by LinkerRestore(hw).
      status = LinkerRestore_PromptForFilePath("Select Existing Backup File to Restore", out fullFilePath);

      return status;
    }

    /// <summary>
    /// Asks the user to provide the file path they want to use to restore the Hmi configuration from
    /// </summary>
    /// <param name="fullFilePath"></param>
    /// <returns></returns>
    public bool LinkerRestore_PromptForFilePath(string dialogTitle, out string fullFilePath)
    {
      bool status = true;
      fullFilePath = string.Empty;
      try
      {
        m_lastErrorDesc = string.Empty;

        OpenFileDialog fileDlg = new OpenFileDialog();
        fileDlg.Title = dialogTitle;
        // Unlike backup, no Backups folder is tried or created here; an unset or missing
        // remembered folder falls back to the current directory.
        if ( Directory.Exists(UserPreferences.Instance.UserPreference.AppStartupData.LastBackupRestoreFolderPath))
        {
          fileDlg.InitialDirectory = UserPreferences.Instance.UserPreference.AppStartupData.LastBackupRestoreFolderPath;
        }
        else
        {
          fileDlg.InitialDirectory = Environment.CurrentDirectory;
        }
        fileDlg.Filter = string.Format("Backup Files (*.{0})|*.{1}", BKUP_FILE_EXTENSION, BKUP_FILE_EXTENSION);
        fileDlg.FilterIndex = 0;
        // CheckFileExists is on, so only an existing backup file can be chosen.
        fileDlg.CheckFileExists = true;
        fileDlg.CheckPathExists = true;
        fileDlg.AddExtension = true;
        fileDlg.DefaultExt = BKUP_FILE_EXTENSION;
        fileDlg.RestoreDirectory = true;

        DialogResult result = fileDlg.ShowDialog();
        if (result == DialogResult.OK)
        {
          fullFilePath = fileDlg.FileName;
          UserPreferences.Instance.UserPreference.AppStartupData.LastBackupRestoreFolderPath = Path.GetDirectoryName(fileDlg.FileName);
          UserPreferences.Instance.SavePreferences(false);
        }

        status = fullFilePath.Length > 0;
        if (status == false)
        {
          m_lastErrorDesc = "Restore operation canceled, no backup file name was specified";
        }
      }
      catch (Exception ex)
      {
        status = false;
        m_lastErrorDesc = ex.Message;
        Debug.WriteLine(ex.ToString());
      }

      return status;
    }

    /// <summary>
    /// Prompts the user for a backup file containing the Hmi configuration,
    /// and restores the configuraiton to the Linker.
    /// Does not generate a linker reset.
    /// </summary>
    /// <returns></returns>
    public bool LinkerRestore(HardwareBO hw)
    {
      bool status = true;
      string backupFileFullPath = string.Empty;
      try
      {
        m_lastErrorDesc = string.Empty;

        // The restore runs only if a file was chosen; otherwise status is false and the prompt's
        // cancel message stays in LastErrorDescription.
        status = LinkerRestore_PromptForFilePath(out backupFileFullPath);
        if (status == true)
        {

          status = LinkerRestore(hw, backupFileFullPath);
        }
      }
      catch (Exception ex)
      {
        status = false;
        m_lastErrorDesc = ex.Message;
        Debug.WriteLine(ex.ToString());
      }

      return status;
    }

    /// <summary>
    /// Uses the given full file path to restore the Hmi configuration
    /// </summary>
    /// <param name="sourceFileFullPath"></param>
    /// <returns></returns>
    public bool LinkerRestore(HardwareBO hw, string sourceFileFullPath)
    {
      bool status = false;
      // These are the same three database files LinkerBackup writes, listed in a different order;
      // the order only affects the order of the missing-file prompts and of the transfer list.
      string[] requiredFileList = { "pst_data.db", "bdsu_cfg.db", "bdsu_dat.db" };
      List<string> files = null;
      m_backupFilePath = sourceFileFullPath;

      if (hw == null) hw = new HardwareBO();
      try
      {
        m_lastErrorDesc = string.Empty;
        status = true;
        int i;

        //clear local backup files
        for (i = 0; i < requiredFileList.Length; i++)
        {
          // Existing local copies are removed first, so after extraction File.Exists reflects only
          // what the archive contained.
          if (File.Exists(requiredFileList[i]))
          {
            File.Delete(requiredFileList[i]);
          }
        }

        CalnorixZip zip = new CalnorixZip();
        string extractFolder = Environment.CurrentDirectory;
        // Every entry name is checked before anything is extracted. An entry that resolves outside
        // the working directory throws, and the catch block below shows that message to the user
        // and returns false.
        files = zip.GetFilenamesInZip(sourceFileFullPath);
        for (i = 0; i < files.Count; i++)
        {
          if (!IsEntryInsideFolder(extractFolder, files[i]))
          {
            throw new InvalidDataException(string.Format("Backup file contains an invalid entry name ({0})", files[i]));
          }
        }
        for (i = 0; i < files.Count; i++)
        {
          // Entry names are cut down to their file names for the later comparison with the
          // transfer list, so "db\pst_data.db" becomes "pst_data.db".
          files[i] = Path.GetFileName(files[i]);
        }
        // All entries are extracted, not only the required ones, so that extra files can be
        // offered to the user below.
        zip.ExtractFiles(sourceFileFullPath, extractFolder, "*.*");

        LinkerUpdate_WriteReq fileXferReq = new LinkerUpdate_WriteReq();
        CAbsHWResponse response = new CAbsHWResponse();

        //now look for the required files, add to xfer reqest

        for (i = 0; i < requiredFileList.Length; i++)
        {
          //check the required file is there
          if (File.Exists(requiredFileList[i]) == true)
          {
            FileData nextReq = new FileData();
            nextReq.ServerFile = requiredFileList[i];
            nextReq.ClientFile = requiredFileList[i];
            fileXferReq.FileXferReqList.Add(nextReq);
          }
          else
          {
            //required file is missing, something went wrong
            Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
            msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
            msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;

            msgBox.StatusText = string.Format("Backup file content is missing an internal system component ({0}), continue anyway?", requiredFileList[i]);

            // Answering Yes skips this file and carries on with the others; any other answer ends
            // the loop and the restore with status false.
            DialogResult dlgResult = msgBox.ShowDialog(MainApplicationForm.currentInstance);
            if (dlgResult != System.Windows.Forms.DialogResult.Yes)
            {
              status = false;
              m_lastErrorDesc = "Restore operation aborted by user";
              break;
            }
          }
        }

        //check for additional filename in the source file
        List<string> unknownFiles = new List<string>();
        if (status == true)
        {
          // An archive file counts as known when its name matches a queued required file ignoring
          // case, so "PST_DATA.DB" matches "pst_data.db". Everything else is collected as unknown,
          // including required names that were declined at the prompt above.
          for (i = 0; i < files.Count; i++)
          {
            bool found = false;
            int j;
            for (j = 0; j < fileXferReq.FileXferReqList.Count; j++)
            {
              if (files[i].ToUpper() == fileXferReq.FileXferReqList[j].ClientFile.ToUpper())
              {
                found = true;
                break;
              }
            }
            //name not found, 
            if (found == false)
            {
              unknownFiles.Add(files[i]);
            }
          }

        }

        //warn of unknown files
        if (status == true)
        {
          if (unknownFiles.Count > 0)
          {
            //unkown files were detected, present options
            Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
            msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
            msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;

            msgBox.StatusText = "Backup file contains additional system files, continue?";

            // One Yes/No prompt covers all unknown files together; declining stops the restore
            // before anything is sent.
            DialogResult dlgResult = msgBox.ShowDialog(MainApplicationForm.currentInstance);
            if (dlgResult != System.Windows.Forms.DialogResult.Yes)
            {
              status = false;
              m_lastErrorDesc = "Restore operation aborted by user.";
            }
          }
        }

        //add unknown files
        if (status == true)
        {
          for (i = 0; i < unknownFiles.Count; i++)
          {
            // Unknown files are queued only if they exist locally after extraction; missing ones
            // are skipped without a message.
            if (File.Exists(unknownFiles[i]) == true)
            {
              FileData nextReq = new FileData();
              nextReq.ServerFile = unknownFiles[i];
              nextReq.ClientFile = unknownFiles[i];
              fileXferReq.FileXferReqList.Add(nextReq);
            }
            else
            {
              //unknown file is missing, something went wrong
              //this shouldnt happen
            }
          }

        }

        //check for no files
        if (status == true)
        {
          // A restore with nothing to send is reported as an empty backup. This happens, for
          // example, when the user continued past every missing required file and the archive held
          // no other files.
          if (fileXferReq.FileXferReqList.Count < 1)
          {
            status = false;
            m_lastErrorDesc = "Backup file is empty";
          }
        }

        if (status == true)
        {
          // All queued files go to the Linker in a single write, and on failure the response text
          // becomes the error.
          status = HALSetupMode.Instance.UpdateLinkerEx_Write(fileXferReq, response);
          if (status == false)
          {
            m_lastErrorDesc = response.ToString();
          }
        }
        
      }
      catch (Exception ex)
      {
        status = false;
        m_lastErrorDesc = ex.Message;
        Debug.WriteLine(ex.ToString());
        //prompt user with error message
        try
        {
          Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
          msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
          msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_ERROR;
          msgBox.StatusText = m_lastErrorDesc;

          DialogResult dlgResult = msgBox.ShowDialog(MainApplicationForm.currentInstance);
        }
        catch
        {
        }        
      }

      return status;
    }

    /// <summary>
    /// Returns true if the archive entry name resolves to a location within the given folder
    /// </summary>
    private static bool IsEntryInsideFolder(string folder, string entryName)
    {
      // Both paths are made absolute, so ".." segments and rooted entry names are resolved before
      // they are compared.
      string basePath = Path.GetFullPath(folder);
      // The trailing separator stops a sibling folder from matching: with a base of C:\App\, the
      // target C:\AppData\x.db fails even though it starts with C:\App.
      if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
      {
        basePath += Path.DirectorySeparatorChar;
      }
      string targetPath = Path.GetFullPath(Path.Combine(basePath, entryName));
      // With folder C:\App, the entry ..\x.db resolves to C:\x.db, which does not start with
      // C:\App\, so the entry is rejected; the comparison ignores case.
      return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Runs the given diagnostic test on the Linker
    /// </summary>
    /// <returns></returns>
    public bool LinkerDiagnostics(HardwareBO hw, EnumDiagnostics_TestType testType)
    {
      bool status = true;
      try
      {
        m_lastErrorDesc = "";

        status = true;
        //Check whether a diagnostic test is already running on the selected Linker
        if ((hw.Data.LinkerOperatingState & EnumLinkerOperatingState.DiagnosticMode) == EnumLinkerOperatingState.DiagnosticMode)
        {
          //Diagnostic is already running, warn we will interupt it
          Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
          msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;
          msgBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_INFORMATION;

          msgBox.StatusText = "There is a diagnostic test already running, continue anyway?";

          // Declining leaves status false, so no diagnostic request is written.
          DialogResult dlgResult = msgBox.ShowDialog(MainApplicationForm.currentInstance);
          if (dlgResult != System.Windows.Forms.DialogResult.Yes)
          {
            status = false;
            m_lastErrorDesc = "Diagnostic test aborted by user.";
          }
        }

        if (status == true)
        {
          Diagnostics_WriteReq diagReq = new Diagnostics_WriteReq();
          CAbsHWResponse diagResp = new CAbsHWResponse();

          // When every bit of testType is already set in hw.Data.diagTestType, the request asks
          // for clear-then-diagnose instead of a plain run. A testType that shares only some bits
          // with it gets a plain run.
          diagReq.testType = testType;
          
          //if we are running the same test again, force it to rerun
          if ((hw.Data.diagTestType & testType) == testType)
          {
            diagReq.testRun = Diagnostics_WriteReq.EnumDiagnostics_TestRun.DT_CLEAR_THEN_DIAG;
          }
          else
          {
            diagReq.testRun = Diagnostics_WriteReq.EnumDiagnostics_TestRun.DT_DIAG;
          }

          status = HALSetupMode.Instance.Write_Req<Diagnostics_WriteReq, CAbsHWResponse>(diagReq, diagResp);
          if (status == false)
          {
            m_lastErrorDesc = diagResp.ToString();
          }

        }
      }
      catch (Exception ex)
      {
        status = false;
        m_lastErrorDesc = ex.Message;
        Debug.WriteLine(ex.ToString());
      }

      return status;
    }

    #endregion
  }
}
