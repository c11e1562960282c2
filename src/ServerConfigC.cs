/*
 * Exposes connection and player settings as static properties, each passing reads and writes
 * straight through to a matching SceneData member, so the values live in SceneData and are shared
 * with any code using it. initLocalTest fills most of these fields with fixed values for local
 * testing.
 */
using UnityEngine;

class ServerConfigC
{
	public static void initLocalTest()
	{
		userID="testuser";
		center_server="center.game.example";
		cdn_server="cdn.game.example";
		time="1234214";
		flag="hi";
		network_IP="10.19.190.21";
		network_ISP=0;
		sign="test";
		platform="test";
		channel="test";
		market=0;
		key_C="YOUR_KEY_HERE";
		// This reads center_server through its getter, so that assignment must come first. The
		// result is a string.Format template whose {0} to {5} slots take platform, channel,
		// timestamp, openid, sign and flag, in that order.
		serverURL="http://" + center_server + "/hhsy/center/api.php?r=serverlist&platform={0}&channel={1}&timestamp={2}&openid={3}&sign={4}&flag={5}";
		// Clears any server ID left in SceneData from earlier.
		server_id=string.Empty;
	}

	#region 属性列表
	//密钥
	public static string key_C
	{
	    // No copy is held in this class; every property below stores its value only in SceneData.
	    get{ return SceneData.key; }
		set{ SceneData.key = value; }
	}

	//服务器列表地址
	public static string serverURL
	{
	    get{ return SceneData.serverURL; }
		set{ SceneData.serverURL = value; }
	}

	//服务器ID
	public static string server_id
	{
	    get{ return SceneData.sId; }
		set{ SceneData.sId = value; }
	}
	
	//市场定位
	public static int market
	{
	    get{ return SceneData.market; }
		set{ SceneData.market = value; }
	}
	//渠道
	public static string channel
	{
	    get{ return SceneData.channel; }
		set{ SceneData.channel = value; }
	}
	
	//平台名称
	public static string platform
	{
	    get{ return SceneData.platform; }
		set{ SceneData.platform = value; }
	}
	
	//签名
	public static string sign
	{
	    get{ return SceneData.sign; }
		set{ SceneData.sign = value; }
	}
	
	//网络运营商
	public static int network_ISP
	{
	    get{ return SceneData.isp; }
		set{ SceneData.isp = value; }
	}
	
	//玩家所在的IP
	public static string network_IP
	{
	    get{ return SceneData.ip; }
		set{ SceneData.ip = value; }
	}
	
	//标记
	public static string flag
	{
	    get{ return SceneData.flag; }
		set{ SceneData.flag = value; }
	}
	
	//时间
	public static string time
	{
	    get{ return SceneData.time; }
		set{ SceneData.time = value; }
	}
	
	//聊天服务器端口
	public static int single_chatPort
	{
	    // initLocalTest does not set the four single_ properties, so they keep whatever SceneData
	    // already holds.
	    get{ return SceneData.single_chatPort; }
		set{ SceneData.single_chatPort = value; }
	}
	
	//游戏服务器端口
	public static int single_port
	{
	    get{ return SceneData.single_port; }
		set{ SceneData.single_port = value; }
	}
	
	//聊天服务器IP
	public static string single_chatServer
	{
	    get{ return SceneData.single_chatServer; }
		set{ SceneData.single_chatServer = value; }
	}
	
	//游戏服务器IP
	public static string single_server
	{
	    get{ return SceneData.single_server; }
		set{ SceneData.single_server = value; }
	}
	
	//CDN转发地址
	public static string cdn_server
	{
	    get{ return SceneData.cdn_server; }
		set{ SceneData.cdn_server = value; }
	}
	
	//中心服务器地址
	public static string center_server
	{
	    get{ return SceneData.center_server; }
		set{ SceneData.center_server = value; }
	}
	
	//玩家ID
	public static string userID
	{
	    get{ return SceneData.userID; }
		set{ SceneData.userID = value; }
	}
	#endregion
}
