/*
 * Banner size choices numbered one to five; TABLET_BANNER is marked Obsolete.
 */
using System;

	public enum IronSourceBannerSize
	{
		BANNER = 1,
		LARGE_BANNER = 2,
		RECTANGLE_BANNER = 3,
		[Obsolete]
		TABLET_BANNER = 4,
		SMART_BANNER = 5
	}
