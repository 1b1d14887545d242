/*
 * Keeps track of config files with the .mcfg extension in one directory. It finds the newest of
 * them on disk by creation time, and it keeps a list of known files keyed by menu name, which can
 * be read from an XML file named CFGFileList. It also loads the settings of the newest listed
 * file. The directory starts as the application base directory and can be changed through
 * IniFileFilePath; FindCfgFiles, the list file and IniFileFullPath all use it. LoadCfgFileList
 * fills the list that GetMostRecentFile searches, and LoadMostRecentIniFile uses that result as
 * the settings file name, so the list must be loaded or built before the settings are loaded. Most
 * IOExceptions are swallowed, and failures in FindCfgFiles are written to the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using BLayer.VOW.Entities;


namespace BLayer.Misc
{
    public class ConfigFile_IO
    {
        /// <summary>
        /// Caps how many paths FindCfgFiles returns and sets the size past which AddCfgFileToList
        /// starts the list over.
        /// </summary>
        public const int MaxItems = 5;

        /// <summary>
        /// Settings file name; relative by default, so IniFileFullPath puts the directory in front
        /// of it, while LoadMostRecentIniFile replaces it with a stored path.
        /// </summary>
        private string IniFileName = "MBX.mcfg";
        private ConfigFile_Data _cfgSettings;
        /// <summary>
        /// Known config files keyed by menu name; replaced whole by LoadCfgFileList and searched by
        /// GetMostRecentFile.
        /// </summary>
        private ConfigFileList _cfgFileList;
        private string _FilePath;
        /// <summary>
        /// Set only by LoadCfgFileList, so it stays false until that call runs.
        /// </summary>
        private bool _bCfgFileListExists = false;

        private object _filelock;
        private Random rnd = new Random(20);
        private BatteryData _batteryinfo = null;

        public ConfigFile_IO()
        {
            this._cfgSettings = new ConfigFile_Data();
            this._cfgFileList = new ConfigFileList();
            // The directory used for searches, the list file and the settings path until
            // IniFileFilePath changes it.
            this._FilePath = AppDomain.CurrentDomain.BaseDirectory;
            this._filelock = new object();            
        }

        public bool CfgFileListExists
        {
            get
            {
                return this._bCfgFileListExists;
            }
        }

        public ConfigFileList CfgFileList
        {
            get
            {
                return this._cfgFileList;
            }
        }

        /// <summary>
        /// Searches the configured directory for config files, newest first
        /// </summary>
        public string[] FindCfgFiles(int maxSize)
        {            
            string[] fileslist = null;
            // Keyed by creation time, so Values run oldest to newest; two files with the same
            // creation time make Add throw, the catch logs it and the unsorted listing from
            // GetFiles is returned.
            SortedList<DateTime, string> SortedFilesList = new SortedList<DateTime, string>(maxSize);

            try
            {
                // A maxSize of zero or less skips everything and null is returned; a missing
                // directory also lands in the catch and returns null.
                if (maxSize > 0)
                {
                    fileslist = Directory.GetFiles(this._FilePath, "*.mcfg", SearchOption.TopDirectoryOnly);
                    if ((fileslist == null) || (fileslist.Length == 0) || (fileslist[0] == null))
                    {
                        fileslist = Directory.GetFiles(this._FilePath, "*.mcfg", SearchOption.TopDirectoryOnly);
                    }

                    // A single file is returned at once, without sorting or the maxSize cap.
                    if (fileslist.GetLength(0) == 1)
                    {
                        DateTime time = new DateTime();
                        time = File.GetCreationTime(fileslist[0]);
                        return fileslist;
                    }

                    // For example a maxSize of 8 becomes 5.
                    if (maxSize > MaxItems) maxSize = MaxItems;

                    int Index_Final = fileslist.GetLength(0) - 1;
                    // Every file is read, so the newest are found wherever the listing puts them;
                    // the sorted list is cut to maxSize below. With no files the loop does not run
                    // and an empty array comes back.
                    int Index_removeRange = 0;

                    for (int idx = Index_Final; idx >= Index_removeRange; idx--)
                    {
                        DateTime time = new DateTime();
                        time = File.GetCreationTime(fileslist[idx]);
                        SortedFilesList.Add(time, fileslist[idx]);
                    }

                    fileslist = new string[SortedFilesList.Count];
                    for (int idx = 0; idx < SortedFilesList.Count; idx++)
                    {
                        fileslist[idx] = SortedFilesList.Values[idx];
                    }

                    // Reversing turns oldest-first into newest-first: creation times 1, 3, 2 give
                    // paths ordered 3, 2, 1.
                    Array.Reverse(fileslist, 0, fileslist.GetLength(0));

                    // Caps the result at maxSize, which is at most MaxItems.
                    if (fileslist.GetLength(0) > maxSize)
                    {
                        Index_removeRange = maxSize;
                        // Resize keeps the leading, newest entries: seven files with maxSize 3
                        // keep the three newest.
                        Array.Resize(ref fileslist, Index_removeRange);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("{0}", ex.Message));
            }
            return fileslist;
        }

        /// <summary>
        /// Same search as FindCfgFiles(int) but in the given directory instead of IniFileFilePath,
        /// with the same null, single-file, duplicate-time and cap behaviour.
        /// </summary>
        public string[] FindCfgFiles(int maxSize, string path)
        {
            string[] fileslist = null;
            SortedList<DateTime, string> SortedFilesList = new SortedList<DateTime, string>(maxSize);

            try
            {
                if (maxSize > 0)
                {
                    fileslist = Directory.GetFiles(path, "*.mcfg", SearchOption.TopDirectoryOnly);
                    if ((fileslist == null) || (fileslist.Length == 0) || (fileslist[0] == null))
                    {
                        fileslist = Directory.GetFiles(path, "*.mcfg", SearchOption.TopDirectoryOnly);
                    }

                    if (fileslist.GetLength(0) == 1)
                    {
                        DateTime time = new DateTime();
                        time = File.GetCreationTime(fileslist[0]);
                        return fileslist;
                    }

                    if (maxSize > MaxItems) maxSize = MaxItems;

                    int Index_Final = fileslist.GetLength(0) - 1;
                    int Index_removeRange = 0;

                    for (int idx = Index_Final; idx >= Index_removeRange; idx--)
                    {
                        DateTime time = new DateTime();
                        time = File.GetCreationTime(fileslist[idx]);
                        SortedFilesList.Add(time, fileslist[idx]);
                    }

                    fileslist = new string[SortedFilesList.Count];
                    for (int idx = 0; idx < SortedFilesList.Count; idx++)
                    {
                        fileslist[idx] = SortedFilesList.Values[idx];
                    }

                    Array.Reverse(fileslist, 0, fileslist.GetLength(0));

                    if (fileslist.GetLength(0) > maxSize)
                    {
                        Index_removeRange = maxSize;
                        Array.Resize(ref fileslist, Index_removeRange);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("{0}", ex.Message));
            }
            return fileslist;
        }

        /// <summary>
        /// Builds one list entry; both public overloads pass a null path, so _path is the file name
        /// exactly as the caller gave it.
        /// </summary>
        private void AddCfgFileToList(string filename, string path, string MenuName, DateTime time)
        {
            // Once the list holds more than MaxItems entries it is started over: five entries grow
            // to six, and the next add empties it and leaves one.
            if (_cfgFileList.List.Count > MaxItems)
                _cfgFileList.List = new Dictionary<string, ConfigFileList_Data>();

            ConfigFileList_Data cfgFileAttributes = new ConfigFileList_Data();

            // Keeps the extension: C:\cfg\A.mcfg gives A.mcfg.
            cfgFileAttributes._filename = GetFilenameFromPath(filename, false);

            if (path != null)
                cfgFileAttributes._path = path;
            else
                cfgFileAttributes._path = filename;

            cfgFileAttributes._MenuName = MenuName;
            cfgFileAttributes._timestamp = time;

            // A menu name already present is ignored, so the first entry for a name wins and its
            // timestamp is not refreshed.
            if (!_cfgFileList.List.ContainsKey(MenuName))
                _cfgFileList.List.Add(MenuName, cfgFileAttributes);
        }

        public void AddCfgFileToList(string filename, string MenuName)
        {
            // Creation time becomes the timestamp that GetMostRecentFile compares.
            DateTime timestamp = File.GetCreationTime(filename);
            AddCfgFileToList(filename, null, MenuName, timestamp);
        }


        // Adds file to list, using the filename as its menu name
        public void AddCfgFileToList(string filename)
        {
            DateTime timestamp = File.GetCreationTime(filename);
            AddCfgFileToList(filename, null, filename, timestamp);
        }

        public void DeleteCfgFileList()
        {
            try
            {
                // The list file sits in the current directory under the fixed name CFGFileList,
                // the same one LoadCfgFileList reads.
                if(File.Exists(_FilePath + "\\CFGFileList"))
                {
                    File.Delete(_FilePath + "\\CFGFileList");
                }
            }
            catch (IOException) { }
        }

        public void LoadCfgFileList()
        {
            try
            {
                // The flag records whether the file was found, even if reading it later fails.
                _bCfgFileListExists = (File.Exists(_FilePath + "\\CFGFileList"));
                if (_bCfgFileListExists == false) return;

                Stream stream = File.OpenRead(_FilePath + "\\CFGFileList");
                XmlSerializer deserializer = new XmlSerializer(typeof(ConfigFileList));
                // The deserialized list replaces the current one whole, including entries added
                // before this call; malformed XML raises InvalidOperationException, which the
                // IOException catch does not handle.
                _cfgFileList = (ConfigFileList)deserializer.Deserialize(stream);
                stream.Close();
            }
            catch (IOException) { }
        }

        public string IniFileFullPath
        {
            get
            {
                // Plain concatenation: C:\app\ plus MBX.mcfg gives C:\app\MBX.mcfg. Without the
                // trailing backslash the two names run together. A rooted file name is used as is.
                if (Path.IsPathRooted(IniFileName)) return (IniFileName);
                return (this._FilePath + IniFileName);
            }
        }

        public string IniFileFilename
        {
            get
            {
                return (IniFileName);
            }

            set
            {
                IniFileName = value;
            }
        }

        public string IniFileFilePath
        {
            get
            {
                return (this._FilePath);
            }

            set
            {
                // Changes the directory used by FindCfgFiles(int), the list file and
                // IniFileFullPath.
                this._FilePath = value;
            }
        }

        public bool ConfigFilePreviouslySaved
        {
            get
            {
                // Reads the current settings object, so after LoadMostRecentIniFile this reflects
                // the value stored in that file.
                return (this._cfgSettings._PreviouslySaved);
            }
            set
            {
                this._cfgSettings._PreviouslySaved = value;
            }
        }

        public bool ConfigFilePreviouslyModified
        {
            get
            {
                return (this._cfgSettings._Dirty);
            }
            set
            {
                this._cfgSettings._Dirty = value;
            }
        }

        public bool DeleteCfgFile()
        {
            bool success = true;

            try
            {
                // The result says whether the file existed, not whether it was removed: an
                // IOException from Delete is swallowed and true is still returned.
                success = File.Exists(this.IniFileFullPath);
                if (success == true)
                {
                    File.Delete(this.IniFileFullPath);
                }
            }
            catch (IOException)
            {
            }

            return(success);
        }

        private void PopulateDefaults()
        {
        }

        public static string GetFilenameFromPath(string path, bool bNoExtension)
        {
            // Splits on backslash only: C:\cfg\A.mcfg with bNoExtension true gives A, while a name
            // using forward slashes comes back whole.
            string[] components = path.Split('\\');
            string PathPlusFilename = components[(components.GetLength(0) - 1)];
            string filename = PathPlusFilename;
            if (bNoExtension == true)
                filename = PathPlusFilename.Replace(".mcfg", "");
            return (filename);
        }

        public static string GetDirectoryFromFullPath(string path)
        {
            string[] components = path.Split('\\');
            string directoryOnly="";
            // Joins all parts except the last: C:\cfg\A.mcfg gives C:\cfg, C:\cfg\ gives C:\cfg,
            // and a name with no backslash gives an empty string.
            for (int idx = 0; idx < (components.GetLength(0) - 1); idx++)
            {
                if (idx == 0)
                    directoryOnly = components[idx];
                else
                    directoryOnly = directoryOnly + "\\" + components[idx];
            }
            return (directoryOnly);
        }

        /// <summary>
        /// Returns the path of the entry in the config file list with the most recent timestamp.
        /// </summary>
        public string GetMostRecentFile()
        {
            ConfigFileList_Data MostRecent = null;

            foreach (ConfigFileList_Data entry in _cfgFileList.List.Values)
            {
                if (MostRecent == null)
                    MostRecent = entry;
                else
                {
                    // Only a strictly later timestamp replaces the candidate, so on a tie the
                    // entry met first in the dictionary's enumeration is kept.
                    if (entry._timestamp.CompareTo(MostRecent._timestamp) > 0)
                        {
                            MostRecent = entry;
                        }
                }
            }
            // An empty list returns null.
            if (MostRecent == null)
                return null;
            return (MostRecent._path);
        }

        public void LoadMostRecentIniFile()
        {
            // The stored _path replaces the file name; IniFileFullPath uses it as is when it is a
            // full path. A null result also leaves IniFileFilename null.
            this.IniFileFilename = GetMostRecentFile();
            if(this.IniFileFilename == null)
            {
                return;
            }
            try
            {
                // The reader below opens the stored name directly rather than IniFileFullPath, so
                // a relative name resolves against the working directory; a missing file throws
                // FileNotFoundException, an IOException, which is swallowed and keeps the earlier
                // settings.
                XmlSerializer deserializer = new XmlSerializer(typeof(ConfigFile_Data));

                // used this technique: http://www.codeproject.com/KB/XML/sharpserializer.aspx
                // to avoid: "System.Xml.Serialization.Types" issue
                XmlReader tr = XmlReader.Create(IniFileName);
                _cfgSettings = deserializer.Deserialize(tr) as ConfigFile_Data;
                tr.Close();

            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Holds whatever battery record the caller sets; it is null until then, and no other
        /// member here reads it.
        /// </summary>
        public BatteryData CurrentSelectedBattery
        {
            set
            {
                this._batteryinfo = value;
            }
            get
            {
                return this._batteryinfo;
            }
        }

    } /// class ConfigFile_IO
}
