/// <summary>
/// Is use to know the touch position
/// </summary>
public enum TouchPosition
{
    Top,
    Middle,
    Bottom,
    TopLeft,
    TopRight,
    MiddleLeft,
    MiddleRight,
    BottomLeft,
    BottomRight
}
/// <summary>
/// Alignment for colliders scaling
/// </summary>
public enum Alignment
{
    None,
    LeftTop,
    RightTop,
    LeftBot,
    RightBot,
    MiddleTop,
    MiddleBot
}
/// <summary>
/// An effect applied to item of minimap
/// </summary>
public enum ItemEffect
{
    Pulsing,
    Fade,
    None
}
