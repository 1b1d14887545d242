#pragma warning disable
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using NordeTra.FdmHelpers;

namespace NordeTra.FdmHelpers
{
    /// <summary>
    /// Thin pass-through to DataLayer.StringHistoryRecords. Each Delete method returns the count
    /// reported by the data layer unchanged.
    /// </summary>
    public class vHelper_FileReaderStringHistoryDB: IDisposable
    {
		private NormalizationStringHistoryRec m_Normalization;

		/// <summary>
		/// Keeps a reference to the caller's normalisation record rather than a copy, so later
		/// changes made by the caller are visible here.
		/// </summary>
		public vHelper_FileReaderStringHistoryDB( NormalizationStringHistoryRec Normalization )
		{
			m_Normalization = Normalization;
		}

        private void ReleaseResources()
        {
        }
		public string FormatTime(DateTime time)
		{
			String sTime = null;
			sTime = String.Format("{0:0000}-{1:00}-{2:00} {3:HH:mm:ss}", time.Year, time.Month, time.Day, time);
			//2014-09-10 08:02:46
			return sTime;
		}

		public Int32 DeleteAllStringHistoryRecords()
		{
			Int32 DeletedRecordCount;
			DeletedRecordCount = DataLayer.StringHistoryRecords.DeleteAllStringHistoryRecords();

			return DeletedRecordCount;
		}

		/// <summary>
		/// Removes only the string-level history for stringID. Cell history for the same string is
		/// deleted separately through DeleteStringCellHistoryRecords.
		/// </summary>
		public Int32 DeleteStringHistoryRecords(UInt32 stringID)
		{
			Int32 DeletedRecordCount;
			DeletedRecordCount = DataLayer.StringHistoryRecords.DeleteStringHistoryRecords( stringID );

			return DeletedRecordCount;
		}

		public Int32 DeleteStringCellHistoryRecords(UInt32 stringID)
		{
			Int32 DeletedRecordCount;
			DeletedRecordCount = DataLayer.StringHistoryRecords.DeleteStringCellHistoryRecords( stringID );

			return DeletedRecordCount;
		}

		public Int32 DeleteAllStringCellHistoryRecords()
		{
			Int32 DeletedRecordCount;
			DeletedRecordCount = DataLayer.StringHistoryRecords.DeleteAllStringCellHistoryRecords();

			return DeletedRecordCount;
		}


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			if (disposing)
				ReleaseResources();
        }



        public void Dispose()
        {
            // Dispose( true ) to free resources.
            Dispose(true);

            // Stop garbage collector from calling your destructor method.
            System.GC.SuppressFinalize(this);
        }

	};
}
