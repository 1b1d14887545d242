/*
 * Holds the results of commissioning checks for one node: an overall state, and a state plus a
 * numeric reading for each of string current, ripple current, float current and two ambient
 * temperatures. Most properties are plain pass-throughs to their fields. The two ambient
 * temperature readings each have two accessors over one field: the _Hw accessor reads and writes
 * the stored value directly, while the plain accessor passes it through UserPreferences
 * conversion. Clone copies every field into a new instance.
 */
using System;
using BLayer.Misc;

namespace BLayer.VOW.Entities
{
	[Serializable]
	public class SAMCommissionData : IVOWNodeData, ICloneable
	{
		/// <summary>
		/// Only this overall state is set in the constructor, to Unchecked; the five per-check
		/// states start at the enum's default value.
		/// </summary>
		private EnumCommissionState m_commissionState;
		private EnumCommissionState m_commissionStringCurrent;
		private EnumCommissionState m_commissionRippleCurrent;
		private EnumCommissionState m_commissionFloatCurrent;
		private EnumCommissionState m_commissionAmbientTemp1;
		private EnumCommissionState m_commissionAmbientTemp2;

		/// <summary>
		/// Readings stay 0 until a caller sets them.
		/// </summary>
		private float m_commissionReadingStringCurrent;
		private float m_commissionReadingRippleCurrent;
		private float m_commissionReadingFloatCurrent;
		private float m_commissionReadingAmbientTemp1;
		private float m_commissionReadingAmbientTemp2;

		public SAMCommissionData()
		{
			m_commissionState = EnumCommissionState.Unchecked;
		}

		public EnumCommissionState commissionState
		{
			get { return m_commissionState; }
			set { m_commissionState = value; }
		}

		public EnumCommissionState commissionStringCurrent
		{
			get { return m_commissionStringCurrent; }
			set { m_commissionStringCurrent = value; }
		}

		public EnumCommissionState commissionRippleCurrent
		{
			get { return m_commissionRippleCurrent; }
			set { m_commissionRippleCurrent = value; }
		}

		public EnumCommissionState commissionFloatCurrent
		{
			get { return m_commissionFloatCurrent; }
			set { m_commissionFloatCurrent = value; }
		}

		public EnumCommissionState commissionAmbientTemp1
		{
			get { return m_commissionAmbientTemp1; }
			set { m_commissionAmbientTemp1 = value; }
		}

		public EnumCommissionState commissionAmbientTemp2
		{
			get { return m_commissionAmbientTemp2; }
			set { m_commissionAmbientTemp2 = value; }
		}

		public float commissionReadingStringCurrent
		{
			get { return m_commissionReadingStringCurrent; }
			set { m_commissionReadingStringCurrent = value; }
		}

		public float commissionReadingRippleCurrent
		{
			get { return m_commissionReadingRippleCurrent; }
			set { m_commissionReadingRippleCurrent = value; }
		}

		public float commissionReadingFloatCurrent
		{
			get { return m_commissionReadingFloatCurrent; }
			set { m_commissionReadingFloatCurrent = value; }
		}

		public float commissionReadingAmbientTemp1
		{
			get
			{
				// The conversion runs on every read, so the result depends on what UserPreferences
				// holds when the property is read, not when the value was stored.
				return (float)UserPreferences.Instance.GetConvertedTemperature(m_commissionReadingAmbientTemp1, false);
			}
			set
			{
				// Stores the result of SetConvertedTemperature rather than the value given; use
				// the _Hw setter to store a value unchanged.
				m_commissionReadingAmbientTemp1 = (float)UserPreferences.Instance.SetConvertedTemperature(value, false);
			}
		}

		/// <summary>
		/// Shares its field with commissionReadingAmbientTemp1, so a write through either accessor
		/// is seen by both.
		/// </summary>
		public float commissionReadingAmbientTemp1_Hw
		{
			get
			{
				return m_commissionReadingAmbientTemp1;
			}
			set
			{
				m_commissionReadingAmbientTemp1 = value;
			}
		}

		public float commissionReadingAmbientTemp2
		{
			get
			{
				return (float)UserPreferences.Instance.GetConvertedTemperature(m_commissionReadingAmbientTemp2, false);
			}
			set
			{
				m_commissionReadingAmbientTemp2 = (float) UserPreferences.Instance.SetConvertedTemperature(value, false);
			}
		}

		/// <summary>
		/// Unconverted access to the same field as commissionReadingAmbientTemp2.
		/// </summary>
		public float commissionReadingAmbientTemp2_Hw
		{
			get
			{
				return m_commissionReadingAmbientTemp2;
			}
			set
			{
				m_commissionReadingAmbientTemp2 = value;
			}
		}

        /// <summary>
        /// Every field is an enum or a float, so this copy shares no state with the source. The
        /// initializer runs after the constructor, replacing its Unchecked default with the
        /// source's state. A field added to the class but not to this list comes out at its default
        /// value in the clone.
        /// </summary>
        public object Clone()
        {
            return new SAMCommissionData()
            {
                m_commissionState = m_commissionState,
				m_commissionStringCurrent = m_commissionStringCurrent,
				m_commissionRippleCurrent = m_commissionRippleCurrent,
				m_commissionFloatCurrent = m_commissionFloatCurrent,
				m_commissionAmbientTemp1 = m_commissionAmbientTemp1,
				m_commissionAmbientTemp2 = m_commissionAmbientTemp2,
				m_commissionReadingStringCurrent = m_commissionReadingStringCurrent,
				m_commissionReadingRippleCurrent = m_commissionReadingRippleCurrent,
				m_commissionReadingFloatCurrent = m_commissionReadingFloatCurrent,
				m_commissionReadingAmbientTemp1 = m_commissionReadingAmbientTemp1,
				m_commissionReadingAmbientTemp2 = m_commissionReadingAmbientTemp2
            };
        }
	}
}
