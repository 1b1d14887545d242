/*
 * Event arguments for a finished file download, carrying its downloadInfoClass and a pass flag
 * that starts as true. The parameterless constructor leaves DownLoadInfo null until it is set.
 */
using System;

namespace BLayer.Misc
{
    public class DownloadedFileEventArgs : EventArgs
    {
        private downloadInfoClass _dlInfo;
        private bool _bPassed = true;

        public DownloadedFileEventArgs(downloadInfoClass Info)
        {
            this._dlInfo = Info;
        }
        public DownloadedFileEventArgs()
        {
        }

        #region Properties

        public bool bPassed
        {
            get { return _bPassed; }
            set { _bPassed = value; }
        }

        public downloadInfoClass DownLoadInfo
        {
            get { return this._dlInfo; }
            set { this._dlInfo = value; }
        }

        #endregion
    }
}
