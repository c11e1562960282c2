/// <summary>
/// Whether the game's own debug output is wanted.
/// </summary>
public class DebugManager
{
	public static bool EnableLog = true;
}
