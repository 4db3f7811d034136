/// <summary>
/// Two styles, DARK and LIGHT; DARK is zero and so the default.
/// </summary>
public enum AdMockupStyle
{
	DARK,
	LIGHT,
}
