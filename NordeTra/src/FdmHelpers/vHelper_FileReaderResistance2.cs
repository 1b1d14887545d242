#pragma warning disable
using System;
using System.IO;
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
    /// <summary>
    /// Carries no state of its own. It reads resistance history files into the database and gives
    /// one shared timestamp format.
    /// </summary>
    public class vHelper_FileReaderResistance2: IDisposable
    {
		public vHelper_FileReaderResistance2()
		{
		}

        private void ReleaseResources()
        {
        }

		/// <summary>
		/// Gives the year as four digits and month and day as two, then 24-hour time. This matches
		/// the sample in the comment below and sorts correctly as text.
		/// </summary>
		public string FormatTime(DateTime time)
		{
			String sTime = null;
			sTime = String.Format("{0:0000}-{1:00}-{2:00} {3:HH:mm:ss}", time.Year, time.Month, time.Day, time);
			//2014-09-10 08:02:46
			return sTime;
		}

		/// <summary>
		/// Reads the resistance history file (res_dat.his) and inserts its records for StringID
		/// and BatteryID. A record is the test time (two words, low first), the cell count N, N
		/// pairs of internal and intercell resistance, the intertier count M and M pairs of
		/// intertier index and intertier resistance, all 16-bit words. Resistances are stored as
		/// read. Returns the number of records. The last argument is passed by the callers with no
		/// meaning shown in the code; it changes nothing here.
		/// </summary>
		public Int32 ReadAll(string filename, UInt16 StringID, UInt16 BatteryID, bool bFlag)
		{
			Int32 RecordCount = 0;
			using (BinaryReader reader = new BinaryReader(File.OpenRead(filename)))
			{
				// One open for the whole file; the writers are told the connection is open.
				DataLayer.CDB.Instance.Open();
				try
				{
					while (reader.BaseStream.Length - reader.BaseStream.Position >= 6)
					{
						UInt16 LowWord = reader.ReadUInt16();
						DateTime RecordTime = vUnixDateTime.ConvertFromUnixDateTime(LowWord, reader.ReadUInt16());
						UInt16 CellCount = reader.ReadUInt16();
						if (reader.BaseStream.Length - reader.BaseStream.Position < CellCount * 4 + 2)
							break;
						for (int CellIndex = 0; CellIndex < CellCount; CellIndex++)
						{
							UInt16 InternalResistance = reader.ReadUInt16();
							UInt16 IntercellResistance = reader.ReadUInt16();
							DataLayer.StringHistoryCellResistanceData.WriteCellResistances(BatteryID, StringID, RecordTime, CellIndex, InternalResistance, IntercellResistance, false);
						}
						UInt16 IntertierCount = reader.ReadUInt16();
						if (reader.BaseStream.Length - reader.BaseStream.Position < IntertierCount * 4)
							break;
						for (int i = 0; i < IntertierCount; i++)
						{
							UInt16 ITIndex = reader.ReadUInt16();
							UInt16 IntertierResistance = reader.ReadUInt16();
							// This writer's flag means "the caller holds the connection open".
							DataLayer.StringHistoryIntertierRes.WriteIntertierResistances(BatteryID, StringID, RecordTime, ITIndex, IntertierResistance, true);
						}
						RecordCount++;
					}
				}
				finally
				{
					DataLayer.CDB.Instance.Close();
				}
			}
			return RecordCount;
		}

		/// <summary>
		/// Deletes the string's cell and intertier resistance rows. The two test types are passed
		/// as 0 by the caller; no table holds a test type, so they select nothing.
		/// </summary>
		public void DeleteResistanceRecords(UInt16 StringID, int BatteryTestType, int StringTestType)
		{
			DataLayer.StringHistoryCellResistanceData.DeleteCellResistances(StringID);
			DataLayer.StringHistoryIntertierRes.DeleteIntertierResistances(StringID);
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
