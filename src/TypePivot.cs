/// <summary>
/// Anchor of a GUI element inside its area. none and free are not anchors: none places the element
/// at the area origin and free keeps the element's own position.
/// </summary>
public enum TypePivot
{
    none,
    topLeft,
    topCenter,
    topRight,
    middleLeft,
    middleCenter,
    middleRight,
    bottomLeft,
    bottomCenter,
    bottomRight,
    free
}
