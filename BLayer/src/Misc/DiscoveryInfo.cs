using System;

namespace BLayer.Misc
{
    /// <summary>
    /// One monitor found by discovery or remembered in the preferences (stored as XML).
    /// </summary>
    [Serializable]
    public class DiscoveryInfo : ICloneable
    {
        public DiscoveryInfo()
        {
            IpString = string.Empty;
            Description = string.Empty;
            DeviceType = string.Empty;
        }

        public string IpString { get; set; }
        public byte MacAddress { get; set; }
        public ushort NetworkNumber { get; set; }
        public string Description { get; set; }
        public string DeviceType { get; set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
