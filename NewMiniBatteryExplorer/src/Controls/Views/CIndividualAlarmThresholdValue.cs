/*
 * Holds one alarm threshold entry: an alarm type, a threshold number, the configured threshold, a
 * separately adjustable current threshold value and the latest reading. Constructors fill
 * different subsets of these fields, and any field a constructor skips keeps its default of 0.
 * Every field can also be read and written through a matching property. Clone makes an independent
 * copy of all of them.
 */
using System;
namespace NewMiniBatteryExplorer.Controls.Views
{
	public class CIndividualAlarmThresholdValue : ICloneable
	{
		private Enum_AlarmType m_alarmType;

		private UInt16 mn_thresholdNumber;
		/// <summary>
		/// The configured threshold. The constructors that take no reading, and the one taking both
		/// type and reading, copy it into mf_currentThresholdValue, so the two start out equal.
		/// </summary>
		private float mf_threshold;

		// the value of the threshold - normaly same as mf_threshold, but may be different if adjustment was applied to mf_threshold;
		private float mf_currentThresholdValue;
		/// <summary>
		/// The latest reading kept with this threshold. Constructors that take no reading leave it
		/// at 0.
		/// </summary>
		private float mf_currentReadingValue;

		/// <summary>
		/// Numeric fields stay at 0 here, and Clone overwrites every field right after calling this
		/// constructor.
		/// </summary>
		public CIndividualAlarmThresholdValue()
		{
			m_alarmType = Enum_AlarmType.None;
		}

		public CIndividualAlarmThresholdValue(UInt16 thresholdNumber, float f_threshold)
		{
			mn_thresholdNumber = thresholdNumber;
			mf_threshold = f_threshold;
			mf_currentThresholdValue = f_threshold;
		}


		public CIndividualAlarmThresholdValue(UInt16 thresholdNumber, float f_threshold, float currentReading_value)
		{
			mn_thresholdNumber = thresholdNumber;
			mf_threshold = f_threshold;
			mf_currentReadingValue = currentReading_value;
		}

		public CIndividualAlarmThresholdValue(Enum_AlarmType alarmType, UInt16 thresholdNumber, float f_threshold)
		{
			m_alarmType = alarmType;
			mn_thresholdNumber = thresholdNumber;
			mf_threshold = f_threshold;
			mf_currentThresholdValue = f_threshold;
		}

		public CIndividualAlarmThresholdValue(Enum_AlarmType alarmType, UInt16 thresholdNumber, float f_threshold, float currentReading)
		{
			m_alarmType = alarmType;
			mn_thresholdNumber = thresholdNumber;
			mf_threshold = f_threshold;
			mf_currentThresholdValue = f_threshold;
			mf_currentReadingValue = currentReading;
		}

		public float CurrentReading
		{
			get { return mf_currentReadingValue; }
			set { mf_currentReadingValue = value; }
		}

		public Enum_AlarmType AlarmType
		{
			get { return m_alarmType; }
			set { m_alarmType = value; }
		}

		public UInt16 ThresholdNumber
		{
			get { return mn_thresholdNumber; }
			set { mn_thresholdNumber = value; }
		}

		public float Threshold
		{
			get { return mf_threshold; }
			set { mf_threshold = value; }
		}

		public float CurrentThresholdValue
		{
			get { return mf_currentThresholdValue; }
			set { mf_currentThresholdValue = value; }
		}

		#region ICloneable Members

		/// <summary>
		/// Copies all five fields into a new instance. They are all value types, so later changes
		/// to either object never affect the other.
		/// </summary>
		public object Clone()
		{
			CIndividualAlarmThresholdValue clonedThresholdValue = new CIndividualAlarmThresholdValue()
			{
				m_alarmType = this.m_alarmType,
				mf_threshold = this.mf_threshold,
				mn_thresholdNumber = this.mn_thresholdNumber,
				mf_currentThresholdValue = this.mf_currentThresholdValue,
				mf_currentReadingValue = this.mf_currentReadingValue,
			};

			return clonedThresholdValue;
		}
		#endregion
	}
}
