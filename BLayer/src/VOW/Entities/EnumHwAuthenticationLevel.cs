/*
 * Seven access levels numbered 1 to 7 with no zero member, so a default-initialised value of 0
 * matches no name.
 */
namespace BLayer.VOW.Entities
{
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumHwAuthenticationLevel
    {
        User = 1,
        
        Administrator = 2,
        
        SuperUser = 3,
        
        ServiceConfiguration = 4,
        
        Factory = 5,
        
        Engineering = 6,
        
        FullAccess = 7,
    }
}
