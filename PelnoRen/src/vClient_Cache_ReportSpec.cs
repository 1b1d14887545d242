/*
 * Holds a report ID together with a start and end MMX value. The constructor stores all three as
 * given, with no ordering check between start and end. The setters can change any of them later.
 */
using System;

namespace PelnoRen
{
    public class vClient_Cache_ReportSpec
    {
        public vClient_Cache_ReportSpec(UInt16 n_report_id, UInt16 n_mmx_start, UInt16 n_mmx_end)
        {
            mn_report_id = n_report_id;
            mn_mmx_start = n_mmx_start;
            mn_mmx_end= n_mmx_end;
        }
        private UInt16 mn_report_id;
        private UInt16 mn_mmx_start;
        private UInt16 mn_mmx_end ;

        public UInt16 ReportID
        {
            get { return mn_report_id; }
            set { mn_report_id = value; }
        }
        public UInt16 MMXStart
        {
            get { return mn_mmx_start; }
            set { mn_mmx_start = value; }
        }
        public UInt16 MMXEnd
        {
            get { return mn_mmx_end; }
            set { mn_mmx_end = value; }
        }


    }
}
