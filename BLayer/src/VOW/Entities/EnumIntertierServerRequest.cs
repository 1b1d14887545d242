/*
 * Request codes 0, 1 and 3, matching the same names in EnumStringServerRequest.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumIntertierServerRequest
    {

        None = 0,

        AddBam = 1,
        
        RemoveBam = 3,
    }
}
