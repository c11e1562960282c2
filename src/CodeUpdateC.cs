/*
 * Checks, downloads and loads the game's code assemblies before handing control to SDKLogoDLL,
 * doing the version work only on Android and in the Windows editor. Start reads res_path.txt and
 * calls Next. Next loads an atlas, then chains coroutines: loadInlayVersion,
 * loadServerVersionScript, loadLocalDllVersion or loadLocalVersion, loadServerDllToLocalScript
 * twice when the server is newer, and finally loadLocalDll twice. Each stage keeps its WWW in a
 * field and stamps loadStartTime. Update polls whichever field is non-null against that stage's
 * timeout and restarts the coroutine by name, using the same retry counters as the coroutines' own
 * error branches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class CodeUpdateC : MonoBehaviour
{
	/// <summary>
	/// Seconds a stage may run, measured from loadStartTime, before Update counts it as a failed
	/// attempt; each constant pairs with one WWW field below.
	/// </summary>
	public const float ServerDllTimeout = 60f;

	public const float LocalVersionTimeout = 3f;

	public const float InlayVersionTimeout = 2.5f;

	public const float ServerVersionTimeout = 2f;

	public const float LocalDllTimeout = 6f;

	/// <summary>
	/// Versions are compared as plain integers: serverVersion comes from the server file,
	/// inlayVersion from the file shipped with the build, localVersion from codeVersion.txt in the
	/// writable root; each stays 0 until read.
	/// </summary>
	private long serverVersion;

	private long inlayVersion;

	private long localVersion;

	private const string ProtobufDll = "message_protobuf.unity3d";

	private const string WorkDll = "work.unity3d";

	private string dllPath = string.Empty;

	private string serverVersionUrl = string.Empty;

	private string localVersionPath = string.Empty;

	private string inlayVersionUrl = string.Empty;

	/// <summary>
	/// Attempts left per stage. Both the timeouts in Update and the coroutines' error branches
	/// decrement these, and reStart restores these starting values.
	/// </summary>
	private int inlayVersionRetries = 5;

	private int localDllRetries = 5;

	private int serverVersionRetries = 8;

	private int localVersionRetries = 5;

	private int serverDllRetries = 5;

	/// <summary>
	/// Bundle in flight, used by Update to label progress and to restart the right download or load
	/// after a timeout.
	/// </summary>
	private string currentDllName = string.Empty;

	private string resPathText;

	private const string ResPathFile = "/res_path.txt";

	/// <summary>
	/// One timestamp shared by every stage, so each coroutine resets it when it starts; the
	/// timeouts assume one stage runs at a time.
	/// </summary>
	private float loadStartTime = 0f;

	private WWW serverVersionWww = null;

	private WWW localDllWww = null;

	private WWW inlayVersionWww = null;

	private WWW localVersionWww = null;

	/// <summary>
	/// Feeds the update bar in Update: 3 after the protobuf bundle is written, 4 after the work
	/// bundle, giving 3/4*100 = 75 and then 100, which ends the update.
	/// </summary>
	private int updateStep;

	private bool isUpdating;

	private WWW serverDllWww;

	private int updateProgress;

	private int downloadProgress;

	/// <summary>
	/// Set by Next so that ReceiveChannelID cannot start the chain a second time.
	/// </summary>
	private bool isStarted;

	private IEnumerator Start()
	{
		SDKPlatformC.Init();

		SceneData.center_server = "center.game.example";

		SceneData.cdn_server = "cdn.game.example";

		DebugManager.EnableLog = false;

		string resPathUrl = UrlManagerC.GetServerFilePath(ResPathFile);

		WWW resPathWww = new WWW(resPathUrl);

		// If the download fails, resPathText stays null and ReceiveChannelID will not apply any
		// mapping later.
		yield return resPathWww;

		if (resPathWww.isDone && resPathWww.error == null)
		{
			this.resPathText = resPathWww.text;

			// GetResPath needs both the channel id and the text. Whichever arrives second applies
			// the mapping, here or in ReceiveChannelID.
			if (SDKPlatformC.sn != null)
			{
				this.GetResPath();
			}
		}

		resPathWww.Dispose();

		// Runs even when the download failed, leaving UrlManagerC.ࢸ unchanged.
		this.Next();
	}

	/// <summary>
	/// Stores the channel id in SDKPlatformC.sn and, if res_path.txt has already been read, applies
	/// its mapping; it starts Next only when Start has not already done so.
	/// </summary>
	public void ReceiveChannelID(string channelId)
	{
		SDKPlatformC.sn = channelId;

		if (this.resPathText != null)
		{
			this.GetResPath();

			if (!this.isStarted)
			{
				this.Next();
			}
		}
	}

	/// <summary>
	/// Scans "channel,value" lines for the first whose lowercased channel equals SDKPlatformC.sn.
	/// For example, the line "abc,sub" with sn "abc" sets UrlManagerC.ࢸ to "/sub". A value of "0"
	/// matches but leaves ࢸ alone, and lines without exactly one comma are skipped.
	/// </summary>
	private void GetResPath()
	{
		string[] lines = this.resPathText.Split('\n');

		for (int i = 0; i < lines.Length; i++)
		{
			if (lines[i] != null)
			{
				string[] parts = lines[i].Split(',');

				if (parts.Length == 2)
				{
					if (SDKPlatformC.sn == parts[0].ToLower())
					{
						if (parts[1] != "0")
						{
							UrlManagerC.ࢸ = "/" + parts[1];
						}

						break;
					}
				}
			}
		}
	}

	private void Next()
	{
		this.isStarted = true;

		// When UrlManagerC.ࡥ is set, the whole check is skipped.
		if (UrlManagerC.ࡥ)
		{
			this.gotoAutoUpdate();

			return;
		}

		// Only these two platforms check versions; every other platform goes straight to
		// gotoAutoUpdate.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
		{
			this.dllPath = UrlManagerC.ResourcesRootPath(string.Empty) + "/";

			this.localVersionPath = UrlManagerC.ResourcesRootPath(string.Empty) + "/codeVersion.txt";

			this.inlayVersionUrl = UrlManagerC.GetInlayFilePath("unPackageVersion.txt");

			this.serverVersionUrl = UrlManagerC.GetServerFilePath("/version_android.txt");

			Debug.Log(this.serverVersionUrl);

			LoadingScreenC.getInstance().show(2, 100);

			LoadingScreenC.getInstance().setProgress("正在检查程序更新", 0);

			// The root must exist before saveVersion and the DLL downloads write into it.
			if (!Directory.Exists(UrlManagerC.ResourcesRootPath(string.Empty)))
			{
				Directory.CreateDirectory(UrlManagerC.ResourcesRootPath(string.Empty));
			}

			this.StartCoroutine(this.loadAtlas("autoUpdate"));
		}
		else
		{
			this.gotoAutoUpdate();
		}
	}

	private IEnumerator loadAtlas(string atlasName)
	{
		string atlasPath;

		atlasPath = UrlManagerC.ResourcesRootPath("") + "/uiatlas/" + UrlManagerC.getTypeByPlatForm(atlasName);

		if (!File.Exists(atlasPath))
		{
			atlasPath = UrlManagerC.GetInlayFilePath("hhshResources/uiatlas/" + UrlManagerC.getTypeByPlatForm(atlasName));
		}
		else if (File.Exists(atlasPath))
		{
			atlasPath = "file://" + atlasPath;
		}

		WWW atlasWww = new WWW(atlasPath);

		atlasWww.threadPriority = ThreadPriority.High;

		yield return atlasWww;

		if (atlasWww.error == null && atlasWww.isDone)
		{
			MyUISettingsC.atlasAutoUpdate = atlasWww.assetBundle.Load(atlasName, typeof(UIAtlas)) as UIAtlas;

			atlasWww.assetBundle.Unload(false);

			// The version chain starts only after the atlas has loaded.
			this.delayLoad();
		}
		else if (atlasWww != null && atlasWww.error != null)
		{
			// On error, the same atlas load starts again.
			this.StartCoroutine(this.loadAtlas(atlasName));
		}

		atlasWww.Dispose();
	}

	public void ClickQuitGame()
	{
		Application.Quit();
	}

	public void ClickDoNothing()
	{
	}

	private void delayLoad()
	{
		this.StartCoroutine("loadInlayVersion");
	}

	private void loadServerVersion()
	{
		this.StartCoroutine("loadServerVersionScript");
	}

	/// <summary>
	/// Reads the shipped version file and takes the text after the first '=' on its second line, so
	/// "code=100" gives 100. If the file has no such line, it skips the server check and loads the
	/// shipped DLLs.
	/// </summary>
	private IEnumerator loadInlayVersion()
	{
		string[] lines;

		string versionLine;

		int separatorIndex;

		Debug.Log("loadInlayVersion");

		this.loadStartTime = Time.realtimeSinceStartup;

		this.inlayVersionWww = new WWW(this.inlayVersionUrl);

		this.inlayVersionWww.threadPriority = ThreadPriority.High;

		yield return this.inlayVersionWww;

		if (this.inlayVersionWww.isDone && this.inlayVersionWww.error == null)
		{
			lines = this.inlayVersionWww.text.Split('\n');

			this.inlayVersionWww.Dispose();

			this.inlayVersionWww = null;

			versionLine = string.Empty;

			if (lines.Length > 1)
			{
				versionLine = lines[1];

				separatorIndex = versionLine.IndexOf("=");

				if (separatorIndex >= 0)
				{
					// long.Parse throws FormatException when the text after '=' is not a whole
					// number.
					this.inlayVersion = long.Parse(versionLine.Substring(separatorIndex + 1));

					this.loadServerVersion();
				}
				else
				{
					this.gotoNextScene();
				}
			}
			else
			{
				this.gotoNextScene();
			}
		}
		else if (this.inlayVersionWww != null && this.inlayVersionWww.error != null)
		{
			this.inlayVersionWww.Dispose();

			this.inlayVersionWww = null;

			this.inlayVersionRetries--;

			// When the attempts run out, the server check is skipped and whatever DLLs
			// loadLocalDll chooses are loaded.
			if (this.inlayVersionRetries <= 0)
			{
				this.gotoNextScene();
			}
			else
			{
				this.StartCoroutine("loadInlayVersion");
			}
		}
	}

	/// <summary>
	/// End of this component's work; the loading screen is removed before SDKLogoDLL is added.
	/// </summary>
	private void gotoAutoUpdate()
	{
		Debug.Log("autoUpdate");

		LoadingScreenC.getInstance().dispose();

		this.gameObject.AddComponent<SDKLogoDLL>();
	}

	/// <summary>
	/// Always starts with the protobuf bundle; loadLocalDll chains to the work bundle itself.
	/// </summary>
	private void gotoNextScene()
	{
		this.StartCoroutine("loadLocalDll", ProtobufDll);
	}

	/// <summary>
	/// Loads a bundle, takes the TextAsset named after the file without ".unity3d" (work.unity3d
	/// gives "work"), and loads its bytes as an assembly.
	/// </summary>
	private IEnumerator loadLocalDll(string dllName)
	{
		TextAsset dllAsset;

		// Uses downloaded DLLs only when codeVersion.txt is newer than the shipped version and
		// both files exist. With inlay 100 and local 105 they load from the root; with both at 100
		// they load from the build.
		if (this.localVersion > this.inlayVersion)
		{
			this.dllPath = UrlManagerC.ResourcesRootPath(string.Empty) + "/";

			if (File.Exists(this.dllPath + ProtobufDll) && File.Exists(this.dllPath + WorkDll))
			{
				this.dllPath = "file://" + UrlManagerC.ResourcesRootPath(string.Empty) + "/";
			}
			else
			{
				this.dllPath = UrlManagerC.GetInlayFilePath("hhshResources/");
			}
		}
		else
		{
			this.dllPath = UrlManagerC.GetInlayFilePath("hhshResources/");
		}

		Debug.Log("loadLocalDll=" + this.dllPath + dllName);

		this.loadStartTime = Time.realtimeSinceStartup;

		this.currentDllName = dllName;

		this.localDllWww = new WWW(this.dllPath + dllName);

		this.localDllWww.threadPriority = ThreadPriority.High;

		yield return this.localDllWww;

		if (this.localDllWww.isDone && this.localDllWww.error == null)
		{
			dllAsset = this.localDllWww.assetBundle.Load(dllName.Replace(".unity3d", string.Empty), typeof(TextAsset)) as TextAsset;

			if (dllName == ProtobufDll)
			{
				// The protobuf assembly is loaded before the work assembly, and the success branch
				// then starts the work bundle.
				SceneData.protoBuff3 = System.Reflection.Assembly.Load(dllAsset.bytes);

				this.localDllRetries = 5;

				this.StopCoroutine("loadLocalDll");

				this.loadStartTime = Time.realtimeSinceStartup;

				this.localDllWww.assetBundle.Unload(false);

				this.localDllWww.Dispose();

				this.localDllWww = null;

				this.StartCoroutine("loadLocalDll", WorkDll);

				LoadingScreenC.getInstance().setProgress(string.Format("正在加载{0}%", 75), 75);
			}
			else if (dllName == WorkDll)
			{
				SceneData.assembly = System.Reflection.Assembly.Load(dllAsset.bytes);

				this.localDllWww.assetBundle.Unload(false);

				this.localDllWww.Dispose();

				this.localDllWww = null;

				LoadingScreenC.getInstance().setProgress(string.Format("正在加载{0}%", 100), 100);

				// The short delay lets the 100% progress show before the loading screen is
				// disposed.
				this.Invoke("gotoAutoUpdate", 0.5f);
			}
		}
		else if (this.localDllWww != null && this.localDllWww.error != null)
		{
			this.localDllWww.Dispose();

			this.localDllWww = null;

			this.localDllRetries--;

			if (this.localDllRetries <= 0)
			{
				// When local loading keeps failing, reStart reruns the whole chain from the
				// version files.
				this.reStart();
			}
			else
			{
				this.StopCoroutine("loadLocalDll");

				this.StartCoroutine("loadLocalDll", dllName);
			}
		}
	}

	/// <summary>
	/// Resets every retry counter to its starting value and restarts from loadInlayVersion after
	/// 0.5 seconds. The three version fields keep their current values.
	/// </summary>
	private void reStart()
	{
		this.dllPath = UrlManagerC.ResourcesRootPath(string.Empty) + "/";

		this.localDllRetries = 5;

		this.inlayVersionRetries = 5;

		this.serverVersionRetries = 8;

		this.serverDllRetries = 5;

		this.localVersionRetries = 5;

		this.Invoke("delayLoad", 0.5f);
	}

	private IEnumerator loadServerVersionScript()
	{
		string[] lines;

		string versionLine;

		Debug.Log("loadServerVersionScript");

		this.loadStartTime = Time.realtimeSinceStartup;

		this.serverVersionWww = new WWW(this.serverVersionUrl + UrlManagerC.getNewTime());

		this.serverVersionWww.threadPriority = ThreadPriority.High;

		yield return this.serverVersionWww;

		if (this.serverVersionWww.isDone && this.serverVersionWww.error == null)
		{
			lines = this.serverVersionWww.text.Split('\n');

			this.serverVersionWww.Dispose();

			this.serverVersionWww = null;

			// The version is taken from the third line, split on '=', so "code=110" gives 110. A
			// short or malformed file leaves serverVersion at 0, which counts as no update.
			if (lines.Length > 2)
			{
				versionLine = lines[2];

				lines = versionLine.Split('=');

				if (lines.Length >= 2)
				{
					this.serverVersion = long.Parse(lines[1]);

					this.loadLocalDllVersion();
				}
				else
				{
					this.loadLocalDllVersion();
				}
			}
			else
			{
				this.loadLocalDllVersion();
			}
		}
		else if (this.serverVersionWww != null && this.serverVersionWww.error != null)
		{
			this.serverVersionWww.Dispose();

			this.serverVersionWww = null;

			this.serverVersionRetries--;

			if (this.serverVersionRetries <= 0)
			{
				// When the attempts run out, the counter is reset so that the loadServerVersion
				// callback passed to TipDialogC.Show gets a fresh 8 attempts.
				this.serverVersionRetries = 8;

				this.StopCoroutine("loadServerVersionScript");

				TipDialogC.Show("您的网络不给力，点击【重连】继续连接游戏", this.loadServerVersion, null, "重连", "取消", 0, 0);
			}
			else
			{
				this.StopCoroutine("loadServerVersionScript");

				this.StartCoroutine("loadServerVersionScript");
			}
		}
	}

	/// <summary>
	/// Without codeVersion.txt the shipped version is compared to the server version directly. With
	/// inlay 100 and server 110 both DLLs are downloaded; otherwise the version file is created and
	/// the shipped DLLs load.
	/// </summary>
	private void loadLocalDllVersion()
	{
		Debug.Log("loadLocalDllVersion");

		if (File.Exists(this.localVersionPath))
		{
			this.StartCoroutine("loadLocalVersion");
		}
		else
		{
			if (this.inlayVersion < this.serverVersion)
			{
				this.isUpdating = true;

				this.currentDllName = ProtobufDll;

				this.toLoadServerDll();
			}
			else
			{
				this.saveVersion();

				this.gotoNextScene();
			}
		}
	}

	/// <summary>
	/// FileMode.Create truncates any existing file, so the file ends up holding only the larger of
	/// the server and local versions. With server 0 and local 105 it writes 105.
	/// </summary>
	private void saveVersion()
	{
		FileStream stream = null;

		if (!File.Exists(this.localVersionPath))
		{
			stream = new FileStream(this.localVersionPath, FileMode.Create);
		}
		else
		{
			stream = new FileStream(this.localVersionPath, FileMode.Create, FileAccess.Write);
		}

		StreamWriter writer = new StreamWriter(stream);

		writer.Write(Math.Max(this.serverVersion, this.localVersion));

		writer.Close();

		stream.Close();
	}

	private IEnumerator loadLocalVersion()
	{
		Debug.Log("loadLocalVersion");

		this.loadStartTime = Time.realtimeSinceStartup;

		this.localVersionWww = new WWW("file://" + this.localVersionPath);

		this.localVersionWww.threadPriority = ThreadPriority.High;

		yield return this.localVersionWww;

		if (this.localVersionWww.isDone && this.localVersionWww.error == null)
		{
			// The whole file is parsed as one number, as written by saveVersion.
			this.localVersion = long.Parse(this.localVersionWww.text);

			this.localVersionWww.Dispose();

			this.localVersionWww = null;

			this.checkVersion();
		}
		else if (this.localVersionWww != null && this.localVersionWww.error != null)
		{
			this.localVersionWww.Dispose();

			this.localVersionWww = null;

			this.localVersionRetries--;

			if (this.localVersionRetries <= 0)
			{
				this.gotoNextScene();
			}
			else
			{
				this.StopCoroutine("loadLocalVersion");

				this.StartCoroutine("loadLocalVersion");
			}
		}
	}

	/// <summary>
	/// Downloads again only when the server is strictly newer. With local 110 and server 110 it
	/// resaves 110 and loads the local DLLs.
	/// </summary>
	private void checkVersion()
	{
		if (this.localVersion < this.serverVersion)
		{
			this.isUpdating = true;

			this.currentDllName = ProtobufDll;

			this.toLoadServerDll();
		}
		else
		{
			this.saveVersion();

			this.gotoNextScene();
		}
	}

	private void toLoadServerDll()
	{
		this.StartCoroutine("loadServerDllToLocalScript", this.currentDllName);
	}

	/// <summary>
	/// Downloads one bundle from the server, replaces the copy in the writable root, and after
	/// protobuf chains to work. Update watches progress and, once updateStep reaches 4, finishes
	/// the update.
	/// </summary>
	private IEnumerator loadServerDllToLocalScript(string dllName)
	{
		Debug.Log("loadServerDllToLocalScript:" + dllName);

		this.loadStartTime = Time.realtimeSinceStartup;

		this.currentDllName = dllName;

		this.serverDllWww = new WWW(UrlManagerC.GetServerFilePath("/" + dllName) + UrlManagerC.getNewTime());

		this.serverDllWww.threadPriority = ThreadPriority.High;

		yield return this.serverDllWww;

		// An empty but error-free response matches neither branch. serverDllWww stays set, so only
		// the 60-second timeout in Update retries it.
		if (this.serverDllWww.isDone && this.serverDllWww.error == null && this.serverDllWww.bytes.Length > 0)
		{
			this.dllPath = UrlManagerC.ResourcesRootPath(string.Empty) + "/";

			if (File.Exists(this.dllPath + dllName))
			{
				File.Delete(this.dllPath + dllName);
			}

			this.dllPath = this.dllPath.Replace("file://", string.Empty);

			File.WriteAllBytes(this.dllPath + dllName, this.serverDllWww.bytes);

			this.serverDllWww.Dispose();

			this.serverDllWww = null;

			if (dllName == ProtobufDll)
			{
				this.serverDllRetries = 5;

				this.StopCoroutine("loadServerDllToLocalScript");

				this.loadStartTime = Time.realtimeSinceStartup;

				this.updateStep = 3;

				this.StartCoroutine("loadServerDllToLocalScript", WorkDll);
			}
			else if (dllName == WorkDll)
			{
				this.updateStep = 4;
			}
		}
		else if (this.serverDllWww != null && this.serverDllWww.error != null)
		{
			this.serverDllWww.Dispose();

			this.serverDllWww = null;

			this.serverDllRetries--;

			if (this.serverDllRetries <= 0)
			{
				// The counter is reset so that the toLoadServerDll callback passed to
				// TipDialogC.Show restarts with 5 attempts.
				this.serverDllRetries = 5;

				this.StopCoroutine("loadServerDllToLocalScript");

				TipDialogC.Show("您的网络不给力，点击【更新】继续更新游戏", this.toLoadServerDll, null, "更新", "取消", 0, 0);
			}
			else
			{
				this.StopCoroutine("loadServerDllToLocalScript");

				this.StartCoroutine("loadServerDllToLocalScript", dllName);
			}
		}
	}

	private void LateUpdate()
	{
		// Escape also reports the Android back button. The two callbacks passed to TipDialogC.Show
		// quit or do nothing.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			TipDialogC.Show("确定要退出游戏吗？", this.ClickQuitGame, this.ClickDoNothing, "确定退出", "取消退出", 0, 0);
		}
	}

	/// <summary>
	/// Drives the update progress display and watches each in-flight WWW against its own timeout. A
	/// timeout disposes the request, decrements the matching counter, and either restarts that
	/// coroutine or takes the stage's give-up path.
	/// </summary>
	private void Update()
	{
		if (this.isUpdating)
		{
			this.updateProgress = (int)(this.updateStep / 4f * 100f);

			LoadingScreenC.getInstance().setProgress(string.Format("正在更新程序{0}%", this.updateProgress), this.updateProgress);

			// Once both bundles are written, the server version becomes the local version and is
			// saved. gotoNextScene then loads from the root, because, for example, local 110 is
			// greater than inlay 100.
			if (this.updateStep >= 4)
			{
				if (this.serverVersion != 0)
				{
					this.localVersion = this.serverVersion;
				}

				this.isUpdating = false;

				this.saveVersion();

				this.gotoNextScene();

				return;
			}

			if (this.serverDllWww != null)
			{
				if (this.currentDllName == ProtobufDll)
				{
					this.downloadProgress = (int)(this.serverDllWww.progress * 100f);

					LoadingScreenC.getInstance().setProgress(string.Format("正在下载通信协议{0}%", this.downloadProgress), this.downloadProgress);
				}
				else if (this.currentDllName == WorkDll)
				{
					this.downloadProgress = (int)(this.serverDllWww.progress * 100f);

					LoadingScreenC.getInstance().setProgress(string.Format("正在下载程序{0}%", this.downloadProgress), this.downloadProgress);
				}

				// Measured from the start of the current bundle's download, since
				// loadServerDllToLocalScript resets loadStartTime for each bundle.
				if (Time.realtimeSinceStartup - this.loadStartTime > ServerDllTimeout)
				{
					if (this.updateStep < 4)
					{
						Debug.Log("load DLL error:" + this.updateStep);

						this.serverDllRetries--;

						if (this.serverDllRetries <= 0)
						{
							this.serverDllWww.Dispose();

							this.serverDllWww = null;

							this.serverDllRetries = 5;

							this.StopCoroutine("loadServerDllToLocalScript");

							TipDialogC.Show("您的网络不给力，点击【更新】继续更新游戏", this.toLoadServerDll, null, "更新", "取消", 0, 0);
						}
						else
						{
							this.serverDllWww.Dispose();

							this.serverDllWww = null;

							this.StopCoroutine("loadServerDllToLocalScript");

							this.StartCoroutine("loadServerDllToLocalScript", this.currentDllName);
						}
					}
				}
			}
		}

		if (this.inlayVersionWww != null)
		{
			if (Time.realtimeSinceStartup - this.loadStartTime > InlayVersionTimeout)
			{
				Debug.Log("load inlay version error!");

				this.inlayVersionRetries--;

				if (this.inlayVersionRetries <= 0)
				{
					this.inlayVersionWww.Dispose();

					this.inlayVersionWww = null;

					// When the attempts run out, the server check is skipped, as in the
					// coroutine's own error branch.
					this.gotoNextScene();
				}
				else
				{
					this.inlayVersionWww.Dispose();

					this.inlayVersionWww = null;

					this.StopCoroutine("loadInlayVersion");

					this.StartCoroutine("loadInlayVersion");
				}
			}
		}

		if (this.serverVersionWww != null)
		{
			if (Time.realtimeSinceStartup - this.loadStartTime > ServerVersionTimeout)
			{
				Debug.Log("load server version error!");

				this.serverVersionRetries--;

				if (this.serverVersionRetries <= 0)
				{
					this.serverVersionWww.Dispose();

					this.serverVersionWww = null;

					this.serverVersionRetries = 8;

					this.StopCoroutine("loadServerVersionScript");

					TipDialogC.Show("您的网络不给力，点击【重连】继续连接游戏", this.loadServerVersion, null, "重连", "取消", 0, 0);
				}
				else
				{
					this.serverVersionWww.Dispose();

					this.serverVersionWww = null;

					this.StopCoroutine("loadServerVersionScript");

					this.StartCoroutine("loadServerVersionScript");
				}
			}
		}

		if (this.localVersionWww != null)
		{
			if (Time.realtimeSinceStartup - this.loadStartTime > LocalVersionTimeout)
			{
				Debug.Log("load local version error!");

				this.localVersionRetries--;

				if (this.localVersionRetries <= 0)
				{
					this.localVersionWww.Dispose();

					this.localVersionWww = null;

					this.gotoNextScene();
				}
				else
				{
					this.localVersionWww.Dispose();

					this.localVersionWww = null;

					this.StopCoroutine("loadLocalVersion");

					this.StartCoroutine("loadLocalVersion");
				}
			}
		}

		if (this.localDllWww != null)
		{
			if (Time.realtimeSinceStartup - this.loadStartTime > LocalDllTimeout)
			{
				Debug.Log("load local dll error:" + this.currentDllName);

				this.localDllRetries--;

				this.localDllWww.Dispose();

				this.localDllWww = null;

				if (this.localDllRetries <= 0)
				{
					// Local load timeouts share localDllRetries with loadLocalDll's error branch;
					// when it reaches zero, the full chain restarts.
					this.reStart();
				}
				else
				{
					this.StopCoroutine("loadLocalDll");

					this.StartCoroutine("loadLocalDll", this.currentDllName);
				}
			}
		}
	}
}
