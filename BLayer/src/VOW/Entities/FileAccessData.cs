using System;

namespace BLayer.VOW.Entities
{
    public class FileAccessData : IVOWNodeData
    , System.ICloneable
    {

        #region Constructor
        /// <summary>
        /// Every counter starts at 0 and every filename at "", so a new instance never hands out a
        /// null filename until a setter assigns one. Any field added later must also be set here
        /// and copied in Clone.
        /// </summary>
        public FileAccessData()   // Needs to set initial values for each ... 
        {
            m_val_bds_stringDataHistoryFileUpdate_seqNo = 0;
            m_val_bds_stringDataHistoryFileUpdate_recSeqNo = 0;
            m_val_bds_stringDataHistoryFileUpdate_recCnt = 0;
            m_val_bds_stringDataHistoryFileUpdate_filename = "";
            m_val_bds_resistanceDataHistoryFileUpdate_seqNo = 0;
            m_val_bds_resistanceDataHistoryFileUpdate_recSeqNo = 0;
            m_val_bds_resistanceDataHistoryFileUpdate_recCnt = 0;
            m_val_bds_resistanceDataHistoryFileUpdate_filename = "";
            m_val_bds_dischargeSummaryFileUpdate_seqNo = 0;
            m_val_bds_dischargeSummaryFileUpdate_recSeqNo = 0;
            m_val_bds_dischargeSummaryFileUpdate_recCnt = 0;
            m_val_bds_dischargeSummaryFileUpdate_filename = "";
            m_val_bds_dischargeHistoryFileUpdate_seqNo = 0;
            m_val_bds_dischargeHistoryFileUpdate_recSeqNo = 0;
            m_val_bds_dischargeHistoryFileUpdate_recCnt = 0;
            m_val_bds_dischargeHistoryFileUpdate_filename = "";
            m_val_bds_eventHistoryFileUpdate_seqNo = 0;
            m_val_bds_eventHistoryFileUpdate_recSeqNo = 0;
            m_val_bds_eventHistoryFileUpdate_recCnt = 0;
            m_val_bds_eventHistoryFileUpdate_filename = "";
            m_val_bds_stringTrendFileUpdate_seqNo = 0;
            m_val_bds_stringTrendFileUpdate_recSeqNo = 0;
            m_val_bds_stringTrendFileUpdate_recCnt = 0;
            m_val_bds_stringTrendFileUpdate_filename = "";
            m_val_bds_cellTrendFileUpdate_seqNo = 0;
            m_val_bds_cellTrendFileUpdate_recSeqNo = 0;
            m_val_bds_cellTrendFileUpdate_recCnt = 0;
            m_val_bds_cellTrendFileUpdate_filename = "";
            m_val_bds_stringMemoFileUpdate_seqNo = 0;
            m_val_bds_stringMemoFileUpdate_recSeqNo = 0;
            m_val_bds_stringMemoFileUpdate_recCnt = 0;
            m_val_bds_stringMemoFileUpdate_filename = "";
            m_val_bds_cellMemoFileUpdate_seqNo = 0;
            m_val_bds_cellMemoFileUpdate_recSeqNo = 0;
            m_val_bds_cellMemoFileUpdate_recCnt = 0;
            m_val_bds_cellMemoFileUpdate_filename = "";
            m_val_bds_systemLogFileUpdate_seqNo = 0;
            m_val_bds_systemLogFileUpdate_recSeqNo = 0;
            m_val_bds_systemLogFileUpdate_recCnt = 0;
            m_val_bds_systemLogFileUpdate_filename = "";
            m_val_bds_startupSummaryFile_seqNo = 0;
            m_val_bds_startupSummaryFile_recSeqNo = 0;
            m_val_bds_startupSummaryFile_recCnt = 0;
            m_val_bds_startupSummaryFile_filename = "";
        }
        #endregion


        #region Properties
        /// <summary>
        /// Each of the ten file kinds below has the same triple: a sequence number, a record
        /// sequence number and a record count. All are ushort, so they range from 0 to 65535, and
        /// incrementing past 65535 wraps to 0 in an unchecked context.
        /// </summary>
        ushort m_val_bds_stringDataHistoryFileUpdate_seqNo;
        /// <summary>
        /// The setters store the value as given, with no range or consistency check against the
        /// matching record count.
        /// </summary>
        public ushort SeqNo_StringDataHistoryFileUpdate_ { get { return m_val_bds_stringDataHistoryFileUpdate_seqNo; } set { m_val_bds_stringDataHistoryFileUpdate_seqNo = value; } }
        ushort m_val_bds_stringDataHistoryFileUpdate_recSeqNo;
        public ushort RecordSeqNo_StringDataHistoryFileUpdate { get { return m_val_bds_stringDataHistoryFileUpdate_recSeqNo; } set { m_val_bds_stringDataHistoryFileUpdate_recSeqNo = value; } }
        ushort m_val_bds_stringDataHistoryFileUpdate_recCnt;
        public ushort RecordCount_StringDataHistoryFileUpdate { get { return m_val_bds_stringDataHistoryFileUpdate_recCnt; } set { m_val_bds_stringDataHistoryFileUpdate_recCnt = value; } }


        ushort m_val_bds_resistanceDataHistoryFileUpdate_seqNo;
        public ushort SeqNo_ResistanceDataHistoryFileUpdate { get { return m_val_bds_resistanceDataHistoryFileUpdate_seqNo; } set { m_val_bds_resistanceDataHistoryFileUpdate_seqNo = value; } }
        ushort m_val_bds_resistanceDataHistoryFileUpdate_recSeqNo;
        public ushort RecordSeqNo_ResistanceDataHistoryFileUpdate { get { return m_val_bds_resistanceDataHistoryFileUpdate_recSeqNo; } set { m_val_bds_resistanceDataHistoryFileUpdate_recSeqNo = value; } }
        ushort m_val_bds_resistanceDataHistoryFileUpdate_recCnt;
        public ushort RecordCount_ResistanceDataHistoryFileUpdate { get { return m_val_bds_resistanceDataHistoryFileUpdate_recCnt; } set { m_val_bds_resistanceDataHistoryFileUpdate_recCnt = value; } }


        ushort m_val_bds_dischargeSummaryFileUpdate_seqNo;
        public ushort SeqNo_DischargeSummaryFileUpdate { get { return m_val_bds_dischargeSummaryFileUpdate_seqNo; } set { m_val_bds_dischargeSummaryFileUpdate_seqNo = value; } }
        ushort m_val_bds_dischargeSummaryFileUpdate_recSeqNo;
        public ushort RecordSeqNo_DischargeSummaryFileUpdate { get { return m_val_bds_dischargeSummaryFileUpdate_recSeqNo; } set { m_val_bds_dischargeSummaryFileUpdate_recSeqNo = value; } }
        ushort m_val_bds_dischargeSummaryFileUpdate_recCnt;
        public ushort RecordCount_DischargeSummaryFileUpdate { get { return m_val_bds_dischargeSummaryFileUpdate_recCnt; } set { m_val_bds_dischargeSummaryFileUpdate_recCnt = value; } }


        ushort m_val_bds_dischargeHistoryFileUpdate_seqNo;
        public ushort SeqNo_DischargeHistoryFileUpdate { get { return m_val_bds_dischargeHistoryFileUpdate_seqNo; } set { m_val_bds_dischargeHistoryFileUpdate_seqNo = value; } }
        ushort m_val_bds_dischargeHistoryFileUpdate_recSeqNo;
        public ushort RecordSeqNo_DschargeHistoryFileUpdate { get { return m_val_bds_dischargeHistoryFileUpdate_recSeqNo; } set { m_val_bds_dischargeHistoryFileUpdate_recSeqNo = value; } }
        ushort m_val_bds_dischargeHistoryFileUpdate_recCnt;
        public ushort RecordCount_DischargeHistoryFileUpdate { get { return m_val_bds_dischargeHistoryFileUpdate_recCnt; } set { m_val_bds_dischargeHistoryFileUpdate_recCnt = value; } }


        ushort m_val_bds_eventHistoryFileUpdate_seqNo;
        public ushort SeqNo_EventHistoryFileUpdate { get { return m_val_bds_eventHistoryFileUpdate_seqNo; } set { m_val_bds_eventHistoryFileUpdate_seqNo = value; } }
        ushort m_val_bds_eventHistoryFileUpdate_recSeqNo;
        public ushort RecordSeqNo_EventHistoryFileUpdate { get { return m_val_bds_eventHistoryFileUpdate_recSeqNo; } set { m_val_bds_eventHistoryFileUpdate_recSeqNo = value; } }
        ushort m_val_bds_eventHistoryFileUpdate_recCnt;
        public ushort RecordCount_EventHistoryFileUpdate { get { return m_val_bds_eventHistoryFileUpdate_recCnt; } set { m_val_bds_eventHistoryFileUpdate_recCnt = value; } }


        ushort m_val_bds_stringTrendFileUpdate_seqNo;
        public ushort SeqNo_StringTrendFileUpdate { get { return m_val_bds_stringTrendFileUpdate_seqNo; } set { m_val_bds_stringTrendFileUpdate_seqNo = value; } }
        ushort m_val_bds_stringTrendFileUpdate_recSeqNo;
        public ushort RecordSeqNo_StringTrendFileUpdate { get { return m_val_bds_stringTrendFileUpdate_recSeqNo; } set { m_val_bds_stringTrendFileUpdate_recSeqNo = value; } }
        ushort m_val_bds_stringTrendFileUpdate_recCnt;
        public ushort RecordCount_StringTrendFileUpdate { get { return m_val_bds_stringTrendFileUpdate_recCnt; } set { m_val_bds_stringTrendFileUpdate_recCnt = value; } }


        ushort m_val_bds_cellTrendFileUpdate_seqNo;
        public ushort SeqNo_CellTrendFileUpdate { get { return m_val_bds_cellTrendFileUpdate_seqNo; } set { m_val_bds_cellTrendFileUpdate_seqNo = value; } }
        ushort m_val_bds_cellTrendFileUpdate_recSeqNo;
        public ushort RecordSeqNo_CellTrendFileUpdate { get { return m_val_bds_cellTrendFileUpdate_recSeqNo; } set { m_val_bds_cellTrendFileUpdate_recSeqNo = value; } }
        ushort m_val_bds_cellTrendFileUpdate_recCnt;
        public ushort RecordCount_CellTrendFileUpdate { get { return m_val_bds_cellTrendFileUpdate_recCnt; } set { m_val_bds_cellTrendFileUpdate_recCnt = value; } }

        ushort m_val_bds_stringMemoFileUpdate_seqNo;
        public ushort SeqNo_StringMemoFileUpdate { get { return m_val_bds_stringMemoFileUpdate_seqNo; } set { m_val_bds_stringMemoFileUpdate_seqNo = value; } }
        ushort m_val_bds_stringMemoFileUpdate_recSeqNo;
        public ushort RecordSeqNo__stringMemoFileUpdate_recSeqNo { get { return m_val_bds_stringMemoFileUpdate_recSeqNo; } set { m_val_bds_stringMemoFileUpdate_recSeqNo = value; } }
        ushort m_val_bds_stringMemoFileUpdate_recCnt;
        public ushort RecordCount_StringMemoFileUpdate { get { return m_val_bds_stringMemoFileUpdate_recCnt; } set { m_val_bds_stringMemoFileUpdate_recCnt = value; } }


        ushort m_val_bds_cellMemoFileUpdate_seqNo;
        public ushort SeqNo_CellMemoFileUpdate { get { return m_val_bds_cellMemoFileUpdate_seqNo; } set { m_val_bds_cellMemoFileUpdate_seqNo = value; } }
        ushort m_val_bds_cellMemoFileUpdate_recSeqNo;
        public ushort RecordSeqNo__cellMemoFileUpdate_recSeqNo { get { return m_val_bds_cellMemoFileUpdate_recSeqNo; } set { m_val_bds_cellMemoFileUpdate_recSeqNo = value; } }
        ushort m_val_bds_cellMemoFileUpdate_recCnt;
        public ushort RecordCount_CellMemoFileUpdate { get { return m_val_bds_cellMemoFileUpdate_recCnt; } set { m_val_bds_cellMemoFileUpdate_recCnt = value; } }


        ushort m_val_bds_systemLogFileUpdate_seqNo;
        public ushort SeqNo_SystemLogFileUpdate { get { return m_val_bds_systemLogFileUpdate_seqNo; } set { m_val_bds_systemLogFileUpdate_seqNo = value; } }
        ushort m_val_bds_systemLogFileUpdate_recSeqNo;
        public ushort RecordSeqNo__systemLogFileUpdate_recSeqNo { get { return m_val_bds_systemLogFileUpdate_recSeqNo; } set { m_val_bds_systemLogFileUpdate_recSeqNo = value; } }
        ushort m_val_bds_systemLogFileUpdate_recCnt;
        public ushort RecordCount_SystemLogFileUpdate { get { return m_val_bds_systemLogFileUpdate_recCnt; } set { m_val_bds_systemLogFileUpdate_recCnt = value; } }


        /// <summary>
        /// The startup summary file uses the same triple as the update files, although its names
        /// carry no "Update" suffix.
        /// </summary>
        ushort m_val_bds_startupSummaryFile_seqNo;
        public ushort SeqNo_StartupSummaryFile { get { return m_val_bds_startupSummaryFile_seqNo; } set { m_val_bds_startupSummaryFile_seqNo = value; } }
        ushort m_val_bds_startupSummaryFile_recSeqNo;
        public ushort RecordSeqNo_StartupSummaryFile { get { return m_val_bds_startupSummaryFile_recSeqNo; } set { m_val_bds_startupSummaryFile_recSeqNo = value; } }
        ushort m_val_bds_startupSummaryFile_recCnt;
        public ushort RecordCount_StartupSummaryFile { get { return m_val_bds_startupSummaryFile_recCnt; } set { m_val_bds_startupSummaryFile_recCnt = value; } }
        #endregion Properties

        #region Filename Properties
        /// <summary>
        /// The filename properties are listed in a different order from the counters, but each is
        /// still paired with its own backing field.
        /// </summary>
        string m_val_bds_cellMemoFileUpdate_filename;
        /// <summary>
        /// Filenames can be set to null through these setters. Only the constructor guarantees a
        /// non-null starting value.
        /// </summary>
        public string Filename_CellMemoFileUpdate { get { return m_val_bds_cellMemoFileUpdate_filename; } set { m_val_bds_cellMemoFileUpdate_filename = value; } }

        string m_val_bds_cellTrendFileUpdate_filename;
        public string Filename_CellTrendFileUpdate { get { return m_val_bds_cellTrendFileUpdate_filename; } set { m_val_bds_cellTrendFileUpdate_filename = value; } }

        string m_val_bds_stringTrendFileUpdate_filename;
        public string Filename_StringTrendFileUpdate { get { return m_val_bds_stringTrendFileUpdate_filename; } set { m_val_bds_stringTrendFileUpdate_filename = value; } }

        string m_val_bds_eventHistoryFileUpdate_filename;
        public string Filename_EventHistoryFileUpdate { get { return m_val_bds_eventHistoryFileUpdate_filename; } set { m_val_bds_eventHistoryFileUpdate_filename = value; } }

        string m_val_bds_dischargeHistoryFileUpdate_filename;
        public string Filename_DischargeHistoryFileUpdate { get { return m_val_bds_dischargeHistoryFileUpdate_filename; } set { m_val_bds_dischargeHistoryFileUpdate_filename = value; } }

        string m_val_bds_dischargeSummaryFileUpdate_filename;
        public string Filename_DischargeSummaryFileUpdate { get { return m_val_bds_dischargeSummaryFileUpdate_filename; } set { m_val_bds_dischargeSummaryFileUpdate_filename = value; } }

        string m_val_bds_startupSummaryFile_filename;
        public string Filename_StartupSummaryFile { get { return m_val_bds_startupSummaryFile_filename; } set { m_val_bds_startupSummaryFile_filename = value; } }

        string m_val_bds_stringDataHistoryFileUpdate_filename;
        public string Filename_StringDataHistoryFileUpdate { get { return m_val_bds_stringDataHistoryFileUpdate_filename; } set { m_val_bds_stringDataHistoryFileUpdate_filename = value; } }

        string m_val_bds_systemLogFileUpdate_filename;
        public string Filename_SystemLogFileUpdate { get { return m_val_bds_systemLogFileUpdate_filename; } set { m_val_bds_systemLogFileUpdate_filename = value; } }

        string m_val_bds_stringMemoFileUpdate_filename;
        public string Filename_StringMemoFileUpdate { get { return m_val_bds_stringMemoFileUpdate_filename; } set { m_val_bds_stringMemoFileUpdate_filename = value; } }

        string m_val_bds_resistanceDataHistoryFileUpdate_filename;
        public string Filename_ResistanceDataHistoryFileUpdate { get { return m_val_bds_resistanceDataHistoryFileUpdate_filename; } set { m_val_bds_resistanceDataHistoryFileUpdate_filename = value; } }
        #endregion



        #region ICloneable Members

        /// <summary>
        /// Returns a separate instance, so changes to the copy's counters do not reach this object.
        /// The object initializer can assign the private fields because it runs inside the same
        /// class. It runs after the constructor, so every default set there is overwritten. The
        /// filename strings are shared by reference, which is harmless because strings are
        /// immutable. A field left out of this list would silently fall back to its constructor
        /// default in the copy.
        /// </summary>
        public object Clone()
        {
            return new FileAccessData()
            {

                m_val_bds_stringDataHistoryFileUpdate_seqNo = this.m_val_bds_stringDataHistoryFileUpdate_seqNo,
                m_val_bds_stringDataHistoryFileUpdate_recSeqNo = this.m_val_bds_stringDataHistoryFileUpdate_recSeqNo,
                m_val_bds_stringDataHistoryFileUpdate_recCnt = this.m_val_bds_stringDataHistoryFileUpdate_recCnt,
                m_val_bds_stringDataHistoryFileUpdate_filename = this.m_val_bds_stringDataHistoryFileUpdate_filename,
                m_val_bds_resistanceDataHistoryFileUpdate_seqNo = this.m_val_bds_resistanceDataHistoryFileUpdate_seqNo,
                m_val_bds_resistanceDataHistoryFileUpdate_recSeqNo = this.m_val_bds_resistanceDataHistoryFileUpdate_recSeqNo,
                m_val_bds_resistanceDataHistoryFileUpdate_recCnt = this.m_val_bds_resistanceDataHistoryFileUpdate_recCnt,
                m_val_bds_resistanceDataHistoryFileUpdate_filename = this.m_val_bds_resistanceDataHistoryFileUpdate_filename,
                m_val_bds_dischargeSummaryFileUpdate_seqNo = this.m_val_bds_dischargeSummaryFileUpdate_seqNo,
                m_val_bds_dischargeSummaryFileUpdate_recSeqNo = this.m_val_bds_dischargeSummaryFileUpdate_recSeqNo,
                m_val_bds_dischargeSummaryFileUpdate_recCnt = this.m_val_bds_dischargeSummaryFileUpdate_recCnt,
                m_val_bds_dischargeSummaryFileUpdate_filename = this.m_val_bds_dischargeSummaryFileUpdate_filename,
                m_val_bds_dischargeHistoryFileUpdate_seqNo = this.m_val_bds_dischargeHistoryFileUpdate_seqNo,
                m_val_bds_dischargeHistoryFileUpdate_recSeqNo = this.m_val_bds_dischargeHistoryFileUpdate_recSeqNo,
                m_val_bds_dischargeHistoryFileUpdate_recCnt = this.m_val_bds_dischargeHistoryFileUpdate_recCnt,
                m_val_bds_dischargeHistoryFileUpdate_filename = this.m_val_bds_dischargeHistoryFileUpdate_filename,
                m_val_bds_eventHistoryFileUpdate_seqNo = this.m_val_bds_eventHistoryFileUpdate_seqNo,
                m_val_bds_eventHistoryFileUpdate_recSeqNo = this.m_val_bds_eventHistoryFileUpdate_recSeqNo,
                m_val_bds_eventHistoryFileUpdate_recCnt = this.m_val_bds_eventHistoryFileUpdate_recCnt,
                m_val_bds_eventHistoryFileUpdate_filename = this.m_val_bds_eventHistoryFileUpdate_filename,
                m_val_bds_stringTrendFileUpdate_seqNo = this.m_val_bds_stringTrendFileUpdate_seqNo,
                m_val_bds_stringTrendFileUpdate_recSeqNo = this.m_val_bds_stringTrendFileUpdate_recSeqNo,
                m_val_bds_stringTrendFileUpdate_recCnt = this.m_val_bds_stringTrendFileUpdate_recCnt,
                m_val_bds_stringTrendFileUpdate_filename = this.m_val_bds_stringTrendFileUpdate_filename,
                m_val_bds_cellTrendFileUpdate_seqNo = this.m_val_bds_cellTrendFileUpdate_seqNo,
                m_val_bds_cellTrendFileUpdate_recSeqNo = this.m_val_bds_cellTrendFileUpdate_recSeqNo,
                m_val_bds_cellTrendFileUpdate_recCnt = this.m_val_bds_cellTrendFileUpdate_recCnt,
                m_val_bds_cellTrendFileUpdate_filename = this.m_val_bds_cellTrendFileUpdate_filename,
                m_val_bds_stringMemoFileUpdate_seqNo = this.m_val_bds_stringMemoFileUpdate_seqNo,
                m_val_bds_stringMemoFileUpdate_recSeqNo = this.m_val_bds_stringMemoFileUpdate_recSeqNo,
                m_val_bds_stringMemoFileUpdate_recCnt = this.m_val_bds_stringMemoFileUpdate_recCnt,
                m_val_bds_stringMemoFileUpdate_filename = this.m_val_bds_stringMemoFileUpdate_filename,
                m_val_bds_cellMemoFileUpdate_seqNo = this.m_val_bds_cellMemoFileUpdate_seqNo,
                m_val_bds_cellMemoFileUpdate_recSeqNo = this.m_val_bds_cellMemoFileUpdate_recSeqNo,
                m_val_bds_cellMemoFileUpdate_recCnt = this.m_val_bds_cellMemoFileUpdate_recCnt,
                m_val_bds_cellMemoFileUpdate_filename = this.m_val_bds_cellMemoFileUpdate_filename,
                m_val_bds_systemLogFileUpdate_seqNo = this.m_val_bds_systemLogFileUpdate_seqNo,
                m_val_bds_systemLogFileUpdate_recSeqNo = this.m_val_bds_systemLogFileUpdate_recSeqNo,
                m_val_bds_systemLogFileUpdate_recCnt = this.m_val_bds_systemLogFileUpdate_recCnt,
                m_val_bds_systemLogFileUpdate_filename = this.m_val_bds_systemLogFileUpdate_filename,
                m_val_bds_startupSummaryFile_seqNo = this.m_val_bds_startupSummaryFile_seqNo,
                m_val_bds_startupSummaryFile_recSeqNo = this.m_val_bds_startupSummaryFile_recSeqNo,
                m_val_bds_startupSummaryFile_recCnt = this.m_val_bds_startupSummaryFile_recCnt,
                m_val_bds_startupSummaryFile_filename = this.m_val_bds_startupSummaryFile_filename
            };
        }

        #endregion
    }
}
