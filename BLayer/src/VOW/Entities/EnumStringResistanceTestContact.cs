namespace BLayer.VOW.Entities
{
    using System;
    
    
    /// <summary>
    /// Deferred is 2, distinct from Stop at 0 and Start at 1. The monitor reports NO or NC on the
    /// control register while a test runs and NotUsed once it has ended.
    /// </summary>
    [System.SerializableAttribute()]
    public enum EnumStringResistanceTestContact
    {
        Stop = 0,

        Start = 1,

        Deferred= 2,

        NotUsed = 3,

        NO = 4,

        NC = 5,
    }
}
