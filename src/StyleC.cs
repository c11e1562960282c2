using System.Collections.Generic;

/// <summary>
/// Named styles, each a table of sprite names that the controls read by key.
/// </summary>
public class StyleC
{
	private static Dictionary<string, Dictionary<string, string>> _styles;

	public static void init()
	{
		if (_styles != null)
		{
			return;
		}

		Dictionary<string, string> button = new Dictionary<string, string>();

		button["upSkin"] = "button_up";

		button["overSkin"] = "button_over";

		button["downSkin"] = "button_down";

		button["selectedUpSkin"] = "button_selected";

		button["disabledSkin"] = "button_disabled";

		_styles = new Dictionary<string, Dictionary<string, string>>();

		_styles["Button"] = button;
	}

	public static string getValue(string style, string key)
	{
		return _styles[style][key];
	}
}
