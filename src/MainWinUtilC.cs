using System;

public class MainWinUtilC
{
	/// <summary>
	/// Scale of the window against the design size: with fit the whole design stays visible (the
	/// smaller ratio), otherwise it fills the window (the larger).
	/// </summary>
	public static float calWinScale(int designW, int designH, bool fit, int screenW, int screenH)
	{
		float scaleX = (float)screenW / designW;

		float scaleY = (float)screenH / designH;

		return fit ? Math.Min(scaleX, scaleY) : Math.Max(scaleX, scaleY);
	}
}
