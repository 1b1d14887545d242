#pragma warning disable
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
    /// <summary>
    /// Carries no state of its own. It exists to give one shared timestamp format.
    /// </summary>
    public class vHelper_FileReaderResistance2: IDisposable
    {
		public vHelper_FileReaderResistance2()
		{
		}

        private void ReleaseResources()
        {
        }

		/// <summary>
		/// Gives the year as four digits and month and day as two, then 24-hour time. This matches
		/// the sample in the comment below and sorts correctly as text.
		/// </summary>
		public string FormatTime(DateTime time)
		{
			String sTime = null;
			sTime = String.Format("{0:0000}-{1:00}-{2:00} {3:HH:mm:ss}", time.Year, time.Month, time.Day, time);
			//2014-09-10 08:02:46
			return sTime;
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
