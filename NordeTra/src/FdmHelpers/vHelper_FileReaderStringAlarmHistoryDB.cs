/*
 * Loads a string's event history file into the StringEventHistory table.
 * CStringAlarmHistoryNormalization is the exchange record between this reader and a
 * caller-supplied delegate that scales an event's peak and threshold. ReadAll first parses the
 * whole file into FileReaderStringAlarmHistoryRec objects. Then, in one transaction, it deletes
 * the string's existing rows and inserts one row per record, calling the delegate before each
 * insert. Any failure after the transaction starts rolls everything back, so the table keeps its
 * old rows.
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
using NordeTra.FdmHelpers;
using System.Collections.Generic;
using System.IO;
using JetOleDb;

namespace NordeTra.FdmHelpers
{
	/// <summary>
	/// ReadAll fills the three raw words and inserts whatever the callback leaves in the two norm_
	/// fields; if left unset, they stay 0.
	/// </summary>
	public class CStringAlarmHistoryNormalization
	{
		public UInt16 eventIdentifier;
		public UInt16 eventPeakValue;
		public UInt16 eventThreshold;
		public float norm_eventPeakValue;
		public float norm_eventThreshold;
	}

	/// <summary>
	/// Fills norm_eventPeakValue and norm_eventThreshold of the record it is given.
	/// </summary>
	public delegate void fnNormalizedValueFromStringAlarmHistory(CStringAlarmHistoryNormalization rec);

    public class vHelper_FileReaderStringAlarmHistoryDB: IDisposable
    {
		/// <summary>
		/// Called once per record inside the transaction; if it is null or throws, the delete and
		/// all inserts are rolled back.
		/// </summary>
		private fnNormalizedValueFromStringAlarmHistory m_normalizationCallback;

		public vHelper_FileReaderStringAlarmHistoryDB( fnNormalizedValueFromStringAlarmHistory normalizationCallback )
		{
			m_normalizationCallback = normalizationCallback;
		}

        private void ReleaseResources()
        {
        }

		/// <summary>
		/// Reads the event history file (evt_alm.his: 20-byte records, see
		/// FileReaderStringAlarmHistoryRec) and replaces the string's rows of StringEventHistory
		/// with them. Peak and threshold are scaled through the normalization callback. Returns
		/// the number of records. The last argument is passed by the callers with no meaning shown
		/// in the code; it changes nothing here.
		/// </summary>
		public Int32 ReadAll(string filename, string LinkerSerialNumber, UInt16 BatteryID, UInt16 StringID, bool bFlag)
		{
			List<FileReaderStringAlarmHistoryRec> records = new List<FileReaderStringAlarmHistoryRec>();
			using (BinaryReader reader = new BinaryReader(File.OpenRead(filename)))
			{
				// A trailing piece shorter than 20 bytes is skipped: a 105-byte file gives 5
				// records and 5 ignored bytes.
				while (reader.BaseStream.Length - reader.BaseStream.Position >= 20)
				{
					FileReaderStringAlarmHistoryRec rec = new FileReaderStringAlarmHistoryRec();
					UInt16 LowWord = reader.ReadUInt16();
					rec.EventTime = vUnixDateTime.ConvertFromUnixDateTime(LowWord, reader.ReadUInt16());
					// Battery and string come from the record itself, and the inserts use these
					// values; the DELETE uses the method's arguments.
					rec.BatteryID = reader.ReadUInt16();
					rec.StringID = reader.ReadUInt16();
					rec.EventBitField = reader.ReadUInt16();
					rec.CellNumber = reader.ReadUInt16();
					rec.EventIdentifier = reader.ReadUInt16();
					rec.EventStateType = reader.ReadUInt16();
					rec.EventPeakValue = reader.ReadUInt16();
					rec.EventThreshold = reader.ReadUInt16();
					records.Add(rec);
				}
			}

			// The file is fully read and closed before this, so a read error leaves the table
			// untouched.
			OleDbConnection conn = DataLayer.CDB.Instance.OpenNewConnection();
			OleDbTransaction transaction = conn.BeginTransaction();
			try
			{
				OleDbCommand cmd = new OleDbCommand("DELETE FROM StringEventHistory WHERE LinkerSerialNumber = @LinkerSerialNumber AND BatteryID = @BatteryID AND StringID = @StringID", conn, transaction);
				cmd.Parameters.Add(new OleDbParameter("LinkerSerialNumber", LinkerSerialNumber));
				cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
				cmd.Parameters.Add(new OleDbParameter("StringID", StringID));
				// Runs even when the file held no records, so an empty file clears the string's
				// rows and returns 0.
				cmd.ExecuteNonQuery();

				foreach (FileReaderStringAlarmHistoryRec rec in records)
				{
					CStringAlarmHistoryNormalization norm = new CStringAlarmHistoryNormalization();
					norm.eventIdentifier = rec.EventIdentifier;
					norm.eventPeakValue = rec.EventPeakValue;
					norm.eventThreshold = rec.EventThreshold;
					// Must run before the insert is built, since the insert reads the norm_ fields
					// it sets.
					m_normalizationCallback(norm);

					// OleDb binds by position: the order must match the VALUES list.
					cmd = new OleDbCommand("INSERT INTO StringEventHistory ( LinkerSerialNumber, BatteryID, StringID, CellNumber, eventBitField, eventIdentifier, eventStateType, eventTime, eventpeakValue, eventThreshold" +
										   ") VALUES( @LinkerSerialNumber, @BatteryID, @StringID, @CellNumber, @eventBitField, @eventIdentifier, @eventStateType, @eventTime, @eventpeakValue, @eventThreshold )", conn, transaction);
					cmd.Parameters.Add(new OleDbParameter("LinkerSerialNumber", LinkerSerialNumber));
					cmd.Parameters.Add(new OleDbParameter("BatteryID", rec.BatteryID));
					cmd.Parameters.Add(new OleDbParameter("StringID", rec.StringID));
					cmd.Parameters.Add(new OleDbParameter("CellNumber", rec.CellNumber));
					cmd.Parameters.Add(new OleDbParameter("eventBitField", rec.EventBitField));
					cmd.Parameters.Add(new OleDbParameter("eventIdentifier", rec.EventIdentifier));
					cmd.Parameters.Add(new OleDbParameter("eventStateType", rec.EventStateType));
					cmd.Parameters.Add(new OleDbParameter("eventTime", rec.EventTime));
					cmd.Parameters.Add(new OleDbParameter("eventpeakValue", norm.norm_eventPeakValue));
					cmd.Parameters.Add(new OleDbParameter("eventThreshold", norm.norm_eventThreshold));
					cmd.ExecuteNonQuery();
				}
				transaction.Commit();
			}
			catch
			{
				transaction.Rollback();
				// Rethrows after the rollback, so the caller sees the original error and no
				// partial import stays.
				throw;
			}
			finally
			{
				conn.Close();
			}
			// Counts parsed records, which equals the rows inserted once the commit succeeds.
			return records.Count;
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
