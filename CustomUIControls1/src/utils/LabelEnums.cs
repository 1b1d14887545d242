namespace CustomUIControls1.utils
{
    // Text alignment of a CLabel in its bounding box.
    public enum Enum_Align
    {
        enLeft = 0
    }

    // Text direction of a CLabel.
    public enum Enum_Orientation
    {
        enHorizontal = 0
    }
}
