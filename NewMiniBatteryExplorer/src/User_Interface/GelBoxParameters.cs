/*
 * Collects the six readings shown for a battery panel and tracks, across the strings in Strings,
 * the highest and lowest value of each together with the Name of the string that holds it, plus an
 * average. ClearOutRealtimeData seeds every high and low from the first string and blanks the
 * names. ProcessAverages then walks up to MaxStrings entries and lets CalculateHighestValue and
 * CalculateLowestValue push those seeds outward. The GetHighest and GetLowest accessors read the
 * results back by integer parameter. All state lives in public fields shared by these methods, so
 * a fresh result depends on ClearOutRealtimeData running before ProcessAverages.
 */
using System;
using System.Collections.Generic;

using NewMiniBatteryExplorer.User_Interface;
using NewMiniBatteryExplorer;

using BLayer.VOW;
using BLayer.VOW.Entities;
using BLayer.Misc;

namespace NewMiniBatteryExplorer.User_Interface
{
    #region GelParameters Class
    // Battery Status Panel Parameters hold relevant system and sub unit information
    // based on BatterID passed in
    public class GelBoxParameters
    {
        /// <summary>
        /// Upper bound that the MaxStrings setter clamps to; with more strings than this, the high
        /// and low pass in ProcessAverages visits only the first 32.
        /// </summary>
        const int MaxStringCount = 32;

        /// <summary>
        /// Backing count for MaxStrings, so it never exceeds MaxStringCount; CalculateParameterAvg
        /// divides by it, and it stays 0 until ProcessAverages or ClearOutRealtimeData assigns it.
        /// </summary>
        private uint _MaxStrings = 0;

        // This is a list of what to display under each empty battery representaion
        public List<string> Titles = new List<string>(10);
        /// <summary>
        /// Unit labels are parallel to Titles by index: slots 0 to 3 are fixed in the constructor,
        /// 4 and 5 stay null until SetTempUnits runs, and 6 to 9 are never assigned here.
        /// </summary>
        public string[] UnitText = new string[10];

        // The currently selected battery
        public BatteryBO SelectedBattery = null;

        // The strings of the currently selected battery
        private CSynchronizedList<StringBO> _strings = null;

        // raltime data
        public string AmbientTemp2_HighIndex;
        /// <summary>
        /// The HighIndex and LowIndex fields hold the Name of the string that set the matching
        /// extreme, not a number; they start null, ClearOutRealtimeData blanks them to empty, and
        /// they stay empty when the first string itself holds the extreme.
        /// </summary>
        public string AmbientTemp2_LowIndex;
        public string RippleCurrent_HighIndex;
        public string RippleCurrent_LowIndex;
        public string FloatCurrent_HighIndex;
        public string FloatCurrent_LowIndex;
        /// <summary>
        /// The OverAllVoltage fields take their values from Data.OverVoltage.
        /// </summary>
        public string OverAllVoltage_HighIndex;
        public string OverAllVoltage_LowIndex;
        /// <summary>
        /// The SummaryCurrent fields are the ones read and written for
        /// rtValueTypeEnum.StringCurrent, which draws on Data.StringCurrent.
        /// </summary>
        public string SummaryCurrent_HighIndex;
        public string SummaryCurrent_LowIndex;
        public string AmbientTemp1_HighIndex;
        public string AmbientTemp1_LowIndex;

        /// <summary>
        /// Running extremes per reading. ClearOutRealtimeData seeds each one from the first string,
        /// and afterwards it only moves outward as later strings are compared against it. Before
        /// any seeding they are 0, and the comparisons start from that.
        /// </summary>
        public float AmbientTemp2_High;
        public float AmbientTemp2_Low;
        public float RippleCurrent_High;
        public float RippleCurrent_Low;
        public float FloatCurrent_High;
        public float FloatCurrent_Low;
        public float OverAllVoltage_High;
        public float OverAllVoltage_Low;
        public float SummaryCurrent_High;
        public float SummaryCurrent_Low;
        public float AmbientTemp1_High;
        public float AmbientTemp1_Low;

        /// <summary>
        /// rtValue and LowestValue are scratch fields that CalculateLowestValue overwrites on every
        /// call, so after it returns they hold the last reading compared and the resulting low for
        /// that parameter.
        /// </summary>
        public float rtValue = 0;
        public float HighestValue = 0;
        public float LowestValue = 0;
        public float sum = 0;


        /// <summary>
        /// Fills six titles and the units for the first four; the order matters because
        /// GetUnitsText and MaxGelBoxes rely on the same index positions as Titles.
        /// </summary>
        public GelBoxParameters()
        {
            // Battery
            Titles.Add("Overall Voltage");
            Titles.Add("String Current");
            Titles.Add("Float Current");
            Titles.Add("Ripple Current");
            Titles.Add("Ambient Temp1");
            Titles.Add("Ambient Temp2");
            UnitText[0] = "V DC";
            UnitText[1] = "A DC";
            UnitText[2] = "mA DC";
            UnitText[3] = "A AC";
        }

        public void SetTempUnits()
        {
            // Both ambient temperature slots take the same unit string from the user preferences,
            // read once per call, so the labels follow a preference change only after this runs
            // again; until the first call, GetUnitsText(4) and GetUnitsText(5) return null.
            UnitText[4] = UserPreferences.Instance.GetTempUnitsString(EnumDataViewType.Temperature);      // Ambient Temp 
            UnitText[5] = UnitText[4];
        }

        /// <summary>
        /// Returns "" for any index above 5, which covers the unassigned slots 6 to 9; a negative
        /// index is not guarded and makes the array access throw IndexOutOfRangeException.
        /// </summary>
        public string GetUnitsText(int index)
        {
            if (index > 5) return "";
            return UnitText[index];
        }

        /// <summary>
        /// Equals the six titles added by the constructor, not the list's initial capacity of 10.
        /// </summary>
        public int MaxGelBoxes
        {
            get
            {
                return Titles.Count;
            }
        }

        public uint MaxStrings
        {
            get { return _MaxStrings; }
            set
            {
                // Values above MaxStringCount are lowered without notice; for example, assigning
                // 40 stores 32.
                if (value > MaxStringCount){ value = MaxStringCount;}
                _MaxStrings = value;
            }
        }

        /// <summary>
        /// Replacing the list does not reset highs, lows or names; ClearOutRealtimeData has to run
        /// afterwards to seed them from the new first string.
        /// </summary>
        public CSynchronizedList<StringBO> Strings
        {
            get { return _strings; }
            set { _strings = value; }
        }

        /// <summary>
        /// Computes the highest, lowest and average real-time values across the strings
        /// of the currently selected battery for the Gelbox status panel.
        /// </summary>
        public void ProcessAverages()
        {

            // Any exception from the passes below is caught and only written to the console, so a
            // failure midway leaves some fields updated and others not, and the caller is not
            // told.
            try
            {
                // 1. Get the total strings in the currently selected battery
                if (_strings != null)
                {
                    // Assigning through the property caps the loop bound at 32 and also sets the
                    // divisor that CalculateParameterAvg uses.
                    MaxStrings = (uint)_strings.Count;

                    // Each iteration compares string i against the current extremes. Those are
                    // seeded only by ClearOutRealtimeData, so without it this compares against
                    // whatever the previous run or the defaults left. Example after seeding from
                    // readings 5, 7 and 3: High moves to 7 at i = 1, Low moves to 3 at i = 2, and
                    // the first string is never recorded by name.
                    for (int i = 0; i < MaxStrings ; i++)
                    {
                        // Track the highest and lowest value of each parameter
                        CalculateHighestValue(rtValueTypeEnum.AmbientTemp1, i);
                        CalculateLowestValue(rtValueTypeEnum.AmbientTemp1, i);

                        CalculateHighestValue(rtValueTypeEnum.AmbientTemp2, i);
                        CalculateLowestValue(rtValueTypeEnum.AmbientTemp2, i);

                        CalculateHighestValue(rtValueTypeEnum.FloatCurrent, i);
                        CalculateLowestValue(rtValueTypeEnum.FloatCurrent, i);

                        CalculateHighestValue(rtValueTypeEnum.OverallVoltage, i);
                        CalculateLowestValue(rtValueTypeEnum.OverallVoltage, i);

                        CalculateHighestValue(rtValueTypeEnum.RippleCurrent, i);
                        CalculateLowestValue(rtValueTypeEnum.RippleCurrent, i);

                        CalculateHighestValue(rtValueTypeEnum.StringCurrent, i);
                        CalculateLowestValue(rtValueTypeEnum.StringCurrent, i);
                        
                    }
                    // Each integer 0 to 5 is cast to rtValueTypeEnum; a value that matches no case
                    // in CalculateParameterAvg adds nothing to its sum.
                    for (int i = 0; i < 6; i++)
                    {
                        CalculateParameterAvg((rtValueTypeEnum)i);
                    }
                }
            }
            catch (Exception ex)
            {
                string str = String.Format("GUI - ProcessCovs exception :: [{0}]", ex.Message);
                Console.WriteLine(str);
            }
        }
        public void ClearOutRealtimeData()
        {

            // Returns early on an empty list and leaves the previous extremes and names in place;
            // a null Strings throws NullReferenceException here, since only ProcessAverages checks
            // for null.
            if (Strings.Count == 0) return;
            // Sets the divisor for CalculateParameterAvg even when ProcessAverages is not run
            // afterwards.
            MaxStrings = (uint)Strings.Count;

            // Seeding both the high and the low from string 0 makes the first comparisons start
            // from a real reading rather than 0. Readings that are all negative or all positive
            // are then tracked from their true range.
            this.AmbientTemp1_High = Strings[0].Data.AmbientTemp1;
            this.AmbientTemp2_High = Strings[0].Data.AmbientTemp2;
            this.FloatCurrent_High = Strings[0].Data.FloatCurrent;
            this.OverAllVoltage_High = Strings[0].Data.OverVoltage;
            this.RippleCurrent_High = Strings[0].Data.RippleCurrent;
            this.SummaryCurrent_High = Strings[0].Data.StringCurrent;

            this.AmbientTemp1_Low = Strings[0].Data.AmbientTemp1;
            this.AmbientTemp2_Low = Strings[0].Data.AmbientTemp2;
            this.FloatCurrent_Low = Strings[0].Data.FloatCurrent;
            this.OverAllVoltage_Low = Strings[0].Data.OverVoltage;
            this.RippleCurrent_Low = Strings[0].Data.RippleCurrent;
            this.SummaryCurrent_Low = Strings[0].Data.StringCurrent;

            // Names are blanked rather than set to string 0's Name, so a reading whose extreme is
            // held by the first string reports an empty name.
            this.AmbientTemp1_HighIndex = "";
            this.AmbientTemp2_HighIndex = "";
            this.FloatCurrent_HighIndex = "";
            this.OverAllVoltage_HighIndex = "";
            this.RippleCurrent_HighIndex = "";
            this.SummaryCurrent_HighIndex = "";

            this.AmbientTemp1_LowIndex = "";
            this.AmbientTemp2_LowIndex = "";
            this.FloatCurrent_LowIndex = "";
            this.OverAllVoltage_LowIndex = "";
            this.RippleCurrent_LowIndex = "";
            this.SummaryCurrent_LowIndex = "";
        }


        // This function calculates the average data for a specified type across all elements
        public float CalculateParameterAvg(rtValueTypeEnum parameter)
        {
            // count holds the running sum of the chosen reading, not a number of items.
            float count = 0;
            int i = (int)parameter;
            float retVal = 0;

            // Sums over every entry in Strings, including any past 32. The divisor below is
            // _MaxStrings, which is capped at 32 and is only as current as the last
            // ProcessAverages or ClearOutRealtimeData call.
            for (int j = 0; j < Strings.Count; j++)
            {
                switch (parameter)
                {
                    case rtValueTypeEnum.AmbientTemp1:
                        {
                            count += (float)Strings[j].Data.AmbientTemp1;
                        }
                        break;
                    case rtValueTypeEnum.AmbientTemp2:
                        {
                            count += (float)Strings[j].Data.AmbientTemp2;
                        }
                        break;
                    case rtValueTypeEnum.FloatCurrent:
                        {
                            count += (float)Strings[j].Data.FloatCurrent;
                        }
                        break;
                    case rtValueTypeEnum.OverallVoltage:
                        {
                            count += (float)Strings[j].Data.OverVoltage;
                        }
                        break;
                    case rtValueTypeEnum.RippleCurrent:
                        {
                            count += (float)Strings[j].Data.RippleCurrent;
                        }
                        break;
                    case rtValueTypeEnum.StringCurrent:
                        {
                            count += (float)Strings[j].Data.StringCurrent;
                        }
                        break;
                }
            }

            // This is float division: readings of 10, 12 and 14 over three strings give 36 / 3 =
            // 12. With _MaxStrings at 0 it yields NaN for a zero sum or infinity otherwise, and it
            // does not throw.
            retVal = count / _MaxStrings;

            return retVal;
        }

        /// <summary>
        /// Compares one string's reading with the stored high and replaces both the high and its
        /// name only on a strictly greater value, so ties keep the earlier string's name. A
        /// parameter that matches no case leaves val and maxVal at 0 and changes nothing.
        /// </summary>
        public void CalculateHighestValue(rtValueTypeEnum parameter, int strIndex)
        {
            float val = 0;
            float maxVal = 0;

            switch (parameter)
            {
                case rtValueTypeEnum.AmbientTemp1:
                    {
                        val = Strings[strIndex].Data.AmbientTemp1;
                        maxVal = this.AmbientTemp1_High;
                    }
                    break;
                case rtValueTypeEnum.AmbientTemp2:
                    {
                        val = Strings[strIndex].Data.AmbientTemp2;
                        maxVal = this.AmbientTemp2_High;
                    }
                    break;
                case rtValueTypeEnum.FloatCurrent:
                    {
                        val = Strings[strIndex].Data.FloatCurrent;
                        maxVal = this.FloatCurrent_High;
                    }
                    break;
                case rtValueTypeEnum.OverallVoltage:
                    {
                        val = Strings[strIndex].Data.OverVoltage;
                        maxVal = this.OverAllVoltage_High;
                    }
                    break;
                case rtValueTypeEnum.RippleCurrent:
                    {
                        val = Strings[strIndex].Data.RippleCurrent;
                        maxVal = this.RippleCurrent_High;
                    }
                    break;
                case rtValueTypeEnum.StringCurrent:
                    {
                        val = Strings[strIndex].Data.StringCurrent;
                        maxVal = this.SummaryCurrent_High;
                    }
                    break;
            }

            // Example: with a stored high of 7, a reading of 9 moves the high to 9 and records
            // this string's Name; a second reading of 9 later keeps the first name.
            if (val > maxVal)
            {
                maxVal = val;
                switch (parameter)
                {
                    case rtValueTypeEnum.AmbientTemp1:
                        {
                            this.AmbientTemp1_HighIndex = Strings[strIndex].Data.Name;
                            this.AmbientTemp1_High = maxVal;
                        }
                        break;
                    case rtValueTypeEnum.AmbientTemp2:
                        {
                            this.AmbientTemp2_HighIndex = Strings[strIndex].Data.Name;
                            this.AmbientTemp2_High = maxVal;
                        }
                        break;
                    case rtValueTypeEnum.FloatCurrent:
                        {
                            this.FloatCurrent_HighIndex = Strings[strIndex].Data.Name;
                            this.FloatCurrent_High = maxVal;
                        }
                        break;
                    case rtValueTypeEnum.OverallVoltage:
                        {
                            this.OverAllVoltage_HighIndex = Strings[strIndex].Data.Name;
                            this.OverAllVoltage_High = maxVal;
                        }
                        break;
                    case rtValueTypeEnum.RippleCurrent:
                        {
                            this.RippleCurrent_HighIndex = Strings[strIndex].Data.Name;
                            this.RippleCurrent_High = maxVal;
                        }
                        break;
                    case rtValueTypeEnum.StringCurrent:
                        {
                            this.SummaryCurrent_HighIndex = Strings[strIndex].Data.Name;
                            this.SummaryCurrent_High = maxVal;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Works like CalculateHighestValue but uses a strict less-than test and the shared rtValue
        /// and LowestValue fields instead of locals. It returns the low in effect after the
        /// comparison. For a parameter that matches no case, those fields keep their previous
        /// contents and are compared as they are.
        /// </summary>
        public float CalculateLowestValue(rtValueTypeEnum parameter, int strIndex)
        {
            switch (parameter)
            {
                case rtValueTypeEnum.AmbientTemp1:
                    {
                        rtValue = Strings[strIndex].Data.AmbientTemp1;
                        LowestValue = this.AmbientTemp1_Low;
                    }
                    break;
                case rtValueTypeEnum.AmbientTemp2:
                    {
                        rtValue = Strings[strIndex].Data.AmbientTemp2;
                        LowestValue = this.AmbientTemp2_Low;
                    }
                    break;
                case rtValueTypeEnum.FloatCurrent:
                    {
                        rtValue = Strings[strIndex].Data.FloatCurrent;
                        LowestValue = this.FloatCurrent_Low;
                    }
                    break;
                case rtValueTypeEnum.OverallVoltage:
                    {
                        rtValue = Strings[strIndex].Data.OverVoltage;
                        LowestValue = this.OverAllVoltage_Low;
                    }
                    break;
                case rtValueTypeEnum.RippleCurrent:
                    {
                        rtValue = Strings[strIndex].Data.RippleCurrent;
                        LowestValue = this.RippleCurrent_Low;
                    }
                    break;
                case rtValueTypeEnum.StringCurrent:
                    {
                        rtValue = Strings[strIndex].Data.StringCurrent;
                        LowestValue = this.SummaryCurrent_Low;
                    }
                    break;
            }

            // Example: with a stored low of 5 and a reading of 3, both the low and its name switch
            // to this string; a reading of 5 changes nothing.
            if (rtValue < LowestValue)
            {
                LowestValue = rtValue;
                switch (parameter)
                {
                    case rtValueTypeEnum.AmbientTemp1:
                        {
                            this.AmbientTemp1_Low = LowestValue; ;
                            this.AmbientTemp1_LowIndex = Strings[strIndex].Data.Name;
                        }
                        break;
                    case rtValueTypeEnum.AmbientTemp2:
                        {
                            this.AmbientTemp2_Low = LowestValue;
                            this.AmbientTemp2_LowIndex = Strings[strIndex].Data.Name;
                        }
                        break;
                    case rtValueTypeEnum.FloatCurrent:
                        {
                            this.FloatCurrent_Low = LowestValue;
                            this.FloatCurrent_LowIndex = Strings[strIndex].Data.Name;
                        }
                        break;
                    case rtValueTypeEnum.OverallVoltage:
                        {
                            this.OverAllVoltage_Low = LowestValue;
                            this.OverAllVoltage_LowIndex = Strings[strIndex].Data.Name;
                        }
                        break;
                    case rtValueTypeEnum.RippleCurrent:
                        {
                            this.RippleCurrent_Low = LowestValue;
                            this.RippleCurrent_LowIndex = Strings[strIndex].Data.Name;
                        }
                        break;
                    case rtValueTypeEnum.StringCurrent:
                        {
                            this.SummaryCurrent_Low = LowestValue;
                            this.SummaryCurrent_LowIndex = Strings[strIndex].Data.Name;
                        }
                        break;
                }

            }
            return LowestValue;
        }

        /// <summary>
        /// The int is cast straight to rtValueTypeEnum; any value outside the six cases returns 0,
        /// which a caller cannot tell apart from a real reading of 0.
        /// </summary>
        public float GetHighestValue(int parameter)
        {
            float outVal = 0;
            switch ((rtValueTypeEnum)parameter)
            {
                case rtValueTypeEnum.AmbientTemp1:
                    outVal = this.AmbientTemp1_High;
                    break;
                case rtValueTypeEnum.AmbientTemp2:
                    outVal = this.AmbientTemp2_High;
                    break;
                case rtValueTypeEnum.FloatCurrent:
                    outVal = this.FloatCurrent_High;
                    break;
                case rtValueTypeEnum.OverallVoltage:
                    outVal = this.OverAllVoltage_High;
                    break;
                case rtValueTypeEnum.RippleCurrent:
                    outVal = this.RippleCurrent_High;
                    break;
                case rtValueTypeEnum.StringCurrent:
                    outVal = this.SummaryCurrent_High;
                    break;
            }
            return outVal;
        }


        /// <summary>
        /// Returns "" for an unmatched parameter. It can return null for a matched one if
        /// ClearOutRealtimeData has never run, since the name fields start null.
        /// </summary>
        public string GetHighestName(int parameter)
        {
            string outStr = "";
            switch ((rtValueTypeEnum)parameter)
            {
                case rtValueTypeEnum.AmbientTemp1:
                    outStr = AmbientTemp1_HighIndex;
                    break;
                case rtValueTypeEnum.AmbientTemp2:
                    outStr = this.AmbientTemp2_HighIndex;
                    break;
                case rtValueTypeEnum.FloatCurrent:
                    outStr = this.FloatCurrent_HighIndex;
                    break;
                case rtValueTypeEnum.OverallVoltage:
                    outStr = this.OverAllVoltage_HighIndex;
                    break;
                case rtValueTypeEnum.RippleCurrent:
                    outStr = this.RippleCurrent_HighIndex;
                    break;
                case rtValueTypeEnum.StringCurrent:
                    outStr = this.SummaryCurrent_HighIndex;
                    break;
            }
            return outStr;
        }


        /// <summary>
        /// Mirrors GetHighestValue for the lows; unmatched values give 0.
        /// </summary>
        public float GetLowestValue(int parameter)
        {
            float outVal = 0;
            switch ((rtValueTypeEnum)parameter)
            {
                case rtValueTypeEnum.AmbientTemp1:
                    outVal = AmbientTemp1_Low;
                    break;
                case rtValueTypeEnum.AmbientTemp2:
                    outVal = this.AmbientTemp2_Low;
                    break;
                case rtValueTypeEnum.FloatCurrent:
                    outVal = this.FloatCurrent_Low;
                    break;
                case rtValueTypeEnum.OverallVoltage:
                    outVal = this.OverAllVoltage_Low;
                    break;
                case rtValueTypeEnum.RippleCurrent:
                    outVal = this.RippleCurrent_Low;
                    break;
                case rtValueTypeEnum.StringCurrent:
                    outVal = this.SummaryCurrent_Low;
                    break;
            }
            return outVal;
        }

        /// <summary>
        /// Mirrors GetHighestName. The name is empty when the first string holds the low, or when
        /// no later string went below the seed.
        /// </summary>
        public string GetLowestName(int parameter)
        {
            string outStr = "";
            switch ((rtValueTypeEnum)parameter)
            {
                case rtValueTypeEnum.AmbientTemp1:
                    outStr = this.AmbientTemp1_LowIndex;
                    break;
                case rtValueTypeEnum.AmbientTemp2:
                    outStr = this.AmbientTemp2_LowIndex;
                    break;
                case rtValueTypeEnum.FloatCurrent:
                    outStr = this.FloatCurrent_LowIndex;
                    break;
                case rtValueTypeEnum.OverallVoltage:
                    outStr = this.OverAllVoltage_LowIndex;
                    break;
                case rtValueTypeEnum.RippleCurrent:
                    outStr = this.RippleCurrent_LowIndex;
                    break;
                case rtValueTypeEnum.StringCurrent:
                    outStr = this.SummaryCurrent_LowIndex;
                    break;
            }
            return outStr;
        }
    }
    #endregion

}
