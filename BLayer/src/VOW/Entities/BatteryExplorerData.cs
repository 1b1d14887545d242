/*
 * Node data type with no fields; its Clone throws, so anything cloning it fails.
 */
using System;

namespace BLayer.VOW.Entities
{
    [Serializable]
	public class BatteryExplorerData : IVOWNodeData, ICloneable
	{
		public BatteryExplorerData()
		{
		}
		#region ICloneable Members

		public object Clone()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
