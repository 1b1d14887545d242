namespace BLayer.VOW
{
    /// <summary>
    /// Marks the data payload of a tree node (the *Data classes). It has no members of its own.
    /// </summary>
    public interface IVOWNodeData
    {
    }
}
