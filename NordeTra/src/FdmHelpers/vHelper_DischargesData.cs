namespace NordeTra.FdmHelpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// What one discharge history point measures. The bits are those of
    /// BLayer.VOW.Entities.EnumDischargeMeasType, into which the controller copies the points.
    /// Whole-string points carry cell number 0xFFFF; ambient temperatures carry cell 1 or 2.
    /// </summary>
    public enum EnumDischargeMeasType
    {
        Voltage = 0x01,
        Temperature = 0x02,
        OverAllVoltage = 0x04,
        SetCurrent = 0x08,
        BoardTemperature = 0x10,
        InterTierVoltage = 0x20,
        InterCellVoltage = 0x40,
        DischargeWholeStrEndCurr = 0x80,
        OTC = 0x100,
        ESP = 0x200
    }

    /// <summary>
    /// Plain holder for one discharge summary, with no validation on any setter.
    /// </summary>
    public class DischargesSummaryData
    {
        DateTime _startTime;
        int _durationTime;
        TimeSpan _durationTimeSpan;
        UInt16 _dischargeID;
        String _linkerSerialNumber;
        UInt16 _batteryID;
        UInt16 _stringID;
        float _stringLowestOverallVoltage;
        float _highestStringCurrent;
        float _lowestCellVoltage;

        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        /// <summary>
        /// Duration in seconds, as DurationTimeSpan interprets it.
        /// </summary>
        public int DurationTime
        {
            get { return _durationTime; }
            set { _durationTime = value; }
        }
        /// <summary>
        /// Rebuilt on every read: 3725 gives 01:02:05. A negative value gives a negative span.
        /// </summary>
        public TimeSpan DurationTimeSpan
        {
            get
            {
                _durationTimeSpan = new TimeSpan(0, 0, 0, (int)_durationTime, 0);
                return _durationTimeSpan;
            }
        }

        public String LinkerSerialNumber
        {
            get { return _linkerSerialNumber; }
            set { _linkerSerialNumber = value; }
        }

        public UInt16 DischargeID
        {
            get { return _dischargeID; }
            set { _dischargeID = value; }
        }

        public UInt16 BatteryID
        {
            get { return _batteryID; }
            set { _batteryID = value; }
        }
        public UInt16 StringID
        {
            get { return _stringID; }
            set { _stringID = value; }
        }
        public float StringLowestOverallVoltage
        {
            get { return _stringLowestOverallVoltage; }
            set { _stringLowestOverallVoltage = value; }
        }
        public float HighestStringCurrent
        {
            get { return _highestStringCurrent; }
            set { _highestStringCurrent = value; }
        }
        public float LowestCellVoltage
        {
            get { return _lowestCellVoltage; }
            set { _lowestCellVoltage = value; }
        }
        // Empty constructor, define as you need dynamically.
        public DischargesSummaryData()
        {
        }

        
    }
    /// <summary>
    /// One measured value of MeasuredType per record, for a cell, discharge and linker.
    /// </summary>
    public class DischargeHistoryFileData
    {

        DateTime _measurementTime;
        UInt16 _dischargeID;
        String _linkerSerialNumber;
        UInt16 _CellNumber;
        EnumDischargeMeasType _measuredType;
        float _measuredValue;

        public DateTime MeasurementTime
        {
            get { return _measurementTime; }
            set { _measurementTime = value; }
        }
        public UInt16 DischargeID
        {
            get { return _dischargeID; }
            set { _dischargeID = value; }
        }

        public String LinkerSerialNumber
        {
            get { return _linkerSerialNumber; }
            set { _linkerSerialNumber = value; }
        }
        public UInt16 CellNumber
        {
            get { return _CellNumber; }
            set { _CellNumber = value; }
        }
        public EnumDischargeMeasType MeasuredType
        {
            get { return _measuredType; }
            set { _measuredType = value; }
        }
        public float MeasuredValue
        {
            get { return _measuredValue; }
            set { _measuredValue = value; }
        }
        public DischargeHistoryFileData()
        {
        }
    }

    /// <summary>
    /// _StringCurrentNorm is set by neither the constructor nor SetNormalizations, so it keeps the
    /// int default of 0.
    /// </summary>
    public class vHelper_DischargesData : IDisposable
    {

        int _OvNorm;
        int _ScNorm;
        int _CellVNorm;
        int _CellTempNorm;
        int _InterCellVoltageNorm;
        int _StringAmbTempNorm;
        int _StringCurrentNorm;
        int _IntertierVoltNorm;

        

        public vHelper_DischargesData()
        {
            _OvNorm = 0;
            _ScNorm = 0;
            _CellVNorm = 0;
            _CellTempNorm = 0;
            _InterCellVoltageNorm = 0;
            _StringAmbTempNorm = 0;
            _IntertierVoltNorm = 0;
        }

        /// <summary>
        /// All arguments are int, so swapping two of them still compiles. StringAmbTemp is stored
        /// in _StringAmbTempNorm.
        /// </summary>
        public void SetNormalizations( int OvNorm, 
                                       int ScNorm,
                                       int CellVNorm,
                                       int CellTempNorm,
                                       int InterCellVoltageNorm,
                                       int StringAmbTemp,
                                       int IntertierVoltNorm)
        {
            _OvNorm = OvNorm;
            _ScNorm = ScNorm;
            _CellVNorm = CellVNorm;
            _CellTempNorm = CellTempNorm;
            _InterCellVoltageNorm = InterCellVoltageNorm;
            _StringAmbTempNorm = StringAmbTemp;
            _IntertierVoltNorm = IntertierVoltNorm;
        }

        /// <summary>
        /// This class holds no native memory, so there is nothing to release.
        /// </summary>
        void ReleaseData()
        {
            
            
        }


        /// <summary>
        /// Output follows the pattern yyyy-MM-dd HH:mm:ss with zero padding and a 24-hour clock.
        /// The ':' in a custom format is the culture's time separator, so it can differ by culture.
        /// </summary>
        public string FormatTime(System.DateTime time)
        {
            object[] array = new object[4];

            string text = null;
            array = new object[4];
            array[0] = time.Year;
            array[1] = time.Month;
            array[2] = time.Day;
            array[3] = time;
            text = string.Format("{0:0000}-{1:00}-{2:00} {3:HH:mm:ss}", array);
            string result = text;
            return result;
            
        }

        /// <summary>
        /// Reads the discharge summary file (dischrg.sum). Each 20-byte record holds the start
        /// time and the duration in seconds (two words each, low first), then the discharge,
        /// battery and string IDs, the lowest overall voltage, the highest string current and the
        /// lowest cell voltage, scaled by 10^-resolution (current and cell voltage signed). The
        /// last argument is passed by the caller with no meaning shown in the code; it changes
        /// nothing here.
        /// </summary>
        public List<DischargesSummaryData> ReadAll_SummaryData(string filename, bool bFlag)
        {
            List<DischargesSummaryData> SummaryData = new List<DischargesSummaryData>();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(filename)))
            {
                while (reader.BaseStream.Length - reader.BaseStream.Position >= 20)
                {
                    DischargesSummaryData data = new DischargesSummaryData();
                    UInt16 LowWord = reader.ReadUInt16();
                    data.StartTime = vUnixDateTime.ConvertFromUnixDateTime(LowWord, reader.ReadUInt16());
                    data.DurationTime = (int)reader.ReadUInt32();
                    data.DischargeID = reader.ReadUInt16();
                    data.BatteryID = reader.ReadUInt16();
                    data.StringID = reader.ReadUInt16();
                    data.StringLowestOverallVoltage = reader.ReadUInt16() * Normalization(_OvNorm);
                    data.HighestStringCurrent = reader.ReadInt16() * Normalization(_ScNorm);
                    data.LowestCellVoltage = reader.ReadInt16() * Normalization(_CellVNorm);
                    SummaryData.Add(data);
                }
            }
            return SummaryData;
        }

        /// <summary>
        /// Reads the discharge history file (dischrg.his). Each 12-byte record holds the
        /// measurement time (two words, low first), the discharge ID, the cell number, the
        /// measured type and the raw value, which is scaled by the resolution of its type (cell
        /// voltage and string current signed). The last argument is passed by the caller with no
        /// meaning shown in the code; it changes nothing here.
        /// </summary>
        public List<DischargeHistoryFileData> ReadAll_DischargeHistoryFileData(string filename, bool bFlag)
        {
            List<DischargeHistoryFileData> DataPoints = new List<DischargeHistoryFileData>();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(filename)))
            {
                while (reader.BaseStream.Length - reader.BaseStream.Position >= 12)
                {
                    DischargeHistoryFileData data = new DischargeHistoryFileData();
                    UInt16 LowWord = reader.ReadUInt16();
                    data.MeasurementTime = vUnixDateTime.ConvertFromUnixDateTime(LowWord, reader.ReadUInt16());
                    data.DischargeID = reader.ReadUInt16();
                    data.CellNumber = reader.ReadUInt16();
                    data.MeasuredType = (EnumDischargeMeasType)reader.ReadUInt16();
                    UInt16 raw = reader.ReadUInt16();
                    switch (data.MeasuredType)
                    {
                        case EnumDischargeMeasType.Voltage:
                            data.MeasuredValue = (Int16)raw * Normalization(_CellVNorm);
                            break;
                        case EnumDischargeMeasType.Temperature:
                            data.MeasuredValue = raw * Normalization(_CellTempNorm);
                            break;
                        case EnumDischargeMeasType.OverAllVoltage:
                            data.MeasuredValue = raw * Normalization(_OvNorm);
                            break;
                        case EnumDischargeMeasType.SetCurrent:
                        case EnumDischargeMeasType.DischargeWholeStrEndCurr:
                            data.MeasuredValue = (Int16)raw * Normalization(_ScNorm);
                            break;
                        case EnumDischargeMeasType.BoardTemperature:
                            data.MeasuredValue = raw * Normalization(_StringAmbTempNorm);
                            break;
                        case EnumDischargeMeasType.InterTierVoltage:
                            data.MeasuredValue = raw * Normalization(_IntertierVoltNorm);
                            break;
                        case EnumDischargeMeasType.InterCellVoltage:
                            data.MeasuredValue = raw * Normalization(_InterCellVoltageNorm);
                            break;
                        default:
                            data.MeasuredValue = raw;
                            break;
                    }
                    DataPoints.Add(data);
                }
            }
            return DataPoints;
        }

        /// <summary>
        /// The factor for a resolution: 2 gives 0.01.
        /// </summary>
        static float Normalization(int resolution)
        {
            return (float)Math.Pow(10.0, -resolution);
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool f)
        {
            if (f)
            {
                this.ReleaseData();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
