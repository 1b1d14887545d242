/*
 * Builds a battery-string discharge report by reading stored float, resistance and
 * discharge-history measurements through one connection and writing them into three report tables.
 * BuildDischargesummary drives the sequence. It opens the connection and fills per-cell float
 * voltages and resistances from the latest recordings. It then replays the discharge history in
 * time order, writing a per-cell and a string-level snapshot at each interval boundary, and
 * finally writes one summary row per cell and closes the connection. The steps share state through
 * instance fields: per-cell arrays indexed by cell number from 1, plus the latest string voltage
 * and current.
 */
using System;
using System.Data;
using JetOleDb;
using NordeTra;
using FdmHelpers = NordeTra.FdmHelpers;
using System.Windows.Forms;
using BLayer;

namespace BDSUReportGenerator
{
    internal class ReportDischargeData
    {
        OleDbDataAdapter adp;
        OleDbCommand SelectDischargeDetailCommand, SelectDischargeSummaryCommand;
        /// <summary>
        /// Every query and insert in this class runs on this connection; BuildDischargesummary
        /// opens it before and closes it after all other steps.
        /// </summary>
        OleDbConnection DischargeConnection;

        DataSet DischargeDetail;
        /// <summary>
        /// Per-cell arrays indexed by cell number from 1 to CellCount; the save loops never read
        /// slot 0, and a CellCount of 320 or more runs past the 320 slots.
        /// </summary>
        double[] CellsFloatVoltage = new double[320];
        double[] CellsResistance = new double[320];
        float[] CellsStartVoltage = new float[320];
        /// <summary>
        /// Marks which cells already have their first discharge voltage in CellsStartVoltage, so
        /// later readings only update CellDischargevoltage.
        /// </summary>
        bool[] CellsStartVoltageFound = new bool[320];
        /// <summary>
        /// Latest discharge voltage seen per cell while replaying history; each interval snapshot
        /// writes it and the summary uses it as the end voltage.
        /// </summary>
        float[] CellDischargevoltage = new float[320];
        float[] CellsEndvoltage = new float[320];
        float OverallVoltage;
        float StringCurrent;

        /// <summary>
        /// Set once the offset-zero snapshot has been written; until then the regular interval
        /// check in BuildDischargeDetail is skipped.
        /// </summary>
        bool StartvoltagesSaved = false;

        bool FloatDataFound = false;

        bool ResistanceDataFound = false;

        public ReportDischargeData(OleDbConnection DSC)
        {
            adp = new OleDbDataAdapter();
            SelectDischargeDetailCommand = new OleDbCommand();
            adp.SelectCommand = SelectDischargeDetailCommand;
            DischargeConnection = DSC;
            adp.SelectCommand.Connection = DischargeConnection;

        }

        /// <summary>
        /// Returns the RecordTime of the newest resistance recording for the string, using only the
        /// CellIndex 0 row so each recording counts once; with no rows it returns a DateTime of
        /// zero ticks and leaves ResistanceDataFound unchanged.
        /// </summary>
        private DateTime GetResistanceRecordDateTime(int BatteryID, int StringID)
        {

            string strSQL = "SELECT StringHistoryCellRes.*  FROM StringHistoryCellRes Where StringID = @StringID AND CellIndex = 0 order by RecordTime desc";
            OleDbDataAdapter adp = new OleDbDataAdapter(strSQL, DischargeConnection);
            adp.SelectCommand.Parameters.Add("@StringID", OleDbType.Integer).Value = StringID;
            DataSet DischargeResistance = new DataSet();
            adp.Fill(DischargeResistance);
            DataTable Rtable = DischargeResistance.Tables[0];
            if (Rtable.Rows.Count > 0)
            {
                DataRow row = Rtable.Rows[0];
                ResistanceDataFound = true;
                return (DateTime)row["RecordTime"];
            }
            else
                return new DateTime(0);
        }

        /// <summary>
        /// Loads into CellsFloatVoltage the float voltages of the recording taken exactly at
        /// RecordTime for the string.
        /// </summary>
        public void BuildFloatRecords(int BatteryID, int StringID, int CellCount, DateTime RecordTime)
        {
            string strSQL = "SELECT StringHistoryCellData.*  FROM StringHistoryCellData Where StringID = @StringID AND RecordTime = @RecordTime order by CellIndex";
            OleDbDataAdapter adp1 = new OleDbDataAdapter(strSQL, DischargeConnection);
            adp1.SelectCommand.Parameters.Add("@StringID", OleDbType.Integer).Value = StringID;
            adp1.SelectCommand.Parameters.Add("@RecordTime", OleDbType.Date).Value = RecordTime;
            DataSet DischargeDetail = new DataSet();

            adp1.Fill(DischargeDetail);
            DataTable Dtable = DischargeDetail.Tables[0];
            foreach (DataRow row in Dtable.Rows)
            {
                int CellIndex = (int)row["CellIndex"];
                // The unboxing casts require the columns to hold exactly int and double; any other
                // stored type, or a null, throws InvalidCastException.
                double Vol = (double)row["Cellvoltage"];

                // Stored cell indices start at 0 while the arrays use cell numbers from 1, hence
                // the +1: with CellCount 24, indices 0 to 23 fill slots 1 to 24 and higher indices
                // are dropped.
                if (CellIndex < CellCount)
                {
                    CellsFloatVoltage[CellIndex + 1] = Vol;
                }
            }
        }

        /// <summary>
        /// Works like BuildFloatRecords but for the resistance recording at RecordTime, storing the
        /// integer InternalResistance as a double for SaveDischargeSummary.
        /// </summary>
        public void BuildResistanceRecords(int BatteryID, int StringID, int CellCount, DateTime RecordTime)
        {
            string strSQL = "SELECT StringHistoryCellRes.*  FROM StringHistoryCellRes Where StringID = @StringID AND RecordTime = @RecordTime order by CellIndex";
            OleDbDataAdapter adp1 = new OleDbDataAdapter(strSQL, DischargeConnection);
            adp1.SelectCommand.Parameters.Add("@StringID", OleDbType.Integer).Value = StringID;
            adp1.SelectCommand.Parameters.Add("@RecordTime", OleDbType.Date).Value = RecordTime;
            DataSet DischargeDetail = new DataSet();
            adp1.Fill(DischargeDetail);
            DataTable Dtable = DischargeDetail.Tables[0];

            foreach (DataRow row in Dtable.Rows)
            {
                int CellIndex = (int)row["CellIndex"];
                int Res = (int)row["InternalResistance"];

                if (CellIndex < CellCount)
                {
                    CellsResistance[CellIndex + 1] = Res;
                }
            }


        }

        /// <summary>
        /// Writes one Reports_DischargeDetail row per cell 1..CellCount under DetailID with each
        /// cell's latest discharge voltage, capturing the state the replay has reached at that
        /// moment.
        /// </summary>
        public void SaveDischargeDetail(int DetailID, int CellCount)
        {
            string strSQL = "INSERT INTO Reports_DischargeDetail ( DetailID, CellNumber, CellVoltage ) " +
              "VALUES( @DetailID, @CellNumber, @CellVoltage )";

            OleDbCommand cmd = new OleDbCommand(strSQL, DischargeConnection);

            OleDbParameter param1 = new OleDbParameter("DetailID", OleDbType.Integer);
            OleDbParameter param2 = new OleDbParameter("CellNumber", OleDbType.Integer);
            OleDbParameter param3 = new OleDbParameter("CellVoltage", OleDbType.Single);

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);

            param1.Value = DetailID;

            // One command is reused for every row; only the cell number and voltage values change
            // between executions.
            for (int i = 1; (i <= CellCount); i++)
            {
                param2.Value = i;
                param3.Value = CellDischargevoltage[i];
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes the string-level row for snapshot DetailID: interval holds the elapsed time since
        /// discharge start, and Power is the product of the latest string voltage and current, e.g.
        /// 52 and 10 give 520.
        /// </summary>
        public void SaveDischargeDetailSummary(int DetailID, DateTime interval)
        {
            
            string strSQL = "INSERT INTO Reports_DischargeDetailsummary ( DetailID, IntervalTime, OverAllVoltage, StringCurrent, Power ) " +
              "VALUES( @DetailID, @IntervalTime, @OverAllVoltage, @StringCurrent, @Power )";

            OleDbCommand cmd = new OleDbCommand(strSQL, DischargeConnection);

            OleDbParameter param1 = new OleDbParameter("DetailID", OleDbType.Integer);
            OleDbParameter param2 = new OleDbParameter("IntervalTime", OleDbType.DBTimeStamp);
            OleDbParameter param3 = new OleDbParameter("OverAllVoltage", OleDbType.Single);
            OleDbParameter param4 = new OleDbParameter("StringCurrent", OleDbType.Single);
            OleDbParameter param5 = new OleDbParameter("Power", OleDbType.Single);

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            cmd.Parameters.Add(param5);

            param1.Value = DetailID;
            param2.Value = interval;
            param3.Value = OverallVoltage;
            param4.Value = StringCurrent;
            param5.Value = OverallVoltage * StringCurrent;

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes one row per cell combining the float voltage, resistance, and first and last
        /// discharge voltages gathered by the earlier steps; a cell that got no data in a step
        /// keeps the array default of 0 there.
        /// </summary>
        public void SaveDischargeSummary(int CellCount)
        {
            //
            // insert values for view into Reports_DischargeSummary table
            //
            string strSQL = "INSERT INTO Reports_DischargeSummary ( CellNumber, floatVoltage, Resistance, StartVoltage, EndVoltage ) " +
              "VALUES( @CellNumber, @floatVoltage, @Resistance, @StartVoltage, @EndVoltage )";

            OleDbCommand cmd = new OleDbCommand(strSQL, DischargeConnection);

            OleDbParameter param1 = new OleDbParameter("CellNumber", OleDbType.Integer);
            OleDbParameter param2 = new OleDbParameter("floatVoltage", OleDbType.Double);
            OleDbParameter param3 = new OleDbParameter("Resistance", OleDbType.Double);
            OleDbParameter param4 = new OleDbParameter("StartVoltage", OleDbType.Single);
            OleDbParameter param5 = new OleDbParameter("EndVoltage", OleDbType.Single);

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            cmd.Parameters.Add(param5);

            for (int i = 1; (i <= CellCount); i++)
            {
                param1.Value = i;
                param2.Value = CellsFloatVoltage[i];
                param3.Value = CellsResistance[i];
                param4.Value = CellsStartVoltage[i];
                param5.Value = CellDischargevoltage[i];

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Replays the discharge history for DischargeID in measurement-time order and writes
        /// numbered snapshots, detail rows plus a summary row, at the start and every interval
        /// seconds after StartDateTime, while tracking per-cell and string values from each row.
        /// </summary>
        public void BuildDischargeDetail(int DischargeID, int BatteryID, int StringID, int CellCount, int interval, DateTime StartDateTime)
        {
            int cellnumber;
            float cellvoltage;
            int cellresistance;
            DateTime tstr;
            // Boundary of the next snapshot; it begins at StartDateTime, so the first snapshot
            // gets offset zero.
            DateTime nextIntervalTimeStart = StartDateTime;

            bool firstrecord = false;
            int Detailnumber = 1;

            string strSQL = "SELECT StringDischargeHistory.*  FROM StringDischargeHistory Where DischargeID = @DischargeID order by measurementTime";
            OleDbDataAdapter adp1 = new OleDbDataAdapter(strSQL, DischargeConnection);
            adp1.SelectCommand.Parameters.Add("@DischargeID", OleDbType.Integer).Value = DischargeID;
            DataSet dsHistory = new DataSet();

            adp1.Fill(dsHistory);
 
            DataTable table = dsHistory.Tables[0];

            foreach (DataRow row in table.Rows)
            {
                cellnumber = (int)row["Cellnumber"];
                cellvoltage = (float)row["measuredValue"];
                cellresistance = (int)row["measuredType"];
                tstr = (DateTime)row["measurementTime"];

                // The first row later than StartDateTime triggers snapshot 1 before that row is
                // applied, so it holds only values recorded up to the start; the boundary then
                // moves one interval ahead.
                if (tstr.CompareTo(StartDateTime) > 0 && StartvoltagesSaved == false)
                {
                    SaveDischargeDetail(Detailnumber, CellCount);
                    // Elapsed time is stored as a DateTime counted from DateTime.MinValue so its
                    // time of day reads as the offset; past 24 hours the day part grows as well.
                    DateTime tstr1 = new DateTime(1, 1, 1, 0, 0, 0);
                    tstr1 = tstr1.Add(nextIntervalTimeStart.Subtract(StartDateTime));
                    SaveDischargeDetailSummary(Detailnumber++,tstr1);

                    StartvoltagesSaved = true;
                    nextIntervalTimeStart = nextIntervalTimeStart.AddSeconds(interval);
                  
                    

                }

                // The snapshot is written before the current row is applied, so it reflects rows
                // up to the boundary; each firing advances the boundary by one interval only.
                // Trace with interval 60: rows at 10, 61 and 121 seconds write snapshots at
                // offsets 0, 60 and 120.
                if (tstr.CompareTo(nextIntervalTimeStart) > 0 && StartvoltagesSaved == true)
                {
                    SaveDischargeDetail(Detailnumber, CellCount);
                    DateTime tstr1 = new DateTime(1, 1, 1, 0, 0, 0);
                    tstr1= tstr1.Add(nextIntervalTimeStart.Subtract(StartDateTime));
                    SaveDischargeDetailSummary(Detailnumber++, tstr1);
                    nextIntervalTimeStart = nextIntervalTimeStart.AddSeconds(interval);
                 
                }

                // measuredType decides what measuredValue means; temperature rows and unlisted
                // types change nothing.
                switch ((FdmHelpers.EnumDischargeMeasType)cellresistance)
                {
                    case (FdmHelpers.EnumDischargeMeasType.OverAllVoltage): // string voltage
                        OverallVoltage = cellvoltage;
                        break;
                    case (FdmHelpers.EnumDischargeMeasType.Voltage): // cell voltage
                        // The cell number is used directly as the index here, unlike the +1 shift
                        // applied to float and resistance indices.
                        if (cellnumber <= CellCount)
                        {
                            //record start and latest discharge voltage
                            if (!CellsStartVoltageFound[cellnumber])
                            {
                                CellsStartVoltage[cellnumber] = cellvoltage;
                                CellsStartVoltageFound[cellnumber] = true;
                            }
                            CellDischargevoltage[cellnumber] = cellvoltage;
                        }
                        break;

                    case (FdmHelpers.EnumDischargeMeasType.BoardTemperature): // temperature ambient
                        break;
                    case (FdmHelpers.EnumDischargeMeasType.Temperature): // temperature surface
                        break;
                    case (FdmHelpers.EnumDischargeMeasType.SetCurrent): // string current
                        StringCurrent = cellvoltage;
                        break;
                }

            }

            // A last snapshot records the final values at the pending boundary; continuing the
            // trace, a last row at 150 seconds gives offset 180. With no history rows it is the
            // only snapshot, number 1 at offset zero.
            SaveDischargeDetail(Detailnumber,CellCount);
            DateTime tstre = new DateTime(1, 1, 1, 0, 0, 0);
            tstre= tstre.Add(nextIntervalTimeStart.Subtract(StartDateTime));
            SaveDischargeDetailSummary(Detailnumber++,tstre);
            
        }

        /// <summary>
        /// Runs the full build for one discharge; the order matters because SaveDischargeSummary
        /// reads the float, resistance, start and end voltages filled by the three build steps
        /// before it.
        /// </summary>
        public void BuildDischargesummary(int DischargeID,int BatteryID, int StringID, int DischargeInterval, int CellCount, DateTime disStartTimetime)
        {
            DischargeConnection.Open();
            
            //
            // get the latest float recording
            // 
            DateTime floatRecordTime;

            floatRecordTime = new DateTime();
            ReportsData.GetFloatRecordDateTime(BatteryID, StringID, ref floatRecordTime, DischargeConnection);

            //
            // build float records
            //
            BuildFloatRecords(BatteryID,StringID,CellCount,floatRecordTime);

            //
            // get the latest resistance recording
            // 
            DateTime ResistancetRecordTime;

            ResistancetRecordTime = new DateTime();
            ReportsData.GetResistanceRecordDateTime(BatteryID, StringID, ref ResistancetRecordTime, DischargeConnection);

            //
            // build resistance records
            //
            BuildResistanceRecords(BatteryID, StringID, CellCount, ResistancetRecordTime);

            //
            // build discharge details per interval
            //

            BuildDischargeDetail(DischargeID, BatteryID, StringID, CellCount, DischargeInterval,disStartTimetime);

            //
            // build discharge summary details
            //
            SaveDischargeSummary(CellCount);

            DischargeConnection.Close();

        }
    }
}
