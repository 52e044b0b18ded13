namespace UILibrary.BalloonToolTip
{
    // Where a balloon points at its target control.
    public enum BalloonAlignment
    {
        LeftTop,
        BottomLeft,
        BottomMiddle,
        BottomRight
    }
}
