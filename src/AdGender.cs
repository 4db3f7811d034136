/// <summary>
/// Gender values, with UNKNOWN first, so it is the zero default.
/// </summary>
public enum AdGender
{
	UNKNOWN,
	MALE,
	FEMALE,
}
