namespace BDSUReportGenerator
{
    /// <summary>
    /// One chart point: the x value (a cell number in the commissioning charts) and its y reading.
    /// </summary>
    public class ChartDataPoint<X, Y>
    {
        public X m_x;
        public Y m_y;
    }
}
