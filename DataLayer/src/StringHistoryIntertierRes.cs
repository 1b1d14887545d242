/*
 * Stores and reads intertier resistance readings for a battery string through the shared CDB
 * database object. Writes and deletes take one private lock and use the table adapter's prepared
 * insert and delete commands. Reads build parameterized SQL on a new command and take no lock.
 * Each operation opens the connection, runs its command and closes it, but a write can leave that
 * to a caller that already has it open. Record times read back are marked as UTC, and errors go to
 * debug output and are rethrown.
 */
using System;
using System.Data;
using JetOleDb;
using System.Collections.Generic;
using System.Threading;

using BLayer;

// summary:
//		Contains all data-access functions.
//	description:
//		Database access functions are contained in static classes.
//		The classes are grouped into files that contain one or more related classes.
//		This file contains all data-access functions that  implement the StringHistoryIntertierRes table.
namespace DataLayer
{
	public static class StringHistoryIntertierRes
	{
		/// <summary>
		/// Held by the write and both deletes, because these change the adapter's shared commands.
		/// Reads never take it.
		/// </summary>
		private static object _lock = new object();

		//=============================================================
		public static bool WriteIntertierResistances(int BatteryID, int StringID, DateTime RecordTime,
														int ITIndex, int IntertierResistance, bool bOpen)
		{
			bool result = true;

			try
			{
				Monitor.Enter(_lock);

				// When bOpen is true the caller owns the open connection, so this method neither
				// opens nor closes it.
				if (!bOpen)
					CDB.Instance.Open();

				OleDbCommand cmd;
				cmd = CDB.Instance.Adapters.adpStringHistoryIntertierRes.InsertCommand;

				// These parameter values on the shared insert command are overwritten on every
				// call, so the lock must be held until ExecuteNonQuery finishes.
				cmd.Parameters["@BatteryID"].Value = BatteryID;
				cmd.Parameters["@StringID"].Value = StringID;
				cmd.Parameters["@RecordTime"].Value = RecordTime;
				cmd.Parameters["@ITIndex"].Value = ITIndex;
				cmd.Parameters["@IntertierResistance"].Value = IntertierResistance;

				int rowsAffected = cmd.ExecuteNonQuery();

				if (!bOpen)
					CDB.Instance.Close();
			}
			catch (Exception e)
			{
				result = false;
				System.Diagnostics.Debug.WriteLine(e.ToString());
				throw;
			}
			finally
			{
				Monitor.Exit(_lock);
			}
			// The method only returns normally with true. Any failure reaches the caller as the
			// rethrown exception.
			return result;
		}

		//=============================================================
		public static List<DateTime> GetCellIntertierHistoryDates(int BatteryID, int StringID)
		{
			List<DateTime> dates = new List<DateTime>();

			try
			{
				// DISTINCT turns rows saved for several IT indexes at the same RecordTime into one
				// date, and the dates come newest first.
				string sql = "SELECT DISTINCT RecordTime FROM StringHistoryIntertierRes WHERE (BatteryID = @BatteryID) and (StringID = @StringID) ORDER BY RecordTime DESC";

				CDB.Instance.Open();
				IDbCommand cmd = CDB.Instance.CreateCommand();
				cmd.CommandText = sql;
				cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
				cmd.Parameters.Add(new OleDbParameter("StringID", StringID));

				OleDbDataReader reader = (OleDbDataReader)cmd.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						DateTime dt;
						dt = reader.GetDateTime(0);
						// The stored value has no kind, so it is marked UTC. If such a date is
						// passed back to ReadCellIntertierResistances, ToUniversalTime leaves it
						// unchanged and it matches the stored row exactly.
						dt = DateTime.SpecifyKind(dt, DateTimeKind.Utc);
						dates.Add(dt);
					}
				}
				reader.Close();
				CDB.Instance.Close();
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine(e.ToString());
				throw;
			}
			return dates;
		}


		//=============================================================
		public static bool ReadCellIntertierResistances(int BatteryID, int StringID, out List<ItInfoStruct> Values)
		{
			// A null RecordTime makes the other overload return every reading for the string,
			// newest first.
			return ReadCellIntertierResistances(BatteryID, StringID, null, out Values);
		}

		//=============================================================
		public static bool ReadCellIntertierResistances(int BatteryID, int StringID, DateTime? RecordTime, out List<ItInfoStruct> Values)
		{
			string sql = string.Empty;
			bool result = true;
			try
			{
				Values = new List<ItInfoStruct>();

				CDB.Instance.Open();
				OleDbCommand cmd = CDB.Instance.CreateCommand();
				if (RecordTime == null)
				{
					sql = "Select IntertierResistance, RecordTime, ITIndex from StringHistoryIntertierRes WHERE (BatteryID = @BatteryID) and (StringID = @StringID) ORDER BY RecordTime DESC";

					cmd.CommandText = sql;
					cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
					cmd.Parameters.Add(new OleDbParameter("StringID", StringID));
				}
				else
				{
					sql = "Select IntertierResistance, RecordTime, ITIndex from  StringHistoryIntertierRes WHERE (BatteryID = @BatteryID) and (StringID = @StringID) and (RecordTime = @RecordTime) ";

					cmd.CommandText = sql;
					cmd.CommandType = CommandType.Text;
					cmd.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
					cmd.Parameters.Add(new OleDbParameter("StringID", StringID));
					// This converts the time to UTC so it compares with the stored values. For
					// example, a Local 10:00 at UTC+2 is matched as 08:00. Values with Unspecified
					// kind are also treated as local.
					cmd.Parameters.Add(new OleDbParameter("RecordTime", RecordTime.Value.ToUniversalTime()));
				}
				JetOleDb.OleDbDataReader reader = (OleDbDataReader)cmd.ExecuteReader();

				if (reader.HasRows)
				{
					while (reader.Read())
					{
						ItInfoStruct newItInfo = new ItInfoStruct();
						newItInfo.Value = reader.GetInt32(0);					// IntertierResistance
						newItInfo.TimeStamp = reader.GetDateTime(1);			// RecordTime
						newItInfo.TimeStamp = DateTime.SpecifyKind(newItInfo.TimeStamp, DateTimeKind.Utc);
						newItInfo.ITIndex = (uint)reader.GetInt32(2);			// ITIndex

						Values.Add(newItInfo);
					}
				}
				reader.Close();
				CDB.Instance.Close();
			}
			catch (Exception e)
			{
				result = false;
				System.Diagnostics.Debug.WriteLine(e.ToString());
				throw;
			}
			return result;
		}


		//=============================================================
		public static int DeleteIntertierResistances(int StringID)
		{
			int rowsAffected = 0;
			try
			{
				Monitor.Enter(_lock);
				CDB.Instance.Open();

				// The command is cloned so the appended filter does not alter the shared delete
				// command, which DeleteAllIntertierResistances runs without a filter.
				OleDbCommand cmd = CDB.Instance.Adapters.adpStringHistoryIntertierRes.DeleteCommand.Clone();

				// StringID is an int, so only digits enter the SQL. Matching rows are removed for
				// every BatteryID.
				cmd.CommandText += " where StringID = " + StringID.ToString();

				rowsAffected = cmd.ExecuteNonQuery();
				CDB.Instance.Close();
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine("DeleteAllIntertierResistances:: " + e.ToString());
				throw;
			}
			finally
			{
				Monitor.Exit(_lock);
			}
			return rowsAffected;

		}

		//=============================================================
		public static int DeleteAllIntertierResistances()
		{
			int rowsAffected = 0;
			try
			{
				Monitor.Enter(_lock);
				CDB.Instance.Open();

				// The command runs as the adapter holds it, with no WHERE added, so every row in
				// the table is deleted.
				OleDbCommand cmd = CDB.Instance.Adapters.adpStringHistoryIntertierRes.DeleteCommand;

				rowsAffected = cmd.ExecuteNonQuery();
				CDB.Instance.Close();
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine("DeleteAllIntertierResistances:: " + e.ToString());
				throw;
			}
			finally
			{
				Monitor.Exit(_lock);
			}
			return rowsAffected;


		}
	}
}
