namespace BLayer.VOW.Entities
{
    using System;
    
    
    /// <summary>
    /// Deferred is 2, distinct from Stop at 0 and Start at 1.
    /// </summary>
    [System.SerializableAttribute()]
    public enum EnumStringResistanceTestContact
    {
        Stop = 0,

        Start = 1,

        Deferred= 2,
    }
}
