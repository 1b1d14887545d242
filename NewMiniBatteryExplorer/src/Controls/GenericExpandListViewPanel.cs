/*
 * Enumerations shared by the panel controls: connection progress states, expand and collapse
 * actions, real-time, history and trend views, record stepping direction, sibling panel kinds and
 * threshold codes.
 */
using System.Windows.Forms;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls
{
    public enum ProgressConnectionState
    {
        TRANSMITTING,
        RECEIVING,
        PASSED,
        FAILED,
        CANCELED,
        TIMEDOUT,
        EMPTY,
        NONE
    };

    public enum enumExpandColapse
    {
        Colapse,
        expand,
        NONE
    }
    #region enums
    public enum EnumHistoryView
    {
        REALTIME_VIEW,
        HISTORY_VIEW,
        TREND_VIEW
    }

    public enum EnumRecRewind
    {
        NONE,
        PREVIOUS_RECORD,
        NEXT_RECORD
    }

    public enum EnumSiblingPanelType
    {
        GraphicalStringPanel,
        RtBarChartControl2
    }

    /// <summary>
    /// Eight codes used as they stand; their order fixes their numeric values at 0 to 7.
    /// </summary>
    public enum EnumThresholdType
    {
        GHT,
        GLT,
        IHT,
        ILT,
        GHV,
        GLV,
        IHV,
        ILV
    }
    #endregion

}
