/// <summary>
/// The screen point that a rotating GUI texture is placed from.
/// </summary>
public enum AlignmentScreenpoint
{
    TopLeft,
    TopMiddle,
    TopRight,
    LeftMiddle,
    RightMiddle,
    BottomLeft,
    BottomMiddle,
    BottomRight
}
