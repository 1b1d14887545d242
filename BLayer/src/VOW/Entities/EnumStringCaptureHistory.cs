/*
 * History capture request: zero is none, one asks to save history.
 */
namespace BLayer.VOW.Entities {
    using System;
    
    
    [System.SerializableAttribute()]
    public enum EnumStringCaptureHistory
    {
        
        NoRequest = 0,
        
        SaveHistory = 1,
    }
}
