/// <summary>
/// Vertical placement, with CENTER_VERTICAL fixed at zero, so TOP is 1 and BOTTOM is 2.
/// </summary>
public enum AdVerticalPosition {
	CENTER_VERTICAL = 0,
	TOP,
	BOTTOM
}
