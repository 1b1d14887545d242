/*
 * Event arguments reporting whether VOW loading has started or finished; a new instance reports
 * StartLoadingVOW until EnumStatus is set.
 */
using System;

namespace SystemController
{
    public class StartupReportsEventArgs : System.EventArgs
    {
        public enum EnumStatusType
        {
            StartLoadingVOW,
            DoneLoadingVOW
        };

        EnumStatusType _EnumStatus = EnumStatusType.StartLoadingVOW;

        public EnumStatusType EnumStatus
        {
            get { return _EnumStatus; }
            set { _EnumStatus = value; }
        }
    }
}
