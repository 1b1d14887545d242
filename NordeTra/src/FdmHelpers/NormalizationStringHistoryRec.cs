/*
 * Carries one decimal exponent per quantity of a string history record.
 * vHelper_FileReaderStringHistoryDB takes it in its constructor and, at the start of each ReadAll,
 * turns every property into the factor 10^-value that multiplies the matching raw word. Nothing
 * checks the numbers; an unset property stays 0 and leaves its raw value unscaled.
 */
#pragma warning disable
using NordeTra.FdmHelpers;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;

namespace NordeTra.FdmHelpers
{
    public class NormalizationStringHistoryRec: IDisposable
    {
		public NormalizationStringHistoryRec()
		{
		}

        private void ReleaseResources()
        {
        }
		/// <summary>
		/// With 2, a raw word of 5432 is stored as 5432 × 0.01 = 54.32.
		/// </summary>
		private int m_overallVoltage;
		public int OverallVoltage
		{
			 get { return m_overallVoltage;  }
			 set { m_overallVoltage = value; }
		}

		/// <summary>
		/// This word is read as signed, so with 1 a raw 0xFFF6 becomes -10 × 0.1 = -1.0.
		/// </summary>
		private int m_stringCurrent;

		public int StringCurrent
		{
			 get { return m_stringCurrent;  }
			 set { m_stringCurrent = value; }
		}

		private int m_floatCurrent;

		public int FloatCurrent
		{
			 get { return m_floatCurrent;  }
			 set { m_floatCurrent = value; }
		}

		private int m_rippleCurrent;

		public int RippleCurrent
		{
			 get { return m_rippleCurrent;  }
			 set { m_rippleCurrent = value; }
		}

		private int m_ambientTemperature1;

		public int AmbientTemperature1
		{
			 get { return m_ambientTemperature1;  }
			 set { m_ambientTemperature1 = value; }
		}

		private int m_ambientTemperature2;

		public int AmbientTemperature2
		{
			 get { return m_ambientTemperature2;  }
			 set { m_ambientTemperature2 = value; }
		}

		/// <summary>
		/// Also read as signed; a negative exponent scales up, so -1 turns a raw 7 into 70.
		/// </summary>
		private int m_cellVoltage;

		public int CellVoltage
		{
			 get { return m_cellVoltage;  }
			 set { m_cellVoltage = value; }
		}

		private int m_cellTemperature;

		public int CellTemperature
		{
			 get { return m_cellTemperature;  }
			 set { m_cellTemperature = value; }
		}

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			if (disposing)
				ReleaseResources();
        }

        public void Dispose()
        {
            // Dispose( true ) to do deterministic cleanup.
            Dispose(true);

            // Stop garbage collector from calling your destructor method.
            System.GC.SuppressFinalize(this);
        }

	};
}
