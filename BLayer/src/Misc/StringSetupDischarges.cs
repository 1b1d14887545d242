using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace BLayer.Misc
{
    /// <summary>
    /// Contains thresholds for String Setups.
    /// </summary>
    [Serializable()]
    public class StringSetupDischarges
    {
        #region ThresholdAccessers
        /// <summary>
        /// Holder class for standard thresholds used in discharges.
        /// </summary>
        [Serializable()]
        public struct ThresholdStruct
        {
            /// <summary>
            /// Name enum for differentiating the thresholds when in use.
            /// UI will override these indivudual names to their own names.
            /// </summary>
            public EnumDischargeName parameterName;
            /// <summary>
            /// Threshold Type Selection
            /// </summary>
            public EnumThresholdType ThresholdType;
            /// <summary>
            /// The Float value of the threshold.  If not used, leave value at 0.
            /// </summary>
            public float ValueFloat;
            /// <summary>
            /// The Integer value of the threshold.  If not used, leave value at 0.
            /// </summary>
            public float ValueInt;


            /// <summary>
            /// Used to Enable or Disable Discharge Thresholds inside Discharge Event.
            /// </summary>
            public bool bAlarmsEnable;
            /// <summary>
            /// Used to Report or not report Alarms in Discharge Event.
            /// </summary>
            public bool bReportEnable;

            /// <summary>
            /// Contact flags travel with the threshold. They start as false in the constructor.
            /// </summary>
            public bool bCriticalContact;
            public bool bMaintenanceContact;

            /// <summary>
            /// Default Constructor.
            /// </summary>
            /// <param name="name"></param>
            public ThresholdStruct(EnumDischargeName name)
            {
                // A struct constructor must assign every field. A new threshold starts unused:
                // type None, zero values, everything disabled.
                this.ThresholdType  = EnumThresholdType.None;
                this.ValueFloat     = 0;
                // ValueInt is declared as a float, so an integer threshold is stored and
                // serialized as a float.
                this.ValueInt       = 0;
                this.parameterName  = name;

                this.bAlarmsEnable = false;
                this.bReportEnable = false;

                this.bCriticalContact = false;
                this.bMaintenanceContact = false;
            }
        }

        /// <summary>
        /// Time-To-Go Accesser Class
        /// </summary>
        [Serializable()]
        public class TimeToGoClass
        {
            private float _PeukertNumber = 0;
            public TimeToGoClass()
            { }

            public float PeukertNumber
            {
                get { return _PeukertNumber; }
                set { _PeukertNumber = value; }
            }
        }

        [Serializable()]
        public class DevStorageThresholdsClass
        {
            private float _CellVoltageThreshold = 0;
            private float _OverallVoltageThreshold = 0;
            private float _StringCurrentThreshold = 0;
            public DevStorageThresholdsClass() { }

            public float CellVoltageThreshold
            {
                get { return _CellVoltageThreshold; }
                set { _CellVoltageThreshold = value; }
            }
            public float OverallVoltageThreshold
            {
                get { return _OverallVoltageThreshold; }
                set { _OverallVoltageThreshold = value; }
            }
            public float StringCurrentThreshold
            {
                get { return _StringCurrentThreshold; }
                set { _StringCurrentThreshold = value; }
            }
        }

        /// <summary>
        /// Discharge Accessor Class
        /// </summary>
        public class DischargeThresholdsClass
        {
            /// <summary>
            /// String Setup Discharge Events
            /// </summary>
            private Dictionary<EnumDischargeName, ThresholdStruct> _DischargeList = new Dictionary<EnumDischargeName, ThresholdStruct>();

            public DischargeThresholdsClass()
            {
                // Exactly one entry per EnumDischargeName is created here. SetDischargeThresholds
                // relies on this count, so a new enum member needs a matching line.
                _DischargeList.Add(EnumDischargeName.DischargeEvent, new ThresholdStruct(EnumDischargeName.DischargeEvent));
                _DischargeList.Add(EnumDischargeName.LowCellVoltage, new ThresholdStruct(EnumDischargeName.LowCellVoltage));
                _DischargeList.Add(EnumDischargeName.LowOverallVoltage, new ThresholdStruct(EnumDischargeName.LowOverallVoltage));
                _DischargeList.Add(EnumDischargeName.HighStringCurrent, new ThresholdStruct(EnumDischargeName.HighStringCurrent));
                _DischargeList.Add(EnumDischargeName.MaxDischargeTime, new ThresholdStruct(EnumDischargeName.MaxDischargeTime));
            }

            /// <summary>
            /// Gets the threshold array.
            /// </summary>
            /// <returns></returns>
            public ThresholdStruct[] GetDischargeThresholdArray()
            {
                // The copy is made in dictionary enumeration order. Because entries are only added
                // in the constructor, that order follows the order added here.
                ThresholdStruct[] thresholds = new ThresholdStruct[_DischargeList.Values.Count];
                // The returned array holds copies of the structs. Editing it has no effect until
                // it is passed back to a setter.
                _DischargeList.Values.CopyTo(thresholds, 0);
                return thresholds;
            }
            /// <summary>
            /// Gets the discharge threshold struct by type.
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public bool GetDischargeThreshold(EnumDischargeName name, out ThresholdStruct value)
            {
                // Returns false, with a default struct in value, only for a name that was never
                // added.
                bool bReturn = _DischargeList.TryGetValue(name, out value);
                return bReturn;
            }

            /// <summary>
            /// Sets the existing discharge threshold.
            /// </summary>
            /// <param name="name"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public bool SetDischargeThreshold(EnumDischargeName name, ThresholdStruct value)
            {
                bool retVal = true;
                try
                {
                    // The indexer adds a missing key instead of throwing. This returns false only
                    // if an exception escapes, and it can change the entry count that
                    // SetDischargeThresholds checks.
                    _DischargeList[name] = value;
                }
                catch
                {
                    retVal = false;
                }
                return retVal;
            }
            /// <summary>
            /// Sets all discharge thresholds given an array of values.
            /// </summary>
            /// <param name="values"></param>
            /// <returns></returns>
            public bool SetDischargeThresholds(ThresholdStruct[] values)
            {
                bool retVal = true;
                try
                {
                    /// Ensure the *length* of the array matches.
                    if(values.GetLength(0) != _DischargeList.Count)
                        throw new SystemException("SetDischargeThresholds - XML Loading count not equal.");

                    /// Load all values
                    for (int i = 0; i < values.GetLength(0); i++)
                    {
                        _DischargeList[values[i].parameterName] = values[i];
                    }
                }
                catch
                {
                    // Any failure, including a null array, is reported as false. Entries written
                    // before the failure stay written.
                    retVal = false;
                }

                return retVal;
            }
        }

        /// <summary>
        /// The class has no parameterless serialization support for its dictionary, so XML
        /// serialization skips it and round-trips the thresholds through ThresholdArray.
        /// </summary>
        [XmlIgnore]
        public DischargeThresholdsClass DischargeThresholds
        {
            get { return _DischargeThresholds; }
        }

        /// <summary>
        /// XmlSerializer assigns this property on load. The field initializer below supplies the
        /// default instance.
        /// </summary>
        public TimeToGoClass TimeToGo
        {
            get { return _TimeToGo; }
            set { _TimeToGo = value; }
        }

        public DevStorageThresholdsClass DevStorageThresholds
        {
            get { return _DevStorageThresholds; }
            set { _DevStorageThresholds = value; }
        }

        #endregion

        /// <summary>
        /// Initialized inline so every instance, including one made by the serializer, has non-null
        /// holders.
        /// </summary>
        private TimeToGoClass _TimeToGo = new TimeToGoClass();
        private DevStorageThresholdsClass _DevStorageThresholds = new DevStorageThresholdsClass();
        private DischargeThresholdsClass _DischargeThresholds = new DischargeThresholdsClass();
        
        public StringSetupDischarges(){}

        /// <summary>
        /// Supports XmlSerialization by Getting/Setting the _DischargeThresholds
        /// array.
        /// </summary>
        public ThresholdStruct[] ThresholdArray
        {
            // The serializer reads a snapshot array. Changing that array does not change the
            // stored thresholds.
            get 
            {
                ThresholdStruct[] values = _DischargeThresholds.GetDischargeThresholdArray();
                return values; 
            }
            set 
            {
                // The bool result is discarded, so a length mismatch during deserialization leaves
                // the default thresholds silently in place.
                _DischargeThresholds.SetDischargeThresholds(value);
            }
        }

        /// <summary>
        /// Discharge Threshold Names.
        /// Used to differntiate threshold structures when the enum value
        /// is not already in the threshold struct.
        /// </summary>
        [Serializable()]
        public enum EnumDischargeName
        {
            /// <summary>
            /// These names are the dictionary keys and the order in which the thresholds are
            /// created.
            /// </summary>
            DischargeEvent,
            LowCellVoltage,
            LowOverallVoltage,
            HighStringCurrent,
            MaxDischargeTime,
        }

        /// <summary>
        /// Discharge Threshold Type - identifies type of value.
        /// N/A - Not Used
        /// Float 
        /// Int
        /// </summary>
        [Serializable()]
        public enum EnumThresholdType
        {
            None,
            FloatValue,
            IntValue
        }
    }
}
