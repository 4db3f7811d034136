/// <summary>
/// Months in calendar order, with JANUARY at zero and DECEMBER at 11.
/// </summary>
public enum AdMonth {
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
}
