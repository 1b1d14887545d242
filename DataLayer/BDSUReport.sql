-- Schema of the program's database, BDSUReport.mdb. The build makes the file from this script (a SQLite
-- file; the Jet engine's stand-in, stubs/JetOleDb, runs the code's Jet SQL on it) and puts it beside the
-- output of every project that references DataLayer.
-- Declared types give the .NET types that the readers expect: INT Int32, SMALLINT Int16, DOUBLE Double,
-- REAL Single, DATETIME DateTime, BOOLEAN Boolean, VARCHAR/TEXT String.

-- ===== history downloaded from the monitor =====
CREATE TABLE StringHistoryRecords (BatteryID INT NOT NULL, StringID INT NOT NULL, RecordTime DATETIME NOT NULL,
  OverallVoltage DOUBLE, StringCurrent DOUBLE, FloatCurrent DOUBLE, RippleCurrent DOUBLE,
  AmbientTemperature1 DOUBLE, AmbientTemperature2 DOUBLE);
CREATE INDEX ix_StringHistoryRecords ON StringHistoryRecords (BatteryID, StringID, RecordTime);
CREATE TABLE StringHistoryCellData (BatteryID INT NOT NULL, StringID INT NOT NULL, RecordTime DATETIME NOT NULL,
  CellIndex INT NOT NULL, CellVoltage DOUBLE, CellTemperature DOUBLE);
CREATE INDEX ix_StringHistoryCellData ON StringHistoryCellData (BatteryID, StringID, RecordTime, CellIndex);
CREATE TABLE StringHistoryCellRes (BatteryID INT NOT NULL, StringID INT NOT NULL, RecordTime DATETIME NOT NULL,
  CellIndex INT NOT NULL, InternalResistance INT, IntercellResistance INT);
CREATE INDEX ix_StringHistoryCellRes ON StringHistoryCellRes (BatteryID, StringID, RecordTime, CellIndex);
CREATE TABLE StringHistoryIntertierRes (BatteryID INT NOT NULL, StringID INT NOT NULL, RecordTime DATETIME NOT NULL,
  ITIndex INT NOT NULL, IntertierResistance INT);
CREATE TABLE StringHistoryAlarms (eventBitField INT, eventTime DATETIME, BatteryID INT, StringID INT, CellNumber INT,
  eventIdentifier INT, eventStateType INT, eventpeakValue INT, eventThreshold INT);
CREATE TABLE StringEventHistory (LinkerSerialNumber VARCHAR(30), BatteryID INT, StringID INT, CellNumber INT,
  eventBitField INT, eventIdentifier INT, eventStateType INT, eventTime DATETIME, eventpeakValue REAL, eventThreshold REAL);

-- ===== discharges =====
CREATE TABLE StringDischargeSummary (DischargeID INT, LinkerSerialNumber VARCHAR(30), StartTime DATETIME, Duration INT,
  BatteryID INT, StringID INT, LowestOverallVoltage DOUBLE, HighestStringCurrent DOUBLE, LowestCellVoltage DOUBLE);
CREATE TABLE StringDischargeHistory (DischargeID INT, recordID INT, LinkerSerialNumber VARCHAR(30), BatteryID INT,
  StringID INT, measurementTime DATETIME, cellNumber INT, measuredType INT, measuredValue REAL);
CREATE INDEX ix_StringDischargeHistory ON StringDischargeHistory (DischargeID, measurementTime);
CREATE TABLE PlayBack_DischargeDetail (DetailID INT, CellNumber INT, CellVoltage REAL, CellTemperature REAL);
CREATE TABLE PlayBack_DischargeDetailsummary (DetailID INT, IntervalTime DATETIME, ActualTime DATETIME,
  OverAllVoltage REAL, StringCurrent REAL, Power REAL, AmbientTemp1 REAL, AmbientTemp2 REAL);

-- ===== start-up (commissioning) wizard and alarm settings =====
CREATE TABLE Startup_SAMValidation (LinkerSerialNumber VARCHAR(30) NOT NULL, SAM_NODE_ID SMALLINT NOT NULL,
  SAMSeqNumber VARCHAR(2), TagID VARCHAR(30),
  StringCurrentTransRatio VARCHAR(8), RippleCurrentTransRatio VARCHAR(8), FloatCurrentTransRatio VARCHAR(8),
  StringCurrentTransRatioUser VARCHAR(8), RippleCurrentTransRatioUser VARCHAR(8), FloatCurrentTransRatioUser VARCHAR(8),
  StringCurrent VARCHAR(8), RippleCurrent VARCHAR(8), FloatCurrent VARCHAR(8), AmbientTemperature1 VARCHAR(8), AmbientTemperature2 VARCHAR(8),
  StringCurrentUser VARCHAR(8), RippleCurrentUser VARCHAR(8), FloatCurrentUser VARCHAR(8), AmbientTemperature1User VARCHAR(8), AmbientTemperature2User VARCHAR(8),
  StringCurrentFlg VARCHAR(2), RippleCurrentFlg VARCHAR(2), FloatCurrentFlg VARCHAR(2), AmbientTemperature1Flg VARCHAR(2), AmbientTemperature2Flg VARCHAR(2),
  RowUpdUser VARCHAR(40), RowUpdDateTime DATETIME,
  PRIMARY KEY (LinkerSerialNumber, SAM_NODE_ID));
CREATE TABLE Startup_BAMValidation (LinkerSerialNumber VARCHAR(30) NOT NULL, BAM_NODE_ID SMALLINT NOT NULL, BAMSeqNumber SMALLINT,
  TagID VARCHAR(30), MonitoredPointFrom SMALLINT, MonitoredPointTo SMALLINT, TotalCellCount SMALLINT, NominalVoltage DOUBLE,
  MonitoredPointFlg SMALLINT, TotalCellCountFlg SMALLINT, NominalVoltageFlg SMALLINT, ReadingsFlg SMALLINT,
  ResistanceTestResults VARCHAR(50), ResistanceTestFlg SMALLINT, RowUpdUser VARCHAR(40), RowUpdDateTime DATETIME,
  PRIMARY KEY (LinkerSerialNumber, BAM_NODE_ID));
CREATE TABLE Startup_BAMValidationCellDetail (LinkerSerialNumber VARCHAR(30) NOT NULL, BAM_NODE_ID SMALLINT NOT NULL,
  ReadingType VARCHAR(5) NOT NULL, CellID SMALLINT NOT NULL, CellNum SMALLINT, ReadingFromDevice DOUBLE, ReadingFromUser DOUBLE,
  ReadingFlg SMALLINT, IsSelectedInValidation BOOLEAN, RowUpdUser VARCHAR(40), RowUpdDateTime DATETIME,
  PRIMARY KEY (LinkerSerialNumber, BAM_NODE_ID, ReadingType, CellID));
CREATE TABLE Settings_AlarmFilters (LinkerSerialNumber VARCHAR(30) NOT NULL, BatteryID SMALLINT NOT NULL, StringID SMALLINT NOT NULL,
  AnalysisPeriod SMALLINT, DateRangeFrom DATETIME, DateRangeTo DATETIME, SelectedAlarms TEXT,
  RowUpdUser VARCHAR(40), RowUpdDateTime DATETIME, PRIMARY KEY (LinkerSerialNumber, BatteryID, StringID));
-- Only emptied by DataTableMethods; the code shows none of their columns.
CREATE TABLE Startup_CheckOffList (ID INTEGER PRIMARY KEY);
CREATE TABLE Startup_StringValidation (ID INTEGER PRIMARY KEY);
CREATE TABLE Startup_EquipmentOwner (ID INTEGER PRIMARY KEY);
CREATE TABLE BAM (ID INTEGER PRIMARY KEY);
CREATE TABLE SAM (ID INTEGER PRIMARY KEY);
CREATE TABLE Cell_Violations (ID INTEGER PRIMARY KEY);

-- ===== report tables (BDSUReportGenerator) =====
CREATE TABLE Reports_CustomerInfo (Customer_ID SMALLINT, Name TEXT, Address TEXT, City TEXT, State TEXT, Zip TEXT, Contact TEXT,
  PhoneNumber TEXT, PhoneExt TEXT, CellNumber TEXT, FaxNumber TEXT, Email TEXT);
CREATE TABLE Reports_LocationInfo (Location_ID SMALLINT, Customer_ID INT, Name TEXT, Address TEXT, City TEXT, State TEXT, Zip TEXT,
  Contact TEXT, PhoneNumber TEXT, PhoneExt TEXT, CellNumber TEXT, FaxNumber TEXT, Email TEXT);
CREATE TABLE Reports_BatteryInfo (Battery_ID INT, Location_ID INT, Name TEXT, Rating INT);
CREATE TABLE Reports_StringInfo (Battery_ID INT, String_ID SMALLINT, Name TEXT, ModelNumber TEXT, Manufacture TEXT,
  InstallationDate DATETIME, Rating INT);
CREATE TABLE Reports_OptionalParmsThresholds (String_ID INT, LowOverallVoltage REAL, HighOverallVoltage REAL,
  HighStringCurrent REAL, LowFloatCurrent REAL, HighFloatCurrent REAL, HighRippleCurrent REAL,
  LowAmbientTemperature1 REAL, HighAmbientTemperature1 REAL, LowAmbientTemperature2 REAL, HighAmbientTemperature2 REAL,
  LowDummy REAL DEFAULT 0);
CREATE TABLE Reports_CellThresholds (String_ID INT, CellNumber INT, LowVoltageThreshold REAL, HighVoltageThreshold REAL,
  LowResistancethreshold REAL, HighResistanceThreshold REAL, HighInterCellResistance REAL,
  LowTemperatureThreshold REAL, HighTemperatureThreshold REAL, LowDummy REAL DEFAULT 0);
CREATE TABLE Reports_CVStringDetailDates (DetailID INTEGER PRIMARY KEY, String_ID INT, DetailDate DATETIME, ReportType INT,
  TrendCellNumber INT, OverRideThresholds INT DEFAULT 0, GlobalLowThreshold INT DEFAULT 0, GlobalHighThreshold INT DEFAULT 0,
  OverRideGraphScaling INT DEFAULT 0, MaxGraphScaling DOUBLE DEFAULT 0, MinGraphScaling DOUBLE DEFAULT 0);
CREATE TABLE Reports_GraphLayout (BatteryID INT, StringID INT, GraphDetailNumber INT, StartingCellNumber INT, EndingCellNumber INT);
CREATE TABLE Reports_ParameterStatus (BatteryID INT, StringID INT, ParameterName TEXT, ParameterStatus TEXT, RecordTime DATETIME,
  ValueName TEXT, ParameterValues TEXT, DetailID INT);
CREATE TABLE Reports_Headers (CustomHeader1 TEXT, CustomType INT);
CREATE TABLE Reports_DischargeInterval (BatteryID INT, StringID INT, DischargeIndex INT, DischargePercent REAL,
  IntervalStartTime DATETIME, IntervalEndTime DATETIME, Hits INT, CumulativeTime DATETIME);
CREATE TABLE Reports_DischargeSummary (CellNumber INT, floatVoltage DOUBLE, Resistance DOUBLE, StartVoltage REAL, EndVoltage REAL);
CREATE TABLE Reports_DischargeDetailsummary (DetailID INT, IntervalTime DATETIME, OverAllVoltage REAL, StringCurrent REAL, Power REAL);
CREATE TABLE Reports_DischargeDetail (DetailID INT, CellNumber INT, CellVoltage REAL);
CREATE TABLE Cell_Voltage_Violations (String_ID INT, CellNumber INT, RecordTime DATETIME);
-- The discharge-time intervals of the summary report (SummarySetup lists them, the user ticks which
-- count). Only the time of day of each bound is read; Jet keeps a time of day on 1899-12-30.
CREATE TABLE Report_SummaryDischargeTime (DetailID INT PRIMARY KEY, DischargeTimeIntervalLower DATETIME,
  DischargeTimeIntervalUpper DATETIME, Active BOOLEAN);
INSERT INTO Report_SummaryDischargeTime VALUES (1, '1899-12-30 00:00:00', '1899-12-30 00:01:00', 1);
INSERT INTO Report_SummaryDischargeTime VALUES (2, '1899-12-30 00:01:00', '1899-12-30 00:05:00', 1);
INSERT INTO Report_SummaryDischargeTime VALUES (3, '1899-12-30 00:05:00', '1899-12-30 00:15:00', 1);
INSERT INTO Report_SummaryDischargeTime VALUES (4, '1899-12-30 00:15:00', '1899-12-30 00:30:00', 1);
INSERT INTO Report_SummaryDischargeTime VALUES (5, '1899-12-30 00:30:00', '1899-12-30 01:00:00', 1);
INSERT INTO Report_SummaryDischargeTime VALUES (6, '1899-12-30 01:00:00', '1899-12-30 02:00:00', 1);
INSERT INTO Report_SummaryDischargeTime VALUES (7, '1899-12-30 02:00:00', '1899-12-30 04:00:00', 1);
INSERT INTO Report_SummaryDischargeTime VALUES (8, '1899-12-30 04:00:00', '1899-12-30 23:59:59', 1);
