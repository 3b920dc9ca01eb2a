/// <summary>
/// Banner placement choices, top or bottom, with explicit values one and two.
/// </summary>
public enum IronSourceBannerPosition
{
	TOP = 1,
	BOTTOM = 2
}
