/*
 * Holds one record of the event history file as vHelper_FileReaderStringAlarmHistoryDB.ReadAll
 * reads it. That method fills every property in file order from one 20-byte record and keeps the
 * records in a list. It later turns each one into a StringEventHistory row. The properties are
 * plain accessors with no checks, so any 16-bit word is kept exactly as read.
 */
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

namespace NordeTra.FdmHelpers
{
    public class FileReaderStringAlarmHistoryRec: IDisposable
    {
		public FileReaderStringAlarmHistoryRec()
		{
		}

        private void ReleaseResources()
        {
        }
		/// <summary>
		/// Built from the record's first two words, low word first, through
		/// vUnixDateTime.ConvertFromUnixDateTime.
		/// </summary>
		private DateTime m_eventTime ;
		public DateTime EventTime
		{
			 get { return m_eventTime;  }
			 set { m_eventTime = value; }
		}


		/// <summary>
		/// In the file this word comes after StringID and before CellNumber, not where it is
		/// declared here.
		/// </summary>
		private ushort m_eventBitField;
		private ushort m_BatteryID ;

			public ushort BatteryID
		{
			 get { return m_BatteryID;  }
			 set { m_BatteryID = value; }
		}

		private ushort m_StringID ;

		public ushort StringID
		{
			 get { return m_StringID;  }
			 set { m_StringID = value; }
		}

		public ushort EventBitField
		{
			 get { return m_eventBitField;  }
			 set { m_eventBitField = value; }
		}

		private ushort m_CellNumber ;

		public ushort CellNumber
		{
			 get { return m_CellNumber;  }
			 set { m_CellNumber = value; }
		}

		private ushort m_eventIdentifier ;

		public ushort EventIdentifier
		{
			 get { return m_eventIdentifier;  }
			 set { m_eventIdentifier = value; }
		}

		private ushort m_eventStateType ;

		public ushort EventStateType
		{
			 get { return m_eventStateType;  }
			 set { m_eventStateType = value; }
		}

		/// <summary>
		/// Kept raw: the insert writes the value the normalization callback gives back, not this
		/// one.
		/// </summary>
		private ushort m_eventPeakValue ;

		public ushort EventPeakValue
		{
			 get { return m_eventPeakValue;  }
			 set { m_eventPeakValue = value; }
		}

		private ushort m_eventThreshold ;

		public ushort EventThreshold
		{
			 get { return m_eventThreshold;  }
			 set { m_eventThreshold = value; }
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
