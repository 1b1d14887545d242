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
	/// Keeps the raw peak and threshold of one alarm next to their normalised float values. Raw and
	/// scaled forms therefore travel together, keyed by eventIdentifier.
	/// </summary>
	public class CStringAlarmHistoryNormalization
	{
		public UInt16 eventIdentifier;
		public UInt16 eventPeakValue;
		public UInt16 eventThreshold;
		public float norm_eventPeakValue;
		public float norm_eventThreshold;
	}

    public class vHelper_FileReaderStringAlarmHistoryDB: IDisposable
    {
		private fnNormalizedValueFromStringAlarmHistory m_normalizationCallback;

		/// <summary>
		/// The callback is only stored here. The caller chooses how raw alarm values are turned
		/// into normalised ones.
		/// </summary>
		public vHelper_FileReaderStringAlarmHistoryDB( fnNormalizedValueFromStringAlarmHistory normalizationCallback )
		{
			m_normalizationCallback = normalizationCallback;
		}

        private void ReleaseResources()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			if (disposing)

				ReleaseResources();
        }

        public void Dispose()
        {
            // Dispose( true ) to do deterministic cleanup.
            Dispose(true);

            // Stop garbage collector from calling your destructor method.
            System.GC.SuppressFinalize(this);
        }

	};
}
