/*
 * Enumerates download statuses for a device file and the kinds of file that can be transferred.
 */
namespace BLayer.Misc
{
    public enum EnumFileDownloadStatus
    {
        NotDownloaded,
        Stale,
        InProgress,
        Downloaded,
        DownloadFileNoCOV,
        Failed,
        DontGetFiles,
        FilterDataChanged,
        ReLoadFileFromDisk,
        PurgeFileFromDisk,
        LoadFileFromDisk,
        WaitingOnCOV,
        COV_Arrived,
        FileSendToServer
    }

    public enum EnumFileToDownload
    {
        StringHistory,
        ResistanceHistory,
        AlarmHistory,
        DischargeSummaryFileTransfer,
        DischargeHistoryFileTransfer,
        EventHistoryFileTransfer,
        StringTrendFileTransfer,
        CellTrendFileTransfer,
        SystemLogFileTransfer,
        StartupSummaryFileTransfer,
        StringMemoFileTransfer,
        CellMemoFileTransfer,
        /// <summary>
        /// One member naming two histories together, distinct from StringHistory and
        /// ResistanceHistory alone.
        /// </summary>
        StringHistoryAndResistanceHistory,
        LinkerBackupFileTransfer,
        /// <summary>
        /// Last member; its value, 14, equals the count of file kinds listed before it.
        /// </summary>
        NotDefined_Last
    }
}
