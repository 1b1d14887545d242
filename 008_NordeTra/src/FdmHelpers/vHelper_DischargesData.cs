namespace NordeTra.FdmHelpers
{
    using System;
    using System.Runtime.InteropServices;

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
