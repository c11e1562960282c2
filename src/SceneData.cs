using System.Reflection;

/// <summary>
/// Values shared by every scene: the servers, the player's login data, and the game code that the
/// start-up loads.
/// </summary>
public class SceneData
{
	public static string key;
	public static string serverURL;
	public static string sId;
	public static int market;
	public static string channel;
	public static string platform;
	public static string sign;
	public static int isp;
	public static string ip;
	public static string flag;
	public static string time;
	public static int single_chatPort;
	public static int single_port;
	public static string single_chatServer;
	public static string single_server;
	public static string cdn_server;
	public static string center_server;
	public static string userID;

	public static Assembly protoBuff3;
	public static Assembly assembly;
}
