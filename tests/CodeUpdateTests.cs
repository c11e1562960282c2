using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CodeUpdateTests
{
	/// <summary>
	/// With an empty sub, ResourcesRootPath gives the root itself, so "work.unity3d" maps to
	/// persistentDataPath + "/hhshResources/work.unity3d".
	/// </summary>
	private static string Root(string file)
	{
		return UrlManagerC.ResourcesRootPath(string.Empty) + "/" + file;
	}

	[Fact]
	public void NewerServerVersionIsDownloadedAndLoaded()
	{
		Host.Start();
		CodeUpdateC update = Host.StartUpdate();
		Host.RunUntil(() => SceneData.assembly != null);
		// The downloaded copy must match the CDN file byte for byte.
		Assert.Equal(File.ReadAllBytes(Host.cdn + "/message_protobuf.unity3d"), File.ReadAllBytes(Root("message_protobuf.unity3d")));
		Assert.True(File.Exists(Root("work.unity3d")));
		Assert.Equal("2", File.ReadAllText(Root("codeVersion.txt")));
		Assert.Contains("loadLocalDll=file://" + Root("work.unity3d"), Debug.log);
		Assert.NotNull(SceneData.protoBuff3);
		Assert.Equal(690, Host.Find<UISlicedSprite>("Foreground").width);
		// The update ends once the logo step is on its object, and by then no progress bar is
		// left.
		Host.RunUntil(() => update.GetComponent<SDKLogoDLL>() != null);
		Assert.Null(Host.Find<LoadProgressBarC>());
	}

	[Fact]
	public void ServerVersionNotNewerLoadsTheInlayDlls()
	{
		Host.Start();
		// Server code version 1 is not newer, so nothing is downloaded and the inlay's work bundle
		// is loaded instead.
		File.WriteAllText(Host.cdn + "/version_android.txt", "[version_android]\nres=1\ncode=1\n");
		Host.StartUpdate();
		Host.RunUntil(() => SceneData.assembly != null);
		Assert.Equal("1", File.ReadAllText(Root("codeVersion.txt")));
		Assert.False(File.Exists(Root("work.unity3d")));
		Assert.Contains("loadLocalDll=" + UrlManagerC.GetInlayFilePath("hhshResources/work.unity3d"), Debug.log);
		Assert.NotNull(SceneData.protoBuff3);
	}

	// res_path.txt maps a channel to its folder on the CDN; 0, or no line, keeps the root.
	[Theory]
	[InlineData("test", "ch")]
	[InlineData("other", "")]
	[InlineData("unlisted", "")]
	public void ChannelFolderPrefixesEveryServerPath(string channel, string folder)
	{
		Host.Start();
		File.WriteAllText(Host.cdn + "/res_path.txt", "test,ch\nother,0\n");
		// For a listed channel the three server files move into its folder, so the update finds
		// them only if it puts the folder in front of each path; the other cases keep them at the
		// root.
		if (folder.Length > 0)
		{
			Directory.CreateDirectory(Path.Combine(Host.cdn, folder));
			foreach (string name in new[] { "version_android.txt", "message_protobuf.unity3d", "work.unity3d" })
			{
				File.Move(Path.Combine(Host.cdn, name), Path.Combine(Host.cdn, folder, name));
			}
		}
		Host.StartUpdate().ReceiveChannelID(channel);
		Host.RunUntil(() => SceneData.assembly != null);
		Assert.True(File.Exists(Root("work.unity3d")));
	}

	// A channel that arrives after Start went on without one starts no second update.
	[Fact]
	public void LateChannelStartsNoSecondUpdate()
	{
		Host.Start();
		CodeUpdateC update = Host.StartUpdate();
		// One frame runs Start before the channel id arrives, so the id comes late.
		Engine.Frame();
		update.ReceiveChannelID("test");
		Host.RunUntil(() => update.GetComponent<SDKLogoDLL>() != null);
		Engine.Frame();
		Assert.Single(Debug.log, line => line == "loadInlayVersion");
	}

	[Fact]
	public void UnreachableServerVersionOffersReconnectAfterItsRetries()
	{
		Host.Start();
		string versionFile = Host.cdn + "/version_android.txt";
		string version = File.ReadAllText(versionFile);
		File.Delete(versionFile);
		CodeUpdateC update = Host.StartUpdate();
		Host.RunUntil(() => Host.Find<TipDialogC>() != null);
		Engine.Frame();
		// Eight attempts at the server version are expected before the dialog appears.
		Assert.Equal(8, Debug.log.Count(line => line == "loadServerVersionScript"));
		Assert.Equal("您的网络不给力，点击【重连】继续连接游戏", Host.Find<TipDialogC>().label.text);
		ButtonC[] buttons = Host.DialogButtons();
		Assert.Equal(new[] { "重连", "取消" }, buttons.Select(b => b.label.text));
		// The file is restored before the first button is pressed, so the retry succeeds and the
		// update reaches the logo.
		File.WriteAllText(versionFile, version);
		Host.Press(buttons[0]);
		Assert.Null(Host.Find<TipDialogC>());
		Host.RunUntil(() => update.GetComponent<SDKLogoDLL>() != null);
	}

	[Fact]
	public void FailingDllDownloadOffersAnUpdateThatTriesAgain()
	{
		Host.Start();
		string work = Host.cdn + "/work.unity3d";
		File.Move(work, work + ".held");
		Host.StartUpdate();
		Host.RunUntil(() => Host.Find<TipDialogC>() != null);
		Engine.Frame();
		Assert.Equal("您的网络不给力，点击【更新】继续更新游戏", Host.Find<TipDialogC>().label.text);
		File.Move(work + ".held", work);
		Host.Press(Host.DialogButtons()[0]);
		Host.RunUntil(() => SceneData.assembly != null);
		Assert.True(File.Exists(Root("work.unity3d")));
	}

	[Theory]
	[InlineData(true, RuntimePlatform.Android)]
	[InlineData(false, RuntimePlatform.WindowsWebPlayer)]
	public void SkippedUpdateGoesStraightToTheLogo(bool skip, RuntimePlatform platform)
	{
		Host.Start();
		// Whether ࡥ is set on Android or clear on the web player, no version file is requested, so
		// no log line names a version.
		UrlManagerC.ࡥ = skip;
		Application.platform = platform;
		CodeUpdateC update = Host.StartUpdate();
		Host.RunUntil(() => update.GetComponent<SDKLogoDLL>() != null);
		Assert.DoesNotContain(Debug.log, line => line.Contains("version"));
	}

	[Fact]
	public void EscapeAsksBeforeQuitting()
	{
		Host.Start();
		UrlManagerC.ࡥ = true;
		Host.StartUpdate();
		// The second button closes the dialog without quitting; the first then sets the quit
		// request.
		Host.Press(PressEscape()[1]);
		Assert.Null(Host.Find<TipDialogC>());
		Assert.False(Application.quitRequested);
		Host.Press(PressEscape()[0]);
		Assert.True(Application.quitRequested);
	}

	private static ButtonC[] PressEscape()
	{
		// The key counts for one frame only, because Frame clears keysDown when it ends.
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("确定要退出游戏吗？", Host.Find<TipDialogC>().label.text);
		return Host.DialogButtons();
	}
}
