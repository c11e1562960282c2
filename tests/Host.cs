using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine and game state are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for a test: fresh engine and game state, Android at 1136x640, the inlay laid out
/// beside the tests, a fresh data folder, and a copy of the CDN stand-in that the test may change.
/// </summary>
static class Host
{
	public static string cdn;

	public static void Start()
	{
		Engine.Reset();
		SceneData.protoBuff3 = null;
		SceneData.assembly = null;
		UrlManagerC.ࢸ = string.Empty;
		UrlManagerC.ࡥ = false;
		SDKPlatformC.sn = null;
		MyUISettingsC.atlasAutoUpdate = MyUISettingsC.atlas_number = MyUISettingsC.iconantlas1 = MyUISettingsC.iconantlas2 = MyUISettingsC.iconantlas3 = MyUISettingsC.iconantlas4 = null;
		MyUISettingsC.fontForDanic = null;
		Application.platform = RuntimePlatform.Android;
		Application.streamingAssetsPath = "jar:file://" + Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Screen.width = 1136;
		Screen.height = 640;
		cdn = Directory.CreateTempSubdirectory().FullName;
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "cdn")))
		{
			File.Copy(file, Path.Combine(cdn, Path.GetFileName(file)));
		}
		Environment.SetEnvironmentVariable("CDN_ROOT", cdn);
	}

	// The first scene's object with its update component, as the scene holds it.
	public static CodeUpdateC StartUpdate()
	{
		return new GameObject("CodeUpdate").AddComponent<CodeUpdateC>();
	}

	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.Frame();
		}
		Assert.True(done());
		// The engine logs an exception and goes on, as the player does; here it fails the test.
		Assert.DoesNotContain(Debug.log, l => l.Contains("Exception"));
	}

	public static T Find<T>(string name = null) where T : Component
	{
		return Engine.objects.Where(o => name == null || o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	// As NGUI's input does: the message goes to the button's object.
	public static void Press(ButtonC button)
	{
		button.gameObject.SendMessage("OnPress", true);
	}

	public static ButtonC[] DialogButtons()
	{
		return Find<TipDialogC>().gameObject.GetComponentsInChildren<ButtonC>();
	}
}
