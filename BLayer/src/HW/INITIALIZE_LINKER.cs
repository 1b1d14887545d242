/*
 * Requests sent to the linker: a file update that reuses FileXferRequest's file list, a system
 * time query, a reset, and a time update that carries a NewLinkerTime value and a SetFromPCTime
 * flag.
 */
using System;

namespace BLayer.HW
{
    namespace HardwareStartupConfig
    {
        public class LinkerUpdate_WriteReq : FileXferRequest
        {
            public LinkerUpdate_WriteReq()
            {
            }
        }

        public class LinkerGetSystemTimeReq : CAbsHWRequest
        {
            public LinkerGetSystemTimeReq()
            {
            }
        }

        public class LinkerReset_WriteReq : CAbsHWRequest
        {
            public LinkerReset_WriteReq()
            {
            }
        }

        public class LinkerUpdateTimeReq : CAbsHWRequest
        {
            /// <summary>
            /// The constructor sets neither field, so NewLinkerTime defaults to DateTime.MinValue
            /// and SetFromPCTime defaults to false.
            /// </summary>
            DateTime _newLinkerTime;
            bool _setFromPCTime;

            public DateTime NewLinkerTime
            {
                get { return _newLinkerTime; }
                set { _newLinkerTime = value; }
            }

            public bool SetFromPCTime
            {
                get { return _setFromPCTime; }
                set { _setFromPCTime = value; }
            }

            public LinkerUpdateTimeReq() : base()
            {
            }
        }
    } // end HardwareStartupConfig
} // end BLayer
