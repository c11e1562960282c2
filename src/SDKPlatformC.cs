/// <summary>
/// The channel SDK's side of the game. The SDK belongs to the device: once started it replies with
/// the channel id, which reaches CodeUpdateC.ReceiveChannelID and is kept in sn.
/// </summary>
public class SDKPlatformC
{
	public static string sn;

	public static void Init()
	{
		// Nothing to start without the device's SDK; the channel id arrives through ReceiveChannelID.
	}
}
