/// <summary>
/// Horizontal placement, with CENTER_HORIZONTAL fixed at zero, so LEFT is 1 and RIGHT is 2.
/// </summary>
public enum AdHorizontalPosition
{
	CENTER_HORIZONTAL = 0,
	LEFT,
	RIGHT,
}
