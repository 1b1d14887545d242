/*
 * Keeps chart makers in registration order and hands each its chart control when it is registered;
 * later lookups select a maker by both its type and its chart name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BDSUReportGenerator
{
    class ChartMakerFactory
    {
        private List<ChartMakerBase> m_chartMakers;
        internal ChartMakerFactory()
        {
            m_chartMakers = new List<ChartMakerBase>();
        }
        public void Register( ChartMakerBase maker, Control chartControl )
        {
            m_chartMakers.Add( maker ); 
            maker.Initialize( chartControl );
        }
        public T GetChartMakerRef<T>( string strChartName ) where T : ChartMakerBase
        {
            T tResult = default(T);
            foreach (var cm in m_chartMakers)
            {
                // The first maker in registration order that matches both type and name is
                // returned, so later duplicates are never reached; if none matches, the result
                // stays null.
                if (cm is T && cm.ChartName.Equals(strChartName))
                {
                    tResult = cm as T;
                    break;
                }
            }
            return tResult;
        }
    }
}
