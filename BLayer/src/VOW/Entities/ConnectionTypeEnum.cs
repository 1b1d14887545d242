using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// FDM_NOTDEFINED is the default of 0, used when no connection kind is chosen.
    /// SIM_CONNECTION is a simulated monitor, reached at 0.0.0.0.
    /// </summary>
    [Serializable]
    public enum ConnectionTypeEnum
    {
        FDM_NOTDEFINED,
        Network,
        USB,
        OfflineDatabase,
        SIM_CONNECTION
    }
}
