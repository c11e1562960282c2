// The start: does the host's part of the player for the first scene (platform, data paths, CDN,
// screen, the channel SDK's reply), runs it for a few seconds, then prints the log and the screen.
// Usage: dotnet run --project example [-- channelId]
using System;
using System.IO;
using UnityEngine;

string data = AppContext.BaseDirectory;
Application.platform = RuntimePlatform.Android;
Application.streamingAssetsPath = "jar:file://" + Path.Combine(data, "StreamingAssets");
Application.persistentDataPath = Directory.CreateTempSubdirectory("game-data-").FullName;
if (Environment.GetEnvironmentVariable("CDN_ROOT") == null)
{
	Environment.SetEnvironmentVariable("CDN_ROOT", Path.Combine(data, "cdn"));
}
Screen.width = 1136;
Screen.height = 640;

CodeUpdateC update = new GameObject("CodeUpdate").AddComponent<CodeUpdateC>();
if (args.Length > 0)
{
	update.ReceiveChannelID(args[0]);
}
Engine.Run(3f);

Console.WriteLine("Log:");
foreach (string line in Debug.log)
{
	Console.WriteLine("  " + line);
}
Console.WriteLine("Screen:");
foreach (GameObject go in Engine.objects)
{
	UISprite sprite = go.GetComponent<UISprite>();
	UILabel label = go.GetComponent<UILabel>();
	if (sprite != null)
	{
		Console.WriteLine("  " + go.name + ": sprite " + sprite.spriteName + (sprite.atlas == null ? string.Empty : " from " + sprite.atlas.name));
	}
	if (label != null)
	{
		Console.WriteLine("  " + go.name + ": label \"" + label.text + "\"");
	}
}
