/*
 * Describes one file transfer from the server: which file it is, its status, its names, its
 * progress, the filter sent with the request, and timing counters in milliseconds. Setting
 * FileToDownload, either in the constructor or through its property, or setting FileFilterInfo
 * runs SetDownloadProperties. That call resets PercentDone to 0 and rewrites the server, local and
 * friendly names from a fixed table, so names set earlier by hand are lost. The copy constructor
 * copies the status, the counters and the tag, shares the filter object, and then rebuilds the
 * names from the file type.
 */
using System;

namespace BLayer.Misc
{
    public class downloadInfoClass 
    {
        private EnumFileToDownload _FileToDownload;

        private EnumFileDownloadStatus _FileDownloadStatus;

        private string _FiledownloadName;

        private string _FriendlyName;

        private string _ServerFilename;

        private string _LocalFilename;

        private int _PercentDone;

        /// <summary>
        /// Starts as a new empty object, not null.
        /// </summary>
        private object _tag = new object();

        /// <summary>
        /// Starts as a default filter with zero IDs and MinValue times. The copy constructor shares
        /// this instance instead of creating a new one.
        /// </summary>
        private FilterBaseClass _FileFilterInfo = new FilterBaseClass();

        //Performance testing.
        private int _NumRecords = 0; //Number of records in this file.
        private int _Time_Start = 0;	//How many milliseconds it takes to download History files.
        private int _Time_End = 0;
        private int _Time_FileFilterCommand = 0;	//How long it takes to send the FileFilterRequest to server.
        private int _Time_CovArrivedTime = 0;	//Time between sending FileFilterRequest then COV arrived.
        private int _Time_GetFileFromServerTime = 0;	//Time between getting COV to when Async GetFile call is complete.
        private int _Time_LoadToDatabase = 0;	//How long it takes to load file into database



        //Standard to all files.
        public downloadInfoClass(EnumFileToDownload FileToGet)
        {
            // The three timing assignments repeat the field initializers, so all counters start at
            // 0.
            _FileToDownload = FileToGet;
            _FileDownloadStatus = EnumFileDownloadStatus.NotDownloaded;
            _Time_FileFilterCommand = 0;
            _Time_CovArrivedTime = 0;
            _Time_GetFileFromServerTime = 0;
            // This runs last so that the server, local and friendly names match the file type just
            // stored.
            SetDownloadProperties();

        }

        /// <summary>
        /// FiledownloadName is not copied. The server and local names come from the file-type table
        /// rather than from Copy, and the copied PercentDone is reset to 0 by the final
        /// SetDownloadProperties call. Passing a null Copy throws NullReferenceException.
        /// </summary>
        public downloadInfoClass(downloadInfoClass Copy)
        {
            //Standard attributes.
            this._FileToDownload = Copy.FileToDownload;
            this._FileDownloadStatus = Copy.FileDownloadStatus;
            this._FriendlyName = Copy.FriendlyName;
            this._PercentDone = Copy.PercentDone;

            //Performance attributes.
            this._NumRecords = Copy.NumRecords;
            this._Time_Start = Copy.Time_Start;
            this._Time_End = Copy.Time_End;
            this._Time_FileFilterCommand = Copy.Time_FileFilterCommand;
            this._Time_CovArrivedTime = Copy.Time_CovArrivedTime;
            this._Time_GetFileFromServerTime = Copy.Time_GetFileFromServerTime;
            this._Time_LoadToDatabase = Copy.Time_LoadToDatabase;
            // Tag and the filter below are copied as references, so the copy and the original
            // share the same objects.
            this._tag = Copy.Tag;
            this._FileFilterInfo = Copy._FileFilterInfo;
            SetDownloadProperties();
        }

        #region Properties

        public object Tag
        {
            get { return this._tag; }
            set { this._tag = value; }
        }

        public int Time_LoadToDatabase
        {
            get { return this._Time_LoadToDatabase; }
            set { this._Time_LoadToDatabase = value; }
        }

        public int Time_Start
        {
            get { return this._Time_Start; }
            set { this._Time_Start = value; }
        }

        public int Time_End
        {
            get { return this._Time_End; }
            set { this._Time_End = value; }
        }

        public int Time_GetFileFromServerTime
        {
            get { return this._Time_GetFileFromServerTime; }
            set { this._Time_GetFileFromServerTime = value; }
        }

        public int Time_CovArrivedTime
        {
            get { return this._Time_CovArrivedTime; }
            set { this._Time_CovArrivedTime = value; }
        }

        public int Time_FileFilterCommand
        {
            get { return this._Time_FileFilterCommand; }
            set { this._Time_FileFilterCommand = value; }
        }

        public int NumRecords
        {
            get { return this._NumRecords; }
            set { this._NumRecords = value; }
        }

        public string FiledownloadName
        {
            get { return _FiledownloadName; }
            set { _FiledownloadName = value; }
        }

        public string FriendlyName
        {
            get { return _FriendlyName; }
            set { _FriendlyName = value; }
        }

        public string ServerFilename
        {
            get { return _ServerFilename; }
            set
            {
                // Writes are refused with an exception while the status is DownloadFileNoCOV, and
                // in any other status the value is stored. SetDownloadProperties writes the field
                // directly and is not subject to this check.
                if (_FileDownloadStatus != EnumFileDownloadStatus.DownloadFileNoCOV)
                {
                    _ServerFilename = value;
                }
                else
                {
                    throw new Exception("Cannot set this property unless FileDownloadStatus is DownloadFileNoCOV");
                }
            }
        }

        public string LocalFilename
        {
            get { return _LocalFilename; }
            set
            {
                // This follows the same status rule as ServerFilename.
                if (_FileDownloadStatus != EnumFileDownloadStatus.DownloadFileNoCOV)
                {
                    _LocalFilename = value;
                }
                else
                {
                    throw new Exception("Cannot set this property unless FileDownloadStatus is DownloadFileNoCOV");
                }
            }
        }

        public int PercentDone
        {
            get { return _PercentDone; }
            set { _PercentDone = value; }
        }

        public FilterBaseClass FileFilterInfo
        {
            get { return _FileFilterInfo; }
            set
            {
                // Replacing the filter also runs SetDownloadProperties. For example, after
                // LocalFilename is set to "a.his", assigning a filter for a StringHistory transfer
                // sets it back to "str_dat.his" and sets PercentDone to 0.
                _FileFilterInfo = value;
                SetDownloadProperties();
            }
        }

        public EnumFileToDownload FileToDownload
        {
            get { return _FileToDownload; }
            set
            {
                // If a file type has no case in the table, the names set earlier are kept.
                _FileToDownload = value;
                SetDownloadProperties();
            }
        }

        public EnumFileDownloadStatus FileDownloadStatus
        {
            get { return _FileDownloadStatus; }
            set
            {
                // Changing the status has no side effects. It only changes what the two filename
                // setters accept.
                _FileDownloadStatus = value;
            }
        }

        #endregion

        public override string ToString()
        {
            string s = "";
            s += string.Format("---------------------------\n");
            s += string.Format(" File DownLoad Information \n");
            s += string.Format("---------------------------\n");
            s += string.Format(" FileToGet                :: [{0}]\n", FileToDownload.ToString());
            s += string.Format(" Download Status          :: [{0}]\n", FileDownloadStatus.ToString());
            s += string.Format(" NumRecords               :: [{0}]\n", NumRecords);
            s += string.Format(" FileFilterCommand Time   :: [{0}]ms\n", Time_FileFilterCommand);
            s += string.Format(" GetFile From Server Time :: [{0}]ms\n", Time_GetFileFromServerTime);
            // The COV line shows the difference between the two counters. For example, a COV time
            // of 800 and a GetFile time of 300 print as 500ms.
            s += string.Format(" COV Arrived Time         :: [{0}]ms\n", Time_CovArrivedTime - Time_GetFileFromServerTime);
            // For example, a Start of 1000 and an End of 4500 print as 3500ms.
            s += string.Format(" Total Download Time      :: [{0}]ms\n", Time_End - Time_Start);
            s += string.Format("---------------------------");

            return s;
        }

        /// <summary>
        /// Maps each listed file type to a fixed name. The server and local names are always
        /// identical, for example CellMemoFileTransfer gives "cell.mmo" and "cell memo". A type
        /// that is not listed leaves the names unchanged, so they stay null on first construction.
        /// PercentDone is reset before the switch whatever the type.
        /// </summary>
        private void SetDownloadProperties()
        {
            _PercentDone = 0;
            switch (_FileToDownload)
            {
                case EnumFileToDownload.StringHistory:
                    _ServerFilename = "str_dat.his";
                    _LocalFilename = "str_dat.his";
                    _FriendlyName = "string history";
                    break;
                case EnumFileToDownload.ResistanceHistory:
                    _ServerFilename = "res_dat.his";
                    _LocalFilename = "res_dat.his";
                    _FriendlyName = "resistance history";
                    break;
                case EnumFileToDownload.EventHistoryFileTransfer:
                    _ServerFilename = "evt_alm.his";
                    _LocalFilename = "evt_alm.his";
                    _FriendlyName = "event history";
                    break;
                case EnumFileToDownload.DischargeSummaryFileTransfer:
                    _ServerFilename = "dischrg.sum";
                    _LocalFilename = "dischrg.sum";
                    _FriendlyName = "discharge summary";
                    break;
                case EnumFileToDownload.DischargeHistoryFileTransfer:
                    _ServerFilename = "dischrg.his";
                    _LocalFilename = "dischrg.his";
                    _FriendlyName = "discharge history";
                    break;
                case EnumFileToDownload.StringTrendFileTransfer:
                    _ServerFilename = "string.tnd";
                    _LocalFilename = "string.tnd";
                    _FriendlyName = "string trend";
                    break;
                case EnumFileToDownload.CellTrendFileTransfer:
                    _ServerFilename = "cell.tnd";
                    _LocalFilename = "cell.tnd";
                    _FriendlyName = "cell trend";
                    break;
                case EnumFileToDownload.StringMemoFileTransfer:
                    _ServerFilename = "string.mmo";
                    _LocalFilename = "string.mmo";
                    _FriendlyName = "string memo";
                    break;
                case EnumFileToDownload.CellMemoFileTransfer:
                    _ServerFilename = "cell.mmo";
                    _LocalFilename = "cell.mmo";
                    _FriendlyName = "cell memo";
                    break;
                case EnumFileToDownload.StartupSummaryFileTransfer:
                    _ServerFilename = "startup.sum";
                    _LocalFilename = "startup.sum";
                    _FriendlyName = "startup summary";
                    break;
            }
        }
    }
}
