/// <summary>
/// Two orientations; HORIZONTAL is zero and so the default value.
/// </summary>
public enum AdOrientation {
	HORIZONTAL,
	VERTICAL,
}
