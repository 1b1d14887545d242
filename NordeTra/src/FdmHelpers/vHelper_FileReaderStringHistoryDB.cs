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
using System.IO;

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

		/// <summary>
		/// Reads the string history file (str_dat.his) and inserts each record as one
		/// StringHistoryRecords row and one StringHistoryCellData row per cell, for StringID and
		/// BatteryID. A record is the time (two words, low first), overall voltage, string
		/// current, float current, ripple current, both ambient temperatures, the cell count N and
		/// N pairs of cell voltage and cell temperature, all 16-bit words. Raw values are scaled by
		/// 10^-resolution from the normalisation record; string current and cell voltage are
		/// signed. Returns the number of records. The last argument is passed by the callers with
		/// no meaning shown in the code; it changes nothing here.
		/// </summary>
		public Int32 ReadAll(string filename, UInt16 StringID, UInt16 BatteryID, bool bFlag)
		{
			Int32 RecordCount = 0;
			float OverallVoltageNorm = (float)Math.Pow(10.0, -m_Normalization.OverallVoltage);
			float StringCurrentNorm = (float)Math.Pow(10.0, -m_Normalization.StringCurrent);
			float FloatCurrentNorm = (float)Math.Pow(10.0, -m_Normalization.FloatCurrent);
			float RippleCurrentNorm = (float)Math.Pow(10.0, -m_Normalization.RippleCurrent);
			float AmbientTemperature1Norm = (float)Math.Pow(10.0, -m_Normalization.AmbientTemperature1);
			float AmbientTemperature2Norm = (float)Math.Pow(10.0, -m_Normalization.AmbientTemperature2);
			float CellVoltageNorm = (float)Math.Pow(10.0, -m_Normalization.CellVoltage);
			float CellTemperatureNorm = (float)Math.Pow(10.0, -m_Normalization.CellTemperature);

			using (BinaryReader reader = new BinaryReader(File.OpenRead(filename)))
			{
				// One open for the whole file; the writers are told the connection is open.
				DataLayer.CDB.Instance.Open();
				try
				{
					while (reader.BaseStream.Length - reader.BaseStream.Position >= 18)
					{
						UInt16 LowWord = reader.ReadUInt16();
						DateTime RecordTime = vUnixDateTime.ConvertFromUnixDateTime(LowWord, reader.ReadUInt16());
						float OverallVoltage = reader.ReadUInt16() * OverallVoltageNorm;
						float StringCurrent = reader.ReadInt16() * StringCurrentNorm;
						float FloatCurrent = reader.ReadUInt16() * FloatCurrentNorm;
						float RippleCurrent = reader.ReadUInt16() * RippleCurrentNorm;
						float AmbientTemperature1 = reader.ReadUInt16() * AmbientTemperature1Norm;
						float AmbientTemperature2 = reader.ReadUInt16() * AmbientTemperature2Norm;
						UInt16 CellCount = reader.ReadUInt16();
						if (reader.BaseStream.Length - reader.BaseStream.Position < CellCount * 4)
							break;

						DataLayer.StringHistoryRecords.WriteStringHistoryRecords(BatteryID, StringID, RecordTime, OverallVoltage, StringCurrent,
							FloatCurrent, RippleCurrent, AmbientTemperature1, AmbientTemperature2, false);
						for (int CellIndex = 0; CellIndex < CellCount; CellIndex++)
						{
							float CellVoltage = reader.ReadInt16() * CellVoltageNorm;
							float CellTemperature = reader.ReadUInt16() * CellTemperatureNorm;
							DataLayer.StringHistoryCellData.WriteStringCellDataRecords(BatteryID, StringID, RecordTime, CellIndex, CellVoltage, CellTemperature, false);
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
