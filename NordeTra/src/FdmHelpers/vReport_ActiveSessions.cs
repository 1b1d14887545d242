/*
 * Describes the Active Sessions report. Static properties give its ID and the offset and length of
 * each of its three data points, and the constructor captures one session's IP bytes,
 * authentication level and connect time.
 */
using System;
using BLayer.VOW.Entities;

namespace NordeTra.FdmHelpers
{
    public class vReport_ActiveSessions
    {
        #region Data
        private UInt16 _SessionConnectTime;
        private EnumHwAuthenticationLevel _ClientAuthenticationLevel;
        private byte[] _IPs;
        #endregion

        #region Report Structure Info
        static public UInt16 ReportID
        {
            get
            {
                // 0x4000 + 10 = 0x400A, or 16394.
                UInt16 tempn1 = 0x4000 + 10;   // Active Sessions

                return tempn1;
            }
        }

        static public UInt16 Report_NumDataPoints
        {
            get
            {
                UInt16 n0 = 3;
                return n0;
            }
        }

        /// <summary>
        /// Offsets start at 1 and follow one another: the IP address is at 1 for 2 units, the
        /// authentication level at 3 (1 + 2), and the connect time at 4 (3 + 1).
        /// </summary>
        static public UInt16 SessionIpAddress_Offset
        {
            get
            {
                UInt16 n0 = 1;
                return n0;
            }
        }

        static public UInt16 SessionsIpAddress_Length
        {
            get
            {
                UInt16 n0 = 2;
                return n0;
            }
        }

        static public UInt16 ClientAuthenticationLevel_Offset
        {
            get
            {
                UInt16 n0 = 3;
                return n0;
            }
        }

        static public UInt16 ClientAuthenticationLevel_Length
        {
            get
            {
                UInt16 n0 = 1;
                return n0;
            }
        }

        static public UInt16 ConnectTime_Offset
        {
            get
            {
                UInt16 n0 = 4;
                return n0;
            }
        }

        static public UInt16 ConnectTime_Length
        {
            get
            {
                UInt16 n0 = 1;
                return n0;
            }
        }

        #endregion

        public vReport_ActiveSessions(Byte[] IPs, EnumHwAuthenticationLevel ClientAuthenticationLevel, UInt16 SessionConnectTime)
        {
            // Keeps the IPs array by reference, so later changes to the caller's array show
            // through this object.
            _IPs = IPs;
            _ClientAuthenticationLevel = ClientAuthenticationLevel;
            _SessionConnectTime = SessionConnectTime;
        }
    }
}
