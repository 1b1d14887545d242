using System;

namespace BLayer.VOW.Entities
{
    /// <summary>
    /// FDM_NOTDEFINED is the default of 0, used when no connection kind is chosen.
    /// </summary>
    [Serializable]
    public enum ConnectionTypeEnum
    {
        FDM_NOTDEFINED,
        Network,
        USB,
        OfflineDatabase
    }
}
