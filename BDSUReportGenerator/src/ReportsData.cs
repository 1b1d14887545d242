/*
 * Copies customer, location, battery, string, threshold, discharge and status data into Reports_*
 * tables of an Access database. The sources are the in-memory business objects reached through
 * SystemController and the string history tables in the same database. Every method works through
 * the one OleDbConnection built in the constructor. Some public methods open and close it
 * themselves, while the private Fill, Delete and Add helpers expect the caller to have opened it,
 * so the order of calls decides whether it is open. FillReportTables clears the report tables and
 * refills the header and discharge-interval tables in one open session.
 * BuildSummaryParameterStatus rewrites Reports_CellThresholds, then compares the newest string and
 * cell readings against those thresholds and writes numbered status rows and optional per-cell
 * trend rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using JetOleDb;
using System.Diagnostics;

using BLayer.VOW.Entities;
using System.Windows.Forms;


namespace BDSUReportGenerator
{
    /// <summary>
    /// A utility to facilitate the parsing of the String data into meaningful statistical units for graphing.
    /// </summary>
    public class ReportsData
    {
        /// <summary>
        /// The one connection every method shares. It is created closed, and whether it is open at
        /// any moment depends on which method ran last, so methods that open it without checking
        /// State need it closed on entry.
        /// </summary>
        private OleDbConnection ReportConnection;
        /// <summary>
        /// Numbers the rows written to Reports_ParameterStatus. BuildSummaryParameterStatus resets
        /// it to 1, and AddParameterStatus post-increments it, so within one run the rows get 1, 2,
        /// 3 and so on, in the order they were added.
        /// </summary>
        private int DetailID = 1;
        public ReportsData()
        {
            // Only builds the connection from the string ReportForm supplies. Nothing is opened
            // here; each method opens the connection when it needs it.
            ReportConnection = new OleDbConnection(ReportForm.ReportConnectString());
        }

        /// <summary>
        /// Returns the Connection to the Report MS Access Database.
        /// </summary>
        /// <returns>The connection object to the Access DB</returns>
        public OleDbConnection GetReportConnection()
        {
            // Hands out the shared instance itself, not a new connection. Opening or closing it
            // through this reference changes the state every method in this class sees.
            // AddSummaryParmDetail uses this getter.
            return this.ReportConnection;
        }

        /// <summary>
        /// Gets battery information for the current battery.
        /// </summary>
        /// <param name="BatteryID">The current BAttery ID</param>
        /// <returns>BatteryBO object</returns>
        private BatteryBO GetBatteryInfo(int BatteryID)
        {
            // The cast to ushort keeps only the low 16 bits in C#'s default unchecked context. An
            // ID of 65537 would therefore be looked up as 1, so IDs have to stay within 0..65535.
            return SystemController.SystemControllerClass.Instance.VOW.FindBatteryByID((ushort)BatteryID);
        }
        /// <summary>
        /// Gets the string information for the current battery string.
        /// </summary>
        /// <param name="BatteryID">The current battery ID</param>
        /// <param name="StringID">The current string ID</param>
        /// <returns>StringBO object</returns>
        public StringBO GetStringInfo(int BatteryID, int StringID)
        {
            // Both IDs are narrowed to ushort, with the same 16-bit range as GetBatteryInfo.
            // Callers in this class fetch the string again through this method each time they need
            // it instead of keeping a copy.
            return SystemController.SystemControllerClass.Instance.VOW.FindBatteryString((ushort)BatteryID, (ushort)StringID);
        }
        /// <summary>
        /// Gets information on the current customer.
        /// </summary>
        /// <returns></returns>
        private CustomerBO GetCurrentCustomer()
        {
            // Always takes the first customer in the explorer's list. FillCustomerInfoTable stores
            // it under the fixed Customer_ID 1.
            return SystemController.SystemControllerClass.Instance.VOW.BatteryExplorer.Customers[0];
        }
        /// <summary>
        /// Gets information on the current location.
        /// </summary>
        /// <returns>LocationBO object containing the primary location</returns>
        private LocationBO GetCurrentLocation()
        {
            // Takes the first location of that same first customer. FillLocationInfoTable stores
            // it under Location_ID 1, linked to Customer_ID 1.
            return SystemController.SystemControllerClass.Instance.VOW.BatteryExplorer.Customers[0].Locations[0];
        }
        /// <summary>
        /// Create and populate the Reports_CustomerInfo table.
        /// </summary>
        private void FillCustomerInfoTable()
        {
            // Runs on whatever connection state the caller left. FillReportTables opens the
            // connection and empties the table before calling this, so afterwards the table holds
            // exactly this one customer row.
            CustomerBO customer = GetCurrentCustomer();

            // The twelve parameters below are added in the same order as the VALUES placeholders.
            // Keep both lists aligned when a column is added or removed.
            string command = "INSERT INTO Reports_CustomerInfo ( Customer_ID, Name, Address, City, State, Zip, Contact, PhoneNumber, PhoneExt, CellNumber, FaxNumber, Email ) VALUES( @Customer_ID, @Name, @Address, @City, @State, @Zip, @Contact, @PhoneNumber, @PhoneExt, @CellNumber, @FaxNumber, @Email  )";
            OleDbCommand CustomerInfoInsert = new OleDbCommand(command, ReportConnection);

            // Customer_ID is the constant 1, the same key the location row written next points
            // back to.
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("Customer_ID", 1));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("Name", customer.Data.Name));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("Address", customer.Data.Address));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("City", customer.Data.City));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("State", customer.Data.State));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("Zip", customer.Data.Zip));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("Contact", customer.Data.ContactPerson));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("PhoneNumber", customer.Data.Phone));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("PhoneExt", customer.Data.PhoneExt));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("CellNumber", customer.Data.Cell));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("FaxNumber", customer.Data.Fax));
            CustomerInfoInsert.Parameters.Add(new OleDbParameter("Email", customer.Data.EMail));
            
            CustomerInfoInsert.ExecuteNonQuery();           
        }
        /// <summary>
        /// Create and populate the Reports_LocationInfo table.
        /// </summary>
        private void FillLocationInfoTable()
        {
            // Fetches the first location of the first customer, so the report always describes
            // that one site.
            LocationBO location = GetCurrentLocation();

            string command = "INSERT INTO Reports_LocationInfo ( Location_ID, Customer_ID, Name, Address, City, State, Zip, Contact, PhoneNumber, PhoneExt, CellNumber, FaxNumber, Email ) VALUES( @Location_ID, @Customer_ID, @Name, @Address, @City, @State, @Zip, @Contact, @PhoneNumber, @PhoneExt, @CellNumber, @FaxNumber, @Email  )";
            OleDbCommand LocationInfoInsert = new OleDbCommand(command, ReportConnection);

            // Location_ID 1 and Customer_ID 1 are fixed keys. They join this row to the customer
            // row written before it and to the battery row written after it.
            LocationInfoInsert.Parameters.Add(new OleDbParameter("Location_ID", 1));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("Customer_ID", 1));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("Name", location.Data.Name));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("Address", location.Data.Address));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("City", location.Data.City));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("State", location.Data.State));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("Zip", location.Data.Zip));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("Contact", location.Data.ContactPerson));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("PhoneNumber", location.Data.Phone));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("PhoneExt", location.Data.PhoneExt));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("CellNumber", location.Data.Cell));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("FaxNumber", location.Data.Fax));
            LocationInfoInsert.Parameters.Add(new OleDbParameter("Email", location.Data.EMail));

            LocationInfoInsert.ExecuteNonQuery();
        }
        /// <summary>
        /// Create and populate the Reports_BatteryInfo table.
        /// </summary>
        /// <param name="BatteryID">The current Battery ID</param>
        private void FillBatteryInfoTable(int BatteryID)
        {
            // The battery comes from the business layer by ID, not from the database, so the
            // values written are whatever the in-memory object holds at this moment.
            BatteryBO battery = GetBatteryInfo(BatteryID);

            string command = "INSERT INTO Reports_BatteryInfo ( Battery_ID, Location_ID, Name, Rating ) VALUES( @Battery_ID, @Location_ID, @Name, @Rating  )";
            OleDbCommand BatteryInfoInsert = new OleDbCommand(command, ReportConnection);


            // Battery_ID keeps the real ID, and Location_ID is the fixed 1 used for the location
            // row. BatteryRating is stored as its int cast.
            BatteryInfoInsert.Parameters.Add(new OleDbParameter("Battery_ID", (int)battery.Data.ID));
            BatteryInfoInsert.Parameters.Add(new OleDbParameter("Location_ID", 1));
            BatteryInfoInsert.Parameters.Add(new OleDbParameter("Name", battery.Data.Name));
            BatteryInfoInsert.Parameters.Add(new OleDbParameter("Rating", (int)battery.Data.BatteryRating));

            BatteryInfoInsert.ExecuteNonQuery();
        }
        /// <summary>
        /// Create and populate the Reports_Stringnfo table
        /// </summary>
        /// <param name="BatteryID">The current Battery ID</param>
        /// <param name="StringID">The current String ID</param>
        private void FillStringInfoTable(int BatteryID, int StringID)
        {
            // Both the string and its battery are looked up because the Rating column takes the
            // battery's rating, not a value from the string.
            StringBO stringBO = GetStringInfo(BatteryID, StringID);
            BatteryBO battery = GetBatteryInfo(BatteryID);

            string command = "INSERT INTO Reports_StringInfo ( Battery_ID, String_ID, Name, ModelNumber, Manufacture, InstallationDate, Rating  ) VALUES( @Battery_ID, @String_ID, @Name, @ModelNumber, @Manufacture, @InstallationDate, @Rating  )";
            OleDbCommand StringInfoInsert = new OleDbCommand(command, ReportConnection);

            StringInfoInsert.Parameters.Add(new OleDbParameter("Battery_ID", (int)stringBO.Data.BatteryID));
            StringInfoInsert.Parameters.Add(new OleDbParameter("String_ID", (int)stringBO.Data.ID));
            StringInfoInsert.Parameters.Add(new OleDbParameter("Name", stringBO.Data.Name));
            StringInfoInsert.Parameters.Add(new OleDbParameter("ModelNumber", stringBO.Data.CellModelNumber));
            StringInfoInsert.Parameters.Add(new OleDbParameter("Manufacture", stringBO.Data.CellManufacturer));
            // The parameter type is set to DBDate explicitly instead of being inferred from the
            // value assigned below.
            OleDbParameter param = new OleDbParameter("InstallationDate", OleDbType.DBDate);
            // A value of Unspecified kind is treated as already local. Re-marking it Local makes
            // the ToLocalTime call below leave it unchanged, while a Utc value is shifted: 12:00
            // Utc becomes 14:00 on a machine two hours ahead of UTC.
            if (stringBO.Data.InstallationDate.Kind == DateTimeKind.Unspecified)
            {
                // The re-marked value is assigned back into the string's data, so the business
                // object itself carries Local kind after this method runs.
                stringBO.Data.InstallationDate = DateTime.SpecifyKind(stringBO.Data.InstallationDate, DateTimeKind.Local);
            }
            param.Value = stringBO.Data.InstallationDate.ToLocalTime();
            StringInfoInsert.Parameters.Add(param);
            // The string row repeats the battery's rating, cast to int as in FillBatteryInfoTable.
            StringInfoInsert.Parameters.Add(new OleDbParameter("Rating", (int)battery.Data.BatteryRating));

            StringInfoInsert.ExecuteNonQuery();
        }
        
        /// <summary>
        /// Writes string alarm thresholds into the Reports_OptionalParmsThresholds table
        /// The values are read from the string's alarm settings or taken from the
        /// supplied override thresholds.
        /// </summary>
        /// <param name="BatteryID">The current battery ID</param>
        /// <param name="StringID">The current string ID</param>
        public void FillOptionalParmsThresholdTable(int BatteryID, int StringID, bool OverRideThreshold, float LowThreshold, float HighThreshold)
        {
            Debug.WriteLine("ReportData.FillOptionalParmsthresholdTable: Invoked");
            // One row is written per call, keyed only by String_ID. Nothing here clears the table,
            // so repeated calls add repeated rows unless DeleteOptionalParmsThresholdsTable runs
            // in between.
            string command = "INSERT INTO Reports_OptionalParmsThresholds ( String_ID, LowOverallVoltage, HighOverallVoltage, HighStringCurrent, LowFloatCurrent, HighFloatCurrent, HighRippleCurrent, LowAmbientTemperature1, HighAmbientTemperature1, LowAmbientTemperature2, HighAmbientTemperature2 ) VALUES( @String_ID, @LowOverallVoltage, @HighOverallVoltage, @HighStringCurrent, @LowFloatCurrent, @HighFloatCurrent, @HighRippleCurrent, @LowAmbientTemperature1, @HighAmbientTemperature1, @LowAmbientTemperature2, @HighAmbientTemperature2 )";

            // Opens without checking State and closes at the end, so call this with the connection
            // closed.
            ReportConnection.Open();

            OleDbCommand ThresholdsInfoInsert = new OleDbCommand(command, ReportConnection);

            ThresholdsInfoInsert.Parameters.Add(new OleDbParameter("String_ID", StringID));

            // Every threshold parameter is typed Single and created without a value. The values
            // are filled in by the branch below, before ExecuteNonQuery reads them.
            OleDbParameter LowOverallVoltage = new OleDbParameter("LowOverallVoltage", OleDbType.Single);
            ThresholdsInfoInsert.Parameters.Add(LowOverallVoltage);
            OleDbParameter HighOverallVoltage = new OleDbParameter("HighOverallVoltage", OleDbType.Single);
            ThresholdsInfoInsert.Parameters.Add(HighOverallVoltage);
            OleDbParameter HighStringCurrent = new OleDbParameter("HighStringCurrent", OleDbType.Single);
            ThresholdsInfoInsert.Parameters.Add(HighStringCurrent);
            OleDbParameter LowFloatCurrent = new OleDbParameter("LowFloatCurrent", OleDbType.Single);
            ThresholdsInfoInsert.Parameters.Add(LowFloatCurrent);
            OleDbParameter HighFloatCurrent = new OleDbParameter("HighFloatCurrent", OleDbType.Single);
            ThresholdsInfoInsert.Parameters.Add(HighFloatCurrent);
            OleDbParameter HighRippleCurrent = new OleDbParameter("HighRippleCurrent", OleDbType.Single);
            ThresholdsInfoInsert.Parameters.Add(HighRippleCurrent);
            OleDbParameter LowAmbientTemperature1 = new OleDbParameter("LowAmbientTemperature1", OleDbType.Single);
            ThresholdsInfoInsert.Parameters.Add(LowAmbientTemperature1);
            OleDbParameter HighAmbientTemperature1 = new OleDbParameter("HighAmbientTemperature1", OleDbType.Single);
            ThresholdsInfoInsert.Parameters.Add(HighAmbientTemperature1);
            OleDbParameter LowAmbientTemperature2 = new OleDbParameter("LowAmbientTemperature2", OleDbType.Single);
            ThresholdsInfoInsert.Parameters.Add(LowAmbientTemperature2);
            OleDbParameter HighAmbientTemperature2 = new OleDbParameter("HighAmbientTemperature2", OleDbType.Single);
            ThresholdsInfoInsert.Parameters.Add(HighAmbientTemperature2);

            // Not overriding: every column comes from the alarm configuration stored on the
            // string.
            if (OverRideThreshold == false)
            {
                StringBO stringBO = GetStringInfo(BatteryID, StringID);

                LowOverallVoltage.Value = stringBO.AlarmData.BatteryStringOverallVoltageLowThreshold;
                HighOverallVoltage.Value = stringBO.AlarmData.BatteryStringOverallVoltageHighThreshold;
                HighStringCurrent.Value = stringBO.AlarmData.BatteryStringCurrentHighThreshold;
                LowFloatCurrent.Value = stringBO.AlarmData.BatteryStringFloatCurrentLowThreshold;
                HighFloatCurrent.Value = stringBO.AlarmData.BatteryStringFloatCurrentHighThreshold;
                HighRippleCurrent.Value = stringBO.AlarmData.BatteryStringRippleCurrentHighThreshold;
                // The two low ambient thresholds are per sensor only when individual low
                // thresholds are enabled. Otherwise both sensors get the same global value.
                if (stringBO.AlarmData.LowAmbientTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                {
                    LowAmbientTemperature1.Value = stringBO.AlarmData.LowAmbientTemperatureIndividualThreshold1;
                    LowAmbientTemperature2.Value = stringBO.AlarmData.LowAmbientTemperatureIndividualThreshold2;
                }
                else
                {
                    LowAmbientTemperature1.Value = stringBO.AlarmData.LowAmbientTemperatureGlobalThreshold;
                    LowAmbientTemperature2.Value = stringBO.AlarmData.LowAmbientTemperatureGlobalThreshold;
                }

                // The high ambient pair is chosen by its own enable flag, so the low and high
                // pairs can come from different sources.
                if (stringBO.AlarmData.HighAmbientTempratureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                {
                    HighAmbientTemperature1.Value = stringBO.AlarmData.HighAmbientTemperatureIndividualThreshold1;
                    HighAmbientTemperature2.Value = stringBO.AlarmData.HighAmbientTemperatureIndividualThreshold2;
                }
                else
                {
                    HighAmbientTemperature1.Value = stringBO.AlarmData.HighAmbientTemperatureGlobalThreshold;
                    HighAmbientTemperature2.Value = stringBO.AlarmData.HighAmbientTemperatureGlobalThreshold;
                }
            }
            else
            {
                // Override: one low and one high value fill every column of their kind. With
                // LowThreshold 1.5 and HighThreshold 2.5, the four low columns become 1.5 and all
                // six high columns become 2.5, including HighStringCurrent and HighRippleCurrent.
                LowOverallVoltage.Value = LowThreshold;
                HighOverallVoltage.Value = HighThreshold;
                HighStringCurrent.Value = HighThreshold;
                LowFloatCurrent.Value = LowThreshold;
                HighFloatCurrent.Value = HighThreshold;
                HighRippleCurrent.Value = HighThreshold;
                LowAmbientTemperature1.Value = LowThreshold;
                HighAmbientTemperature1.Value = HighThreshold;
                LowAmbientTemperature2.Value = LowThreshold;
                HighAmbientTemperature2.Value = HighThreshold;
            }
            ThresholdsInfoInsert.ExecuteNonQuery();
            ReportConnection.Close();
        }

        /// <summary>
        /// Writes the cell alarm thresholds into the Reports_CellThresholds table
        /// using the String thresholds to get the threshold values.
        /// </summary>
        /// <param name="BatteryID">The current Battery ID</param>
        /// <param name="StringID">The current String ID</param>
        public void FillCellThresholdTable(int BatteryID, int StringID, bool OverRideThreshold, float LowThreshold, float HighThreshold)
        {
           // Writes one row per cell of the string, keyed by String_ID and CellNumber.
           // GetFloatRecordStatus and GetResistanceRecordStatus later join history readings on
           // exactly these two columns. The placeholder for the HighInterCellResistance column is
           // named @HighInterCellResistanceThreshold, and that is the name its parameter below
           // carries.
           string command = "INSERT INTO Reports_CellThresholds ( String_ID, CellNumber, LowVoltageThreshold, HighVoltageThreshold, LowResistancethreshold, HighResistanceThreshold, HighInterCellResistance, LowTemperatureThreshold, HighTemperatureThreshold ) VALUES( @String_ID, @CellNumber, @LowVoltageThreshold, @HighVoltageThreshold, @LowResistancethreshold, @HighResistanceThreshold, @HighInterCellResistanceThreshold, @LowTemperatureThreshold, @HighTemperatureThreshold )";

            // Opens without checking State. BuildSummaryParameterStatus calls this after
            // DeleteStringDetailDates has closed the connection, and this method closes it again
            // before returning.
            ReportConnection.Open();

            OleDbCommand CellThresholdInsert = new OleDbCommand(command, ReportConnection);

            CellThresholdInsert.Parameters.Add(new OleDbParameter("String_ID", StringID));
            // SmallInt holding the zero-based cell index, the same numbering as CellIndex in the
            // history tables, so cell 0 is the first cell.
            OleDbParameter CellNumber = new OleDbParameter("CellNumber", OleDbType.SmallInt);
            CellThresholdInsert.Parameters.Add(CellNumber);

            OleDbParameter LowVoltageThreshold = new OleDbParameter("LowVoltageThreshold", OleDbType.Single);
            CellThresholdInsert.Parameters.Add(LowVoltageThreshold);

            OleDbParameter HighVoltageThreshold = new OleDbParameter("HighVoltageThreshold", OleDbType.Single);
            CellThresholdInsert.Parameters.Add(HighVoltageThreshold);

            OleDbParameter LowResistancethreshold = new OleDbParameter("LowResistancethreshold", OleDbType.Single);
            CellThresholdInsert.Parameters.Add(LowResistancethreshold);

            OleDbParameter HighResistanceThreshold = new OleDbParameter("HighResistanceThreshold", OleDbType.Single);
            CellThresholdInsert.Parameters.Add(HighResistanceThreshold);

            // The local is named after the column, but the parameter name follows the placeholder.
            OleDbParameter HighInterCellResistance = new OleDbParameter("HighInterCellResistanceThreshold", OleDbType.Single);
            CellThresholdInsert.Parameters.Add(HighInterCellResistance);

            OleDbParameter LowTemperatureThreshold = new OleDbParameter("LowTemperatureThreshold", OleDbType.Single);
            CellThresholdInsert.Parameters.Add(LowTemperatureThreshold);

            OleDbParameter HighTemperatureThreshold = new OleDbParameter("HighTemperatureThreshold", OleDbType.Single);
            CellThresholdInsert.Parameters.Add(HighTemperatureThreshold);

            // From stored settings: the cell list returned by the business layer decides how many
            // rows are written.
            if (OverRideThreshold == false)
            {
                StringBO stringBO = GetStringInfo(BatteryID, StringID);
                List<CellBO> cells = new List<CellBO>();
                cells.Clear();
                // The list from FindCells replaces the one created above. A null result writes no
                // rows at all, which leaves the threshold table empty for this string.
                cells = stringBO.VOWMgr.FindCells((ushort)BatteryID, (ushort)StringID);
                if (cells != null)
                {
                    // One insert per cell, reusing the same command and parameter objects and
                    // changing only their values. Every parameter therefore has to be assigned on
                    // every pass, or it would carry over the previous cell's value.
                    for (int index = 0; index < cells.Count; index++)
                    {
                        CellNumber.Value = index;
                        // Each threshold takes the cell's own value when its individual flag is
                        // enabled for the string, and the string-wide global value otherwise. For
                        // example, with individual low voltage enabled, cell 3 gets
                        // cells[3].Data.CellVoltageLowThreshold.
                        if (stringBO.AlarmData.LowCellVoltageIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            LowVoltageThreshold.Value = cells[index].Data.CellVoltageLowThreshold;
                        }
                        else
                        {
                            LowVoltageThreshold.Value = stringBO.AlarmData.CellVoltageLowGlobalThreshold;
                        }

                        if (stringBO.AlarmData.HighCellVoltageIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            HighVoltageThreshold.Value = cells[index].Data.CellVoltageHighThreshold;
                        }
                        else
                        {
                            HighVoltageThreshold.Value = stringBO.AlarmData.CellVoltageHighGlobalThreshold;
                        }

                        if (stringBO.AlarmData.LowCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            LowResistancethreshold.Value = cells[index].Data.InternalResistanceLowThreshold;
                        }
                        else
                        {
                            LowResistancethreshold.Value = stringBO.AlarmData.InternalResistanceLowGlobalThreshold;
                        }

                        if (stringBO.AlarmData.HighCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            HighResistanceThreshold.Value = cells[index].Data.InternalResistanceHighThreshold;
                        }
                        else
                        {
                            HighResistanceThreshold.Value = stringBO.AlarmData.InternalResistanceHighGlobalThreshold;
                        }

                        if (stringBO.AlarmData.LowCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            LowTemperatureThreshold.Value = cells[index].Data.CellTemperatureLowThreshold;
                        }
                        else
                        {
                            LowTemperatureThreshold.Value = stringBO.AlarmData.CellTemperatureLowGlobalThreshold;
                        }

                        if (stringBO.AlarmData.HighCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            HighTemperatureThreshold.Value = cells[index].Data.CellTemperatureHighThreshold;
                        }
                        else
                        {
                            HighTemperatureThreshold.Value = stringBO.AlarmData.CellTemperatureHighGlobalThreshold;
                        }

                        // The low cell temperature threshold is the cell's own value when the low
                        // cell temperature flag is enabled, and the global one otherwise.
                        if (stringBO.AlarmData.LowCellTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            LowTemperatureThreshold.Value = cells[index].Data.CellTemperatureLowThreshold;
                        }
                        else
                        {
                            LowTemperatureThreshold.Value = stringBO.AlarmData.CellTemperatureLowGlobalThreshold;
                        }

                        // The high cell temperature threshold is chosen the same way by its own
                        // flag.
                        if (stringBO.AlarmData.HighCellTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            HighTemperatureThreshold.Value = cells[index].Data.CellTemperatureHighThreshold;
                        }
                        else
                        {
                            HighTemperatureThreshold.Value = stringBO.AlarmData.CellTemperatureHighGlobalThreshold;
                        }

                        // Intercell resistance has only a high threshold, so this column has no
                        // low counterpart.
                        if (stringBO.AlarmData.HighInterCellResistanceIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled)
                        {
                            HighInterCellResistance.Value = cells[index].Data.InterCellResistanceHighThreshold;
                        }
                        else
                        {
                            HighInterCellResistance.Value = stringBO.AlarmData.IntercellResistanceHighGlobalThreshold;
                        }
                        CellThresholdInsert.ExecuteNonQuery();
                    }
                }
            }
            else
            {
                // Override: no cell list is read; the row count is TotalMeasurementPoints. A
                // string with 24 measurement points gets rows for cells 0 through 23, all with the
                // same two values.
                StringBO stringBO = GetStringInfo(BatteryID, StringID);
                for (int index = 0; index < stringBO.Data.TotalMeasurementPoints; index++)
                {
                    CellNumber.Value = index;
                    LowVoltageThreshold.Value = LowThreshold;
                    HighVoltageThreshold.Value = HighThreshold;
                    LowResistancethreshold.Value = LowThreshold;
                    HighResistanceThreshold.Value = HighThreshold;
                    LowTemperatureThreshold.Value = LowThreshold;
                    HighTemperatureThreshold.Value = HighThreshold;
                    HighInterCellResistance.Value = HighThreshold;
                    CellThresholdInsert.ExecuteNonQuery();
                }
            }

            // Reached from both branches, including when the cell list was null and nothing was
            // inserted.
            ReportConnection.Close();
        }

        /// <summary>
        /// Inserts one record of the proper size of the cell grouping to be used by the polar graph.
        /// </summary>
        /// <param name="BatteryID"></param>
        /// <param name="StringID"></param>
        private void FillGraphDetailTable(int BatteryID, int StringID)
        {
            // Writes a single layout row that spans the whole string under GraphDetailNumber 1. It
            // runs from cell 0 to TotalMeasurementPoints - 1, for example 0 to 23 for 24 points.
            StringBO stringBO = GetStringInfo(BatteryID, StringID);

            string command = "INSERT INTO Reports_GraphLayout ( BatteryID, StringID, GraphDetailNumber, StartingCellNumber, EndingCellNumber ) VALUES( @BatteryID, @StringID, @GraphDetailNumber, @StartingCellNumber, @EndingCellNumber   )";

            int startingCell = 0;

            OleDbCommand CellsNumberInfoInsert = new OleDbCommand(command, ReportConnection);

            CellsNumberInfoInsert.Parameters.Add(new OleDbParameter("BatteryID", (int)stringBO.Data.BatteryID));
            CellsNumberInfoInsert.Parameters.Add(new OleDbParameter("StringID", (int)stringBO.Data.ID));
            // The parameter types are inferred from these CLR values: GraphDetailNumber goes in as
            // UInt16 and the cell bounds as Int32.
            CellsNumberInfoInsert.Parameters.Add(new OleDbParameter("GraphDetailNumber", (UInt16)1));
            CellsNumberInfoInsert.Parameters.Add(new OleDbParameter("StartingCellNumber", (Int32)startingCell));
            CellsNumberInfoInsert.Parameters.Add(new OleDbParameter("EndingCellNumber", (Int32)(stringBO.Data.TotalMeasurementPoints - 1)));

            CellsNumberInfoInsert.ExecuteNonQuery();

        }

        /// <summary>
        /// A structure that holds the statistical data of the string Discharge data.
        /// </summary>
        private struct DischargeIntervalStats
        {
            /// <summary>
            /// Position of the band in DischargeIntervals, written out as DischargeIndex.
            /// </summary>
            public int Index;
            /// <summary>
            /// Share, from 0 to 100, of all counted discharge seconds that fell in this band. It
            /// stays 0 when nothing was counted.
            /// </summary>
            public float DischargePercent;
            /// <summary>
            /// Inclusive lower bound, a duration built from the time-of-day part of the stored
            /// value.
            /// </summary>
            public TimeSpan IntervalStartTime;
            /// <summary>
            /// Exclusive upper bound. A duration equal to it falls into a band starting at that
            /// value, if there is one.
            /// </summary>
            public TimeSpan IntervalEndTime;
            /// <summary>
            /// Number of discharges whose duration fell in the band.
            /// </summary>
            public UInt32 Hits;
            /// <summary>
            /// Sum of the durations counted in Hits.
            /// </summary>
            public TimeSpan CumulativeTime;
        }

        /// <summary>
        /// Builds a histogram of discharge durations for one string. Each active row of
        /// Report_SummaryDischargeTime defines a band, every discharge of the string is counted
        /// into the bands that contain its duration, and one Reports_DischargeInterval row per band
        /// is written. Opens the connection if needed and leaves it open; FillReportTables closes
        /// it afterwards.
        /// </summary>
        public void FillDischargeIntervalTable(int BatteryID, int StringID)
        {
            List<DischargeIntervalStats> DischargeIntervals = new List<DischargeIntervalStats>();

            // FillReportTables calls this with the connection already open. Checking State lets
            // the method also run on its own.
            if (ReportConnection.State != ConnectionState.Open)
            {
                ReportConnection.Open();
            }

            // Bands are read in DetailID order, and that order becomes their Index and
            // DischargeIndex.
            string command = "SELECT * from Report_SummaryDischargeTime ORDER BY DetailID";
            OleDbCommand SummaryDischargePercents = new OleDbCommand(command, ReportConnection);
            OleDbDataAdapter Adapter = new OleDbDataAdapter(SummaryDischargePercents);
            DataSet ds = new DataSet();
            Adapter.Fill(ds);
            DataTable table = ds.Tables[0];

            foreach (DataRow row in table.Rows)
            {
                //skip disabled time intervals
                if ((bool)row["Active"] == false)
                    continue;

                //Clears structure for use
                DischargeIntervalStats DischargeGroupRecord = new DischargeIntervalStats();

                //add the start time for the interval
                DateTime dt = (DateTime)row["DischargeTimeIntervalLower"];
                // Only the hour, minute and second of the stored DateTime are kept, so the column
                // acts as a duration below 24 hours. A stored 00:30:00 means a 30-minute bound,
                // and the date part is dropped.
                DischargeGroupRecord.IntervalStartTime = new TimeSpan(0, dt.Hour, dt.Minute, dt.Second);
                //Add the end time for the interval
                DateTime et = (DateTime)row["DischargeTimeIntervalUpper"];
                // The upper bound goes through the same conversion.
                DischargeGroupRecord.IntervalEndTime = new TimeSpan(0, et.Hour, et.Minute, et.Second);

                DischargeIntervals.Add(DischargeGroupRecord);
            }

            //get discharge  times for the current string
            StringBO stringBO = GetStringInfo(BatteryID, StringID);
            // Discharges are selected by the string's BatteryID and ID, concatenated into the SQL
            // text, and ordered by DischargeID. The counts and sums below do not depend on that
            // order.
            string dsqcommand = "SELECT *  FROM StringDischargeSummary WHERE  StringDischargeSummary.BatteryID = " + stringBO.Data.BatteryID +
               " and StringDischargeSummary.StringID = " + stringBO.Data.ID + " ORDER BY StringDischargeSummary.DischargeID";

            OleDbCommand DischargeSummaryQuery = new OleDbCommand(dsqcommand, ReportConnection);
            OleDbDataAdapter DischargeSummaryAdapter = new OleDbDataAdapter(DischargeSummaryQuery);
            DataTable DischargeTimesTable = new DataTable();
            DischargeSummaryAdapter.Fill(DischargeTimesTable);

            // Total seconds across all counted hits; the denominator for every percentage.
            UInt32 NumberOfSeconds = 0;

            //Calculate the height of each bar in %, If there are no times then dnt do the calulation
            //as this will create a Divide by Zero, because we havent got any statistics.

            foreach (DataRow row in DischargeTimesTable.Rows)
            {
                // Each discharge is tested against every band. With overlapping bands, one
                // duration is counted in each band that contains it and adds its seconds to the
                // total once per band.
                for (int index = 0; index < DischargeIntervals.Count; index++)
                {
                    // DischargeIntervalStats is a struct, so this is a copy, and changes to it
                    // reach the list only when it is stored back below.
                    DischargeIntervalStats DischargeIntervalRecord = DischargeIntervals[index];

                    //Give a vlaue to the index
                    DischargeIntervalRecord.Index = index;

                    // Duration holds whole seconds and has to be stored as an int for this
                    // unboxing cast. A value of 5400 becomes 1:30:00.
                    TimeSpan currentDuration = new TimeSpan(0, 0, (int)row["Duration"]);

                    //check to see if the discharge time is within any of the intervals.
                    if (currentDuration >= DischargeIntervals[index].IntervalStartTime && currentDuration < DischargeIntervals[index].IntervalEndTime)
                    {

                        // Example with bands 0:00-0:30 and 0:30-1:00 and durations of 600, 1200
                        // and 2400 seconds. The first band ends with 2 hits and 1800 s, the second
                        // with 1 hit and 2400 s, and NumberOfSeconds becomes 4200.
                        DischargeIntervalRecord.Hits = DischargeIntervalRecord.Hits + 1;

                        //Total up the time for each interval
                        DischargeIntervalRecord.CumulativeTime = DischargeIntervalRecord.CumulativeTime + currentDuration;

                        //add up all the seconds for percentage calculation.
                        NumberOfSeconds = NumberOfSeconds + (uint)currentDuration.TotalSeconds;
                    }

                    // Stores the changed copy back; without this write the hits and times would be
                    // lost.
                    DischargeIntervals[index] = DischargeIntervalRecord;
                }
            }

            // With no discharge rows, or none inside an interval, every interval keeps its zero
            // values and no percentage is computed.
            if (DischargeTimesTable.Rows.Count > 0 && NumberOfSeconds > 0)
            {
                //Get the percentages for the discharge intervals.
                for (int index = 0; index < DischargeIntervals.Count; index++)
                {
                    DischargeIntervalStats DischargeIntervalRecord = DischargeIntervals[index];
                    // Continuing the example, 1800 / 4200 * 100 gives about 42.86 and 2400 / 4200
                    // * 100 about 57.14. A duration outside every band adds nothing, so when bands
                    // do not overlap the percentages add up to 100.
                    float percent = (float)(DischargeIntervalRecord.CumulativeTime.TotalSeconds / NumberOfSeconds * 100);
                    DischargeIntervalRecord.DischargePercent = percent;
                    DischargeIntervals[index] = DischargeIntervalRecord;
                }
            }

            // Old rows are removed just before writing, so the table holds only this string's
            // bands. ClearTable opens the connection again if it was closed.
            ClearTable("Reports_DischargeInterval", ReportConnection);
            
            //write one record per interval
            foreach (DischargeIntervalStats stats in DischargeIntervals)
            {
                // Each band gets its own command. Here the parameter names carry the @ prefix,
                // unlike the other inserts in this class.
                string detailcommand = "INSERT INTO Reports_DischargeInterval  (BatteryID, StringID, DischargeIndex, DischargePercent, IntervalStartTime, IntervalEndTime, Hits, CumulativeTime)  VALUES (@BatteryID, @StringID, @DischargeIndex, @DischargePercent, @IntervalStartTime, @IntervalEndTime, @Hits, @CumulativeTime)";

                OleDbCommand DischargeIntervalDetails = new OleDbCommand(detailcommand, ReportConnection);

                // BatteryID and StringID are passed with the CLR types of the string's data,
                // without the int casts used by the other inserts.
                DischargeIntervalDetails.Parameters.Add(new OleDbParameter("@BatteryID", stringBO.Data.BatteryID));
                DischargeIntervalDetails.Parameters.Add(new OleDbParameter("@StringID", stringBO.Data.ID));
                DischargeIntervalDetails.Parameters.Add(new OleDbParameter("@DischargeIndex", stats.Index));
                DischargeIntervalDetails.Parameters.Add(new OleDbParameter("@DischargePercent", stats.DischargePercent));
                // Both bounds and CumulativeTime are passed as TimeSpan values.
                DischargeIntervalDetails.Parameters.Add(new OleDbParameter("@IntervalStartTime", stats.IntervalStartTime));
                DischargeIntervalDetails.Parameters.Add(new OleDbParameter("@IntervalEndTime", stats.IntervalEndTime));
                DischargeIntervalDetails.Parameters.Add(new OleDbParameter("@Hits", stats.Hits));
                DischargeIntervalDetails.Parameters.Add(new OleDbParameter("@CumulativeTime", stats.CumulativeTime));

                DischargeIntervalDetails.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Clears the table before using
        /// </summary>
        /// <param name="tablename">The name of the table to clear</param>
        /// <param name="ReportConnection">The string connection to access the Access DB.</param>
        public void ClearTable(string tablename, OleDbConnection ReportConnection)
        {
            // The table name is concatenated into the statement. The caller shown here passes a
            // literal name.
            string command = "DELETE * FROM " + tablename;
            OleDbCommand tableClear = new OleDbCommand(command, ReportConnection);
            
            // Opens when needed and leaves the connection open, so the caller decides when to
            // close it.
            if (ReportConnection.State != ConnectionState.Open)
            {
                ReportConnection.Open();
            }

            // Removes every row of the table; DELETE * is Access SQL syntax.
            tableClear.ExecuteNonQuery();
        }

        /// <summary>
        /// A passthru method to write the passed in header to the Access DB table Reports_Headers.
        /// of choice.
        /// </summary>
        /// <param name="headerTitle">Contents from the User configured Header selected on the Report Sheet.</param>
        public void SetReportHeader(String headerTitle)
        {

            // Every step is inside the try block. A failure is only written to the debug output,
            // the caller is not told, and the Close at the end is skipped.
            try
            {
                if (ReportConnection.State != ConnectionState.Open)
                {
                    ReportConnection.Open();
                }
                //clear the Report Header at this point if available
                string command = "DELETE * FROM Reports_Headers";
                OleDbCommand ReportHeaderDelete = new OleDbCommand(command, ReportConnection);
                ReportHeaderDelete.ExecuteNonQuery();


                // Afterwards the table holds one header row: the old rows were deleted above, and
                // this insert adds the new one with CustomType 1.
                command = "INSERT INTO Reports_Headers ( CustomHeader1, CustomType ) VALUES( @CustomHeader1, @CustomType   )";
                OleDbCommand ReportHeaderWrite = new OleDbCommand(command, ReportConnection);

                ReportHeaderWrite.Parameters.Add(new OleDbParameter("CustomHeader1", headerTitle));
                int type = 1;
                //add custom header type 1
                ReportHeaderWrite.Parameters.Add(new OleDbParameter("CustomType", type));
                ReportHeaderWrite.ExecuteNonQuery();

                ReportConnection.Close();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

 

        /// <summary>
        /// Starts the process of filling the DB with the info for the current Battery and String
        /// and Customer.
        /// </summary>
        /// <param name="BatteryID">The current Battery ID</param>
        /// <param name="StringID">The current String ID</param>
        public void FillReportTables(int BatteryID, int StringID)
        {
            // Opens once for the whole sequence. The private delete and fill helpers below do not
            // open the connection and depend on this.
            if (ReportConnection.State != ConnectionState.Open)
            {
                ReportConnection.Open();
            }

            // Clearing first means each fixed key, such as Customer_ID 1 and Location_ID 1,
            // appears only once after the inserts. The delete helper does not open the connection,
            // so it must come after the Open above.
            DeleteAllReportTableData();

            // Customer, location, battery and string rows are written in that order, and the fixed
            // IDs link each one to the row before it.
            FillCustomerInfoTable();
            
            FillLocationInfoTable();
            
            FillBatteryInfoTable(BatteryID);
            
            FillStringInfoTable(BatteryID, StringID);

            FillGraphDetailTable(BatteryID, StringID);

            // Leaves the connection open, and the Close below then ends the session.
            FillDischargeIntervalTable(BatteryID, StringID);

            ReportConnection.Close();
        }

        /// <summary>
        /// Writes the discharge report tables from the newest discharge of the string whose
        /// detail was downloaded, in one interval as long as the discharge; with none they stay
        /// empty.
        /// </summary>
        public void FillDischargeTables(int BatteryID, int StringID)
        {
            // Selects discharges of this string that also have rows in StringDischargeHistory,
            // newest StartTime first, and uses only the first. The filter is on StringID alone;
            // BatteryID is only passed on to the builder.
            OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT StringDischargeSummary.* FROM StringDischargeSummary WHERE StringID = @StringID " +
                "AND DischargeID IN (SELECT DischargeID FROM StringDischargeHistory) ORDER BY StartTime DESC", ReportConnection);
            // AddWithValue binds the StringID argument to the @StringID placeholder.
            adapter.SelectCommand.Parameters.AddWithValue("@StringID", StringID);
            DataTable discharges = new DataTable();
            adapter.Fill(discharges);
            // With no matching discharge, nothing is built and no error is raised.
            if (discharges.Rows.Count > 0)
            {
                DataRow row = discharges.Rows[0];
                // DischargeID and Duration are unboxed as int and StartTime as DateTime, so those
                // columns must hold exactly these types. The measurement point count comes from
                // the in-memory string object.
                new ReportDischargeData(ReportConnection).BuildDischargesummary((int)row["DischargeID"], BatteryID, StringID, (int)row["Duration"],
                    GetStringInfo(BatteryID, StringID).Data.TotalMeasurementPoints, (DateTime)row["StartTime"]);
            }
        }

        /// <summary>
        /// Clears the Reports_CellThresholds table of old data before it is re-populated.
        /// </summary>
        public void DeleteCellThresholdsTable()
        {

            // Opens if needed, deletes every row, then closes, so on a normal return the
            // connection is closed whether or not it was open before.
            if (ReportConnection.State != ConnectionState.Open)
            {
                ReportConnection.Open();
            }

            // The adapter only holds the command. ExecuteNonQuery is called on that command
            // directly, and no DataSet is filled.
            OleDbDataAdapter CellThresholdDeleteAdapter = new OleDbDataAdapter();
            OleDbCommand CellThresholdDeleteCommand = new OleDbCommand();

            CellThresholdDeleteAdapter.DeleteCommand = CellThresholdDeleteCommand;
            //tell the data base adapter which database connection to use
            CellThresholdDeleteAdapter.DeleteCommand.Connection = ReportConnection;
            //now delete the cell threshold entries
            CellThresholdDeleteCommand.CommandText = "DELETE * FROM Reports_CellThresholds";
            CellThresholdDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            ReportConnection.Close();
        }

        /// <summary>
        /// Deletes the Alarm threshold table to make room for the new values
        /// </summary>
        public void DeleteOptionalParmsThresholdsTable()
        {
            // Same pattern as DeleteCellThresholdsTable: open if needed, delete all rows, close.
            if( ReportConnection.State != ConnectionState.Open )
            {
                ReportConnection.Open();
            }

            OleDbDataAdapter OptParmsThresholdsDeleteAdapter = new OleDbDataAdapter();
            OleDbCommand OptParmsThresholdsDeleteCommand = new OleDbCommand();

            OptParmsThresholdsDeleteAdapter.DeleteCommand = OptParmsThresholdsDeleteCommand;
            //tell the data base adapter which database connection to use
            OptParmsThresholdsDeleteAdapter.DeleteCommand.Connection = ReportConnection;
            //now delete the threshold entries
            OptParmsThresholdsDeleteCommand.CommandText = "DELETE * FROM Reports_OptionalParmsThresholds";
            // Removes the thresholds of every string, not only the current one.
            OptParmsThresholdsDeleteAdapter.DeleteCommand.ExecuteNonQuery();
            
            ReportConnection.Close();
        }

        /// <summary>
        /// Deletes the string detail dates from the table.
        /// Care should be taken with this method because it can create a race condition since the database is open and
        /// is not re opned and closed for each operation.
        /// </summary>
        public void DeleteStringDetailDates()
        {
            // Opens without checking State and closes at the end, so unlike
            // DeleteCellThresholdsTable it needs a closed connection on entry.
            // BuildSummaryParameterStatus calls it right after DeleteCellThresholdsTable has
            // closed the connection.
            ReportConnection.Open();

            OleDbDataAdapter StringDetailDeleteAdapter = new OleDbDataAdapter();

            OleDbCommand StringDetailDeleteCommand = new OleDbCommand();

            StringDetailDeleteAdapter.DeleteCommand = StringDetailDeleteCommand;

            //tell the data base adapter which database connection to use
            StringDetailDeleteAdapter.DeleteCommand.Connection = ReportConnection;

            // Removes every trend-detail row, for all strings and report types.
            StringDetailDeleteCommand.CommandText = "DELETE * FROM Reports_CVStringDetailDates";
            StringDetailDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            ReportConnection.Close();
        }

        /// <summary>
        /// A comprehensive delete method that clears out all the tables used to create the reports.
        /// </summary>
        private void DeleteAllReportTableData()
        {

            // Does not open the connection; FillReportTables opens it before calling. One command
            // object is reused, and only its CommandText changes between executions.
            OleDbDataAdapter thisDeleteAdapter = new OleDbDataAdapter();
            OleDbCommand thisDeleteCommand = new OleDbCommand();
            
            thisDeleteAdapter.DeleteCommand = thisDeleteCommand;
            //tell the data base adapter which database connection to use
            thisDeleteAdapter.DeleteCommand.Connection = ReportConnection;
 
            // Tables are cleared one statement at a time without a transaction. If one delete
            // throws, the tables before it stay cleared and the rest keep their rows.
            thisDeleteCommand.CommandText = "DELETE * FROM Reports_CustomerInfo";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();
  
            thisDeleteCommand.CommandText = "DELETE * FROM Reports_LocationInfo";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            thisDeleteCommand.CommandText = "DELETE * FROM Reports_BatteryInfo";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();
            
            thisDeleteCommand.CommandText = "DELETE * FROM Reports_StringInfo";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            thisDeleteCommand.CommandText = "DELETE * FROM Reports_CVStringDetailDates";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            thisDeleteCommand.CommandText = "DELETE * FROM Reports_CellThresholds";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            thisDeleteCommand.CommandText = "DELETE * FROM Reports_GraphLayout";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            thisDeleteCommand.CommandText = "DELETE * FROM Reports_ParameterStatus";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            thisDeleteCommand.CommandText = "DELETE * FROM Reports_CellThresholds";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            thisDeleteCommand.CommandText = "DELETE * FROM Reports_DischargeDetail";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            thisDeleteCommand.CommandText = "DELETE * FROM Reports_DischargeSummary";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            thisDeleteCommand.CommandText = "DELETE * FROM Reports_DischargeDetailsummary";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

            thisDeleteCommand.CommandText = "DELETE * FROM Cell_Violations";
            thisDeleteAdapter.DeleteCommand.ExecuteNonQuery();

        }

        /// <summary>
        /// Finds the newest float-record time for the string from its CellIndex 0 rows in
        /// StringHistoryCellData. Returns true and sets the ref argument from the newest row, or
        /// returns false and leaves the argument unchanged when there is no such row. Being static,
        /// it works on the connection the caller passes in.
        /// </summary>
        public static bool GetFloatRecordDateTime(int BatteryID, int StringID, ref System.DateTime FloatRecordDateTime, OleDbConnection ReportConnection)
        {
            // StringID is concatenated into the SQL. All matching rows are fetched newest first,
            // and only the first is read.
            string command = "SELECT StringHistoryCellData.*  FROM StringHistoryCellData Where StringID = " + (int)StringID 
                                + " AND CellIndex = 0 order by RecordTime desc";

            OleDbDataAdapter Adapter = new OleDbDataAdapter(command, ReportConnection);
            DataSet ds = new DataSet();
            Adapter.Fill(ds);
            DataTable table = ds.Tables[0];

            if( table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];

                // Unboxed as DateTime. GetFloatRecordStatus later matches exactly this value with
                // RecordTime = ?.
                FloatRecordDateTime = (DateTime)row["RecordTime"];
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same lookup against StringHistoryCellRes, giving the newest resistance-record time, or
        /// false when the string has none.
        /// </summary>
        public static bool GetResistanceRecordDateTime(int BatteryID, int StringID, ref System.DateTime ResistanceDateTime, OleDbConnection ReportConnection)
        {
            string command = "SELECT StringHistoryCellRes.*  FROM StringHistoryCellRes Where StringID = " + (int)StringID
                                + " AND CellIndex = 0 order by RecordTime desc";

            OleDbDataAdapter Adapter = new OleDbDataAdapter(command, ReportConnection);
            DataSet ds = new DataSet();
            Adapter.Fill(ds);
            DataTable table = ds.Tables[0];

            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];

                ResistanceDateTime = (DateTime)row["RecordTime"];
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Values 0 to 4. PS_UNKNOWNED is the starting value the build methods assign before a
        /// status is computed. PS_LOWHIGH means some value was below its low threshold and some
        /// value above its high one. GetParameterstatusName turns each value into the text stored
        /// in the report.
        /// </summary>
        public enum Parameter_Status : int { PS_UNKNOWNED = 0, PS_NORMAL, PS_LOW, PS_HIGH, PS_LOWHIGH };

        
        /// <summary>
        /// Adds one trend-detail row naming the report type, the record time and the cell to show.
        /// Cell callers pass a one-based number, and string-level callers pass 1. Uses the
        /// connection in whatever state it is in.
        /// </summary>
        private void AddSummaryParmDetail(int StringID, ReportForm.Report_Type ReportType, DateTime StatusDate, int CellNumber)
        {
            string command = "INSERT INTO Reports_CVStringDetailDates( String_ID, DetailDate, ReportType,  TrendCellNumber  ) VALUES( @String_ID, @DetailDate, @ReportType, @TrendCellNumber )";
            OleDbCommand StringDetailDateInsert = new OleDbCommand(command, GetReportConnection());

            StringDetailDateInsert.Parameters.Add(new OleDbParameter("String_ID", StringID));
            // StatusDate is the record time the status was computed from.
            StringDetailDateInsert.Parameters.Add(new OleDbParameter("DetailDate", StatusDate));
            StringDetailDateInsert.Parameters.Add(new OleDbParameter("ReportType", (int)ReportType ));
            StringDetailDateInsert.Parameters.Add(new OleDbParameter("TrendCellNumber", (int)CellNumber));
            
            StringDetailDateInsert.ExecuteNonQuery();
        }

        /// <summary>
        /// Joins the thresholds written by FillCellThresholdTable with the cell readings taken at
        /// FloatRecordDateTime, and folds each cell's voltage and temperature into the caller's
        /// running low and high values. It then sets one status each for voltage and temperature.
        /// When a detail flag is set, each out-of-range cell also gets a trend row. The connection
        /// must already be open.
        /// </summary>
        public void GetFloatRecordStatus(int BatteryID, int StringID, ref DateTime FloatRecordDateTime, ref Parameter_Status CellVoltageStatus, ref Parameter_Status CellTemperatureStatus, 
                                                ref double LowCellVoltage, ref double HighCellVoltage, ref double LowCellTemperature, ref double HighCellTemperature, 
                                                bool Inc_CellVoltageDetail, bool Inc_CellTemperatureDetail )
        {

            // These flags accumulate over all cells, so one cell below its low threshold and
            // another above its high threshold together give PS_LOWHIGH.
            bool CellVoltageLow = false, CellVoltageHigh = false;
            bool CellTemperatureLow = false, CellTemperatureHigh = false;
            // The record time is passed as a date parameter. It must match the stored
            // RecordTime exactly, as read by GetFloatRecordDateTime.
            string command = "SELECT     Reports_CellThresholds.*, StringHistoryCellData.* FROM         Reports_CellThresholds INNER JOIN " +
                                                                "StringHistoryCellData ON Reports_CellThresholds.CellNumber = StringHistoryCellData.CellIndex AND " +
                                                                "Reports_CellThresholds.String_ID = StringHistoryCellData.StringID WHERE     StringHistoryCellData.RecordTime = ?" +
                                                                " AND StringHistoryCellData.StringID = " + StringID.ToString() + " order by Reports_CellThresholds.CellNumber";


            // The single ? placeholder receives the Date parameter; StringID is concatenated into
            // the text.
            OleDbDataAdapter Adapter = new OleDbDataAdapter(command, ReportConnection);
            OleDbParameter recordTimeParam = new OleDbParameter("RecordTime", OleDbType.Date);
            recordTimeParam.Value = FloatRecordDateTime;
            Adapter.SelectCommand.Parameters.Add(recordTimeParam);
            DataSet ds = new DataSet();
            Adapter.Fill(ds);
            DataTable table = ds.Tables[0];
            foreach (DataRow row in table.Rows)
            {
                int cellnumber = (int)row["CellIndex"];

                // These are unboxing casts. CellIndex must be int, the thresholds float (Single,
                // as FillCellThresholdTable writes them), and CellVoltage and CellTemperature
                // double, or the cast throws InvalidCastException.
                double lowcellvoltagethreshold = (float)row["LowVoltageThreshold"];
                double highcellvoltagethreshold = (float)row["HighVoltageThreshold"];

                double lowcelltemperaturethreshold = (float)row["LowTemperatureThreshold"];
                double highcelltemperaturethreshold = (float)row["HighTemperatureThreshold"];

                double currentcellvoltage = (double)row["CellVoltage"];
                //Get the Temperatuer here and convert it if the user is using Fahreneheit
                //first Get the Temp in Celsius and then convert it if required.
                double currentcelltemperature = BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature((double)row["CellTemperature"],false);

                // Running minimum and maximum, seeded by the caller.
                // BuildCellSummaryParameterStatus passes 10000 for the lows and 0 for the highs,
                // so cells at 2.21, 2.18 and 2.25 V give 2.18 and 2.25. With no rows, the seeds
                // come back unchanged.
                LowCellVoltage = Math.Min(LowCellVoltage, currentcellvoltage);
                HighCellVoltage = Math.Max(HighCellVoltage, currentcellvoltage);

                LowCellTemperature = Math.Min(LowCellTemperature, currentcelltemperature);
                HighCellTemperature = Math.Max(HighCellTemperature, currentcelltemperature);


                // Comparisons are strict, so a reading equal to a threshold counts as normal. The
                // trend row uses cellnumber + 1, so CellIndex 0 is reported as cell 1.
                if (currentcellvoltage < lowcellvoltagethreshold)
                {
                    CellVoltageLow = true;
                    if( Inc_CellVoltageDetail == true )
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.CellVoltageTrend, FloatRecordDateTime, (cellnumber+1));
                    }
                }
                if (currentcellvoltage > highcellvoltagethreshold)
                {
                    CellVoltageHigh = true;
                    if (Inc_CellVoltageDetail == true)
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.CellVoltageTrend, FloatRecordDateTime, (cellnumber + 1));
                    }
                }
                // Temperature is compared after conversion to the user's unit, against thresholds
                // taken from the table as stored.
                if (currentcelltemperature < lowcelltemperaturethreshold)
                {
                    CellTemperatureLow = true;
                    if (Inc_CellTemperatureDetail == true)
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.CellTemperatureTrend, FloatRecordDateTime, (cellnumber + 1));
                    }
                }
                if (currentcelltemperature > highcelltemperaturethreshold)
                {
                    CellTemperatureHigh = true;
                    if (Inc_CellTemperatureDetail == true)
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.CellTemperatureTrend, FloatRecordDateTime, (cellnumber + 1));
                    }
                }


            }

            // If both low and high were seen among the cells, the status is PS_LOWHIGH; otherwise
            // it is whichever one was seen, else PS_NORMAL. PS_NORMAL is also the result when the
            // query returns no rows.
            if (CellVoltageLow == true && CellVoltageHigh == true)
            {
                CellVoltageStatus = Parameter_Status.PS_LOWHIGH;
            }
            else
                if (CellVoltageLow == true)
                {
                    CellVoltageStatus = Parameter_Status.PS_LOW;
                }
                else
                    if (CellVoltageHigh == true)
                    {
                        CellVoltageStatus = Parameter_Status.PS_HIGH;
                    }
                    else
                    {
                        CellVoltageStatus = Parameter_Status.PS_NORMAL;
                    }


            if (CellTemperatureLow == true && CellTemperatureHigh == true)
            {
                CellTemperatureStatus = Parameter_Status.PS_LOWHIGH;
            }
            else
                if (CellTemperatureLow == true)
                {
                    CellTemperatureStatus = Parameter_Status.PS_LOW;
                }
                else
                    if (CellTemperatureHigh == true)
                    {
                        CellTemperatureStatus = Parameter_Status.PS_HIGH;
                    }
                    else
                    {
                        CellTemperatureStatus = Parameter_Status.PS_NORMAL;
                    }

        }

        /// <summary>
        /// Resistance counterpart of GetFloatRecordStatus, using readings from StringHistoryCellRes
        /// at ResistanceRecordDateTime. Cell resistance gets a low/high status, and intercell
        /// resistance only a high one. The running values are again ref arguments seeded by the
        /// caller, and the connection must already be open.
        /// </summary>
        public void GetResistanceRecordStatus(int BatteryID, int StringID, ref DateTime ResistanceRecordDateTime, ref Parameter_Status CellResistanceStatus, 
                                                ref Parameter_Status InterCellResistanceStatus, ref double LowCellResistance, ref double HighCellResistance, 
                                                ref double HighInterCellResistance, bool Inc_CellResistanceDetail, bool Inc_InterCellResistanceDetail)
        {
            bool CellResistanceLow = false, CellResistanceHigh = false, InterCellResistanceHigh = false;

            string command = "SELECT     Reports_CellThresholds.*, StringHistoryCellRes.* FROM         Reports_CellThresholds INNER JOIN " +
                                                                "StringHistoryCellRes ON Reports_CellThresholds.CellNumber = StringHistoryCellRes.CellIndex AND " +
                                                                "Reports_CellThresholds.String_ID = StringHistoryCellRes.StringID WHERE     StringHistoryCellRes.RecordTime = ?" + 
                                                                " AND StringHistoryCellRes.StringID = " + StringID.ToString() + " order by Reports_CellThresholds.CellNumber";


            OleDbDataAdapter Adapter = new OleDbDataAdapter( command, ReportConnection );
            OleDbParameter recordTimeParam = new OleDbParameter("RecordTime", OleDbType.Date);
            recordTimeParam.Value = ResistanceRecordDateTime;
            Adapter.SelectCommand.Parameters.Add(recordTimeParam);
            DataSet ds = new DataSet();
            Adapter.Fill(ds);       
            DataTable table = ds.Tables[0];
            foreach( DataRow row in table.Rows )
            {
                int cellnumber = (int)row["CellIndex"];
                // Thresholds are unboxed as float and the readings as int, so InternalResistance
                // and IntercellResistance must be integer columns. The int readings are widened
                // when compared with the thresholds.
                double lowcellresistancethreshold = (float)row["LowResistanceThreshold"];
                double highcellresistancethreshold = (float)row["HighResistanceThreshold"];
                double highintercellresistancethreshold = (float)row["HighInterCellResistance"];

                int currentcellresistance = (int)row["InternalResistance"];
                int currentintercellresistance = (int)row["IntercellResistance"];

                // With readings of 310, 295 and 330 and seeds of 10000 and 0, LowCellResistance
                // ends at 295 and HighCellResistance at 330.
                LowCellResistance = Math.Min(LowCellResistance, (double)currentcellresistance);
                HighCellResistance = Math.Max(HighCellResistance, (double)currentcellresistance);

                HighInterCellResistance = Math.Max(HighInterCellResistance, (double)currentintercellresistance);


                // Strict comparisons, as for voltage; each out-of-range cell adds a trend row only
                // when Inc_CellResistanceDetail is set.
                if ( currentcellresistance < lowcellresistancethreshold )
                {
                    CellResistanceLow = true;
                    if (Inc_CellResistanceDetail == true)
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.CellResistanceTrend, ResistanceRecordDateTime, (cellnumber + 1));
                    }
                }
                if (currentcellresistance > highcellresistancethreshold)
                {
                    CellResistanceHigh = true;
                    if (Inc_CellResistanceDetail == true)
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.CellResistanceTrend, ResistanceRecordDateTime, (cellnumber + 1));
                    }
                }
                // Intercell resistance is tested only against its high threshold.
                if (currentintercellresistance > highintercellresistancethreshold)
                {
                    InterCellResistanceHigh = true;
                    if (Inc_InterCellResistanceDetail == true)
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.InterCellresistanceTrend, ResistanceRecordDateTime, (cellnumber + 1));
                    }
                }

            }

            if (CellResistanceLow == true && CellResistanceHigh == true)
            {
                CellResistanceStatus = Parameter_Status.PS_LOWHIGH;
            }
            else
                if (CellResistanceLow == true)
                {
                    CellResistanceStatus = Parameter_Status.PS_LOW;
                }
                else
                    if (CellResistanceHigh == true)
                    {
                        CellResistanceStatus = Parameter_Status.PS_HIGH;
                    }
                    else
                    {
                        CellResistanceStatus = Parameter_Status.PS_NORMAL;
                    }

            // Intercell resistance can only end up High or Normal.
            if (InterCellResistanceHigh == true)
            {
                InterCellResistanceStatus = Parameter_Status.PS_HIGH;
            }
            else
            {
                InterCellResistanceStatus = Parameter_Status.PS_NORMAL;
            }
        }



        /// <summary>
        /// Gets a string from the enum state for reporting in the DB.
        /// </summary>
        /// <param name="ParameterStatus"></param>
        /// <returns></returns>
        string GetParameterstatusName(Parameter_Status ParameterStatus)
        {
            string strStatusName;

            // Maps each status to its report text. PS_UNKNOWNED, and any value outside the enum,
            // fall through to "Unknowned".
            if( ParameterStatus == Parameter_Status.PS_NORMAL)
            {
                strStatusName = "Normal";
            }
            else
            if (ParameterStatus == Parameter_Status.PS_HIGH)
            {
                strStatusName =  "High";
            }
            else
            if (ParameterStatus == Parameter_Status.PS_LOW)
            {
                strStatusName =  "Low";
            }
            else
            if (ParameterStatus == Parameter_Status.PS_LOWHIGH)
            {
                strStatusName =  "Low/High";
            }
            else
            {
                strStatusName = "Unknowned";            
            }

            return strStatusName;
        }

        /// <summary>
        /// adds a record to the Parameter status database that indicates the parameter
        /// state for a specific parameter.
        /// </summary>
        /// <param name="ParameterName">The parameter name, not the paramater value.</param>
        /// <param name="ParameterStatus">Holds the state of the paramter aka low,  high, low/high normal.</param>
        void AddParameterStatus( int BatteryID, int StringID, string ParameterName, Parameter_Status ParameterStatus, DateTime RecordTime, 
                                 string ValueName, string ParameterValues)
        {
            // Each status row takes the next DetailID, so rows keep the order in which the build
            // methods add them: string parameters first, then cell ones. The connection must
            // already be open.
            string command = "INSERT INTO Reports_ParameterStatus ( BatteryID, StringID, ParameterName, ParameterStatus, RecordTime, ValueName, ParameterValues, DetailID ) VALUES( @BatteryID, @StringID, @ParameterName, @ParameterStatus, @RecordTime, @ValueName, @ParameterValues, @DetailID )";
            OleDbCommand ParameterStatusInsert = new OleDbCommand(command, ReportConnection);

            ParameterStatusInsert.Parameters.Add(new OleDbParameter("BatteryID", BatteryID));
            ParameterStatusInsert.Parameters.Add(new OleDbParameter("StringID", StringID));
            ParameterStatusInsert.Parameters.Add(new OleDbParameter("ParameterName", ParameterName));
            // The status is stored as text, for example PS_LOWHIGH as "Low/High".
            ParameterStatusInsert.Parameters.Add(new OleDbParameter("ParameterStatus", GetParameterstatusName(ParameterStatus)));
            ParameterStatusInsert.Parameters.Add(new OleDbParameter("RecordTime", RecordTime));
            ParameterStatusInsert.Parameters.Add(new OleDbParameter("ValueName", ValueName));
            ParameterStatusInsert.Parameters.Add(new OleDbParameter("ParameterValues", ParameterValues));
            // Post-increment: this row gets the current value, and the field moves on by one.
            ParameterStatusInsert.Parameters.Add(new OleDbParameter("DetailID", DetailID++));
            ParameterStatusInsert.ExecuteNonQuery();

        }


        /// <summary>
        /// Reads the newest StringHistoryRecords row of the string and compares each included
        /// parameter with the string's alarm thresholds. For each one it writes a status row, and a
        /// trend row with cell number 1 when the matching detail flag is set and the status is not
        /// Normal. With no history rows, nothing is written.
        /// </summary>
        private void BuildStringParameterStatus( int BatteryID, int StringID, bool Inc_OverallVoltage, bool Inc_AmbientTemperature, 
                                                        bool Inc_FloatCurrent, bool Inc_RippleCurrent, bool Inc_OverallVoltageDetail, 
                                                        bool Inc_AmbientTemperatureDetail, bool Inc_FloatCurrentDetail, bool Inc_RippleCurrentDetail,
                                                        bool Inc_StringCurrent, bool IncStringCurrentDetail)
        {
            DateTime FloatRecordDateTime = new DateTime();

            StringBO stringBO = GetStringInfo(BatteryID, StringID);

            // StringID is concatenated into the SQL. All history rows are fetched newest first,
            // and only the first is used.
            string command = "SELECT StringHistoryRecords.*  FROM StringHistoryRecords Where StringID = " + (int)StringID 
                                + " order by RecordTime desc";


            OleDbDataAdapter Adapter = new OleDbDataAdapter(command, ReportConnection);
            DataSet ds = new DataSet();
            Adapter.Fill(ds);
            DataTable table = ds.Tables[0];
            if( table.Rows.Count > 0 )
            {
                DataRow row = table.Rows[0];

                // This row's time is stamped on every status and trend row written below.
                FloatRecordDateTime = (DateTime)row["RecordTime"];

                if (Inc_OverallVoltage == true)
                {
                    double currentoverallvoltage = (double)row["OverallVoltage"];
                    Parameter_Status status = Parameter_Status.PS_NORMAL;
                    // Low is tested first, so the else branch can only give High. With thresholds
                    // of 48.0 and 56.0, a reading of 47.5 V gives PS_LOW and the value text
                    // "47.5".
                    if (currentoverallvoltage < stringBO.AlarmData.BatteryStringOverallVoltageLowThreshold)
                    {
                        status = Parameter_Status.PS_LOW;
                    }
                    else
                        if( currentoverallvoltage > stringBO.AlarmData.BatteryStringOverallVoltageHighThreshold)
                            status = Parameter_Status.PS_HIGH;

                    // The "##0.0" format keeps one decimal, so 53.96 becomes "54.0".
                    AddParameterStatus( BatteryID, StringID, "Overall Voltage", status, FloatRecordDateTime, "Voltage", currentoverallvoltage.ToString( "##0.0"));
                    if (Inc_OverallVoltageDetail == true && status != Parameter_Status.PS_NORMAL)
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.OverAllVoltageTrend, FloatRecordDateTime, 1);
                    }
                }

                if (Inc_AmbientTemperature == true)
                {
                    //Must be done for both Ambient Temps
                    //Must Get the Temperature Here and Convert it if The user is Using Fahreneheit
                    //first Get the Temp in Celsius and then convert it if required.
                    double currentambienttemperature1 = BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature((double)row["AmbientTemperature1"], false);
                    double currentambienttemperature2 = BLayer.Misc.UserPreferences.Instance.GetConvertedTemperature((double)row["AmbientTemperature2"], false);

                    Parameter_Status status = Parameter_Status.PS_NORMAL;

                    // Each enable flag chooses, for its own side only, between the two per-sensor
                    // thresholds and the single global threshold used for both sensors.
                    bool lowIndividual = stringBO.AlarmData.LowAmbientTemperatureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled;
                    bool highIndividual = stringBO.AlarmData.HighAmbientTempratureIndividualThresholdEnable == EnumStringAlarmConfigState.Enabled;
                    double lowambient1 = lowIndividual ? (double)stringBO.AlarmData.LowAmbientTemperatureIndividualThreshold1 : (double)stringBO.AlarmData.LowAmbientTemperatureGlobalThreshold;
                    double lowambient2 = lowIndividual ? (double)stringBO.AlarmData.LowAmbientTemperatureIndividualThreshold2 : (double)stringBO.AlarmData.LowAmbientTemperatureGlobalThreshold;
                    double highambient1 = highIndividual ? (double)stringBO.AlarmData.HighAmbientTemperatureIndividualThreshold1 : (double)stringBO.AlarmData.HighAmbientTemperatureGlobalThreshold;
                    double highambient2 = highIndividual ? (double)stringBO.AlarmData.HighAmbientTemperatureIndividualThreshold2 : (double)stringBO.AlarmData.HighAmbientTemperatureGlobalThreshold;

                    // Compares against the individual or global thresholds, as chosen by the
                    // enable flags. Either sensor below its low value makes the status Low.
                    if( currentambienttemperature1 < lowambient1 || 
                        currentambienttemperature2 < lowambient2 )
                        {
                            // For example, sensor 1 at 15.0 below a low of 18.0 together with
                            // sensor 2 at 33.0 above a high of 30.0 gives PS_LOWHIGH. Sensor 1 low
                            // on its own gives PS_LOW.
                            status = Parameter_Status.PS_LOW;

                            if (currentambienttemperature1 > highambient1 ||
                                currentambienttemperature2 > highambient2)
                            
                            {
                                status = Parameter_Status.PS_LOWHIGH;
                            }
                        }
                        else
                            if( currentambienttemperature1 > highambient1 ||
                                currentambienttemperature2 > highambient2)
                            status = Parameter_Status.PS_HIGH;

                    // Both readings go into one text, for example "22.5 / 23.1".
                    string values = currentambienttemperature1.ToString("##0.0") + " / " + currentambienttemperature2.ToString("##0.0");

                    AddParameterStatus( BatteryID, StringID, "Ambient Temperature", status, FloatRecordDateTime, "Temp1 / Temp2", values);
                    if (Inc_AmbientTemperatureDetail == true && status != Parameter_Status.PS_NORMAL)
                    {
                        // The trend row uses AmbientTemperature1Trend whichever sensor was out of
                        // range.
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.AmbientTemperature1Trend, FloatRecordDateTime, 1);
                    }
                }

                if (Inc_FloatCurrent == true)
                {
                    double currentfloatcurrent = (double)row["FloatCurrent"];
                    Parameter_Status status = Parameter_Status.PS_NORMAL;
                    // Float current has both limits. The "###0" format below rounds to whole
                    // units, so 12.6 becomes "13".
                    if (currentfloatcurrent < stringBO.AlarmData.BatteryStringFloatCurrentLowThreshold)
                    {
                        status =  Parameter_Status.PS_LOW;
                    }
                    else
                    if (currentfloatcurrent > stringBO.AlarmData.BatteryStringFloatCurrentHighThreshold)
                            status = Parameter_Status.PS_HIGH;

                    AddParameterStatus(BatteryID, StringID, "Float Current", status, FloatRecordDateTime, "Float Current(ma)", currentfloatcurrent.ToString("###0"));
                    if (Inc_FloatCurrentDetail == true && status != Parameter_Status.PS_NORMAL)
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.FloatCurrentTrend, FloatRecordDateTime, 1);
                    }
                }

                if (Inc_RippleCurrent == true)
                {
                    double currentripplecurrent = (double)row["RippleCurrent"];
                    Parameter_Status status = Parameter_Status.PS_NORMAL;
                    // Ripple current and string current only have a high threshold, so each ends
                    // up High or Normal.
                    if (currentripplecurrent > stringBO.AlarmData.BatteryStringRippleCurrentHighThreshold)
                    {
                        status = Parameter_Status.PS_HIGH;
                    }
                    AddParameterStatus(BatteryID, StringID, "Ripple Current", status, FloatRecordDateTime, "Ripple Current (AmpsAC)", currentripplecurrent.ToString("###0"));
                    if (Inc_RippleCurrentDetail == true && status != Parameter_Status.PS_NORMAL)
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.RippleCurrentTrend, FloatRecordDateTime, 1);
                    }
                }

                if (Inc_StringCurrent == true)
                {
                    double currentstringcurrent = (double)row["StringCurrent"];
                    Parameter_Status status = Parameter_Status.PS_NORMAL;
                    if (currentstringcurrent > stringBO.AlarmData.BatteryStringCurrentHighThreshold)
                    {
                        status = Parameter_Status.PS_HIGH;
                    }
                    AddParameterStatus(BatteryID, StringID, "String Current", status, FloatRecordDateTime, "String Current (AmpsDC)", currentstringcurrent.ToString("###0"));
                    if (IncStringCurrentDetail == true && status != Parameter_Status.PS_NORMAL)
                    {
                        AddSummaryParmDetail(StringID, ReportForm.Report_Type.StringCurrentTrend, FloatRecordDateTime, 1);
                    }
                }
            }

        }

        /// <summary>
        /// Computes the cell-level statuses. It finds the newest float and resistance record times,
        /// evaluates every cell at those times against Reports_CellThresholds, and writes one
        /// status row per included parameter with the lowest and highest readings as text. The
        /// connection must already be open.
        /// </summary>
        private void BuildCellSummaryParameterStatus(int BatteryID, int StringID, bool Inc_CellVoltage, bool Inc_CellTemperature, bool Inc_CellResistance, bool Inc_IntertierResistance,
                                                      bool Inc_InterCellResistance, bool Inc_CellVoltageDetail, bool Inc_CellTemperatureDetail, bool Inc_CellResistanceDetail,
                                                       bool Inc_IntertierResistanceDetail, bool Inc_InterCellResistanceDetail)
        {
            Parameter_Status CellVoltageStatus = Parameter_Status.PS_UNKNOWNED;
            Parameter_Status CellTemperatureStatus = Parameter_Status.PS_UNKNOWNED;

            // Seeds for the running minimum and maximum. The first cell's reading replaces both,
            // unless it is above 10000 or below 0.
            double LowCellVoltage = 10000, HighCellVoltage = 0, LowCellTemperature = 10000, HighCellTemperature = 0;

            DateTime FloatRecordDateTime = new DateTime();

            // When the string has no float record, the time stays new DateTime() and no rows match
            // it. The status then comes back PS_NORMAL, and the seeds 10000 and 0 are what get
            // reported.
            GetFloatRecordDateTime(BatteryID, StringID, ref FloatRecordDateTime, ReportConnection);
            GetFloatRecordStatus(BatteryID, StringID, ref FloatRecordDateTime, ref CellVoltageStatus, ref CellTemperatureStatus, ref LowCellVoltage, ref HighCellVoltage, ref LowCellTemperature, ref HighCellTemperature, Inc_CellVoltageDetail, Inc_CellTemperatureDetail);


            //build the range value string for the report detail
            if (Inc_CellVoltage == true)
            {
                // Voltages use three decimals, for example "2.180 / 2.250".
                string value = LowCellVoltage.ToString("#0.000") + " / " + HighCellVoltage.ToString("#0.000");

                AddParameterStatus(BatteryID, StringID, "Cell Voltage", CellVoltageStatus, FloatRecordDateTime, "Low/High Voltage", value);
            }

            //build the range value string for the report detail
            if (Inc_CellTemperature == true)
            {
                // Temperatures use one decimal, in the unit GetConvertedTemperature returned.
                string value = LowCellTemperature.ToString("##0.0") + " / " + HighCellTemperature.ToString("##0.0");

                AddParameterStatus(BatteryID, StringID, "Cell Temperature", CellTemperatureStatus, FloatRecordDateTime, "Low/High Temperature", value);
            }

            Parameter_Status CellResistanceStatus = Parameter_Status.PS_UNKNOWNED;
            Parameter_Status InterCellResistanceStatus = Parameter_Status.PS_UNKNOWNED;

            double LowCellResistance = 10000, HighCellResistance = 0, HighInterCellResistance = 0;

            DateTime ResistanceRecordDateTime = new DateTime();

            // Same pattern for resistance: with no record, the statuses come back PS_NORMAL and
            // the seeds are reported.
            GetResistanceRecordDateTime(BatteryID, StringID, ref ResistanceRecordDateTime, ReportConnection);
            GetResistanceRecordStatus(BatteryID, StringID, ref ResistanceRecordDateTime, ref CellResistanceStatus, ref InterCellResistanceStatus, ref LowCellResistance,
                                                ref HighCellResistance, ref HighInterCellResistance, Inc_CellResistanceDetail, Inc_InterCellResistanceDetail);

            if (Inc_CellResistance == true)
            {
                // Whole numbers, for example "295 / 330".
                string value = LowCellResistance.ToString("###0") + " / " + HighCellResistance.ToString("###0");
                
                AddParameterStatus(BatteryID, StringID, "Cell Resistance", CellResistanceStatus, ResistanceRecordDateTime, "Low/High Resistance", value);
            }
            if (Inc_InterCellResistance == true)
            {
                AddParameterStatus(BatteryID, StringID, "Intercell Resistance", InterCellResistanceStatus, ResistanceRecordDateTime, "High Resistance", HighInterCellResistance.ToString("###0"));
            }
        }

        /// <summary>
        /// Rebuilds the parameter summary for one string. It resets DetailID, clears the
        /// cell-threshold and trend-detail tables, rewrites cell thresholds from the stored alarm
        /// settings, and then adds string-level status rows followed by cell-level ones.
        /// Reports_ParameterStatus is not cleared here; DeleteAllReportTableData, run by
        /// FillReportTables, clears it.
        /// </summary>
        public void BuildSummaryParameterStatus( int BatteryID, int StringID, bool Inc_OverallVoltage, bool Inc_AmbientTemperature, bool Inc_FloatCurrent, bool Inc_RippleCurrent, 
                                                 bool Inc_CellVoltage, bool Inc_CellTemperature, bool Inc_CellResistance, bool Inc_IntertierResistance,
                                                  bool Inc_InterCellResistance, bool Inc_OverallVoltageDetail, bool Inc_AmbientTemperatureDetail, bool Inc_FloatCurrentDetail, bool Inc_RippleCurrentDetail, 
                                                  bool Inc_CellVoltageDetail, bool Inc_CellTemperatureDetail, bool Inc_CellResistanceDetail,
                                                  bool Inc_IntertierResistanceDetail, bool Inc_InterCellResistanceDetail, bool Inc_StringVoltage, bool Inc_StringVoltageDetail)
{
            // Restarts the numbering, so the first status row of this run gets DetailID 1.
            DetailID = 1;
            // Each of these three calls opens and closes the connection itself, so it is closed
            // again when the Open below runs.
            DeleteCellThresholdsTable();
            DeleteStringDetailDates();
 
            // Not overriding, so the zero low and high values are not used on that path.
            FillCellThresholdTable(BatteryID, StringID, false, 0, 0);

            // Opened once for both build calls, which depend on an open connection, and closed
            // after them.
            ReportConnection.Open();



            // String-level rows are added before cell-level rows, which fixes their DetailID
            // order.
            BuildStringParameterStatus(BatteryID, StringID, Inc_OverallVoltage, Inc_AmbientTemperature, Inc_FloatCurrent, Inc_RippleCurrent, Inc_OverallVoltageDetail,
                                                                Inc_AmbientTemperatureDetail, Inc_FloatCurrentDetail, Inc_RippleCurrentDetail, Inc_StringVoltage, Inc_StringVoltageDetail);

            BuildCellSummaryParameterStatus(BatteryID, StringID, Inc_CellVoltage, Inc_CellTemperature, Inc_CellResistance, Inc_IntertierResistance,
                                                  Inc_InterCellResistance, Inc_CellVoltageDetail, Inc_CellTemperatureDetail, Inc_CellResistanceDetail,
                                                  Inc_IntertierResistanceDetail, Inc_InterCellResistanceDetail);
            ReportConnection.Close();

        }
    }
}
