using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Where each file lives: the writable resources root, the inlay shipped with the game, and the CDN.
/// </summary>
public class UrlManagerC
{
	// The channel's folder on the CDN ("/dir"), empty for the root.
	public static string ࢸ = string.Empty;

	// Set, the start-up goes straight on without updating its code.
	public static bool ࡥ = false;

	public static bool useResourcesAtlas = false;

	public static string ResourcesRootPath(string sub)
	{
		return Application.persistentDataPath + "/hhshResources" + sub;
	}

	/// <summary>
	/// URL of a file in the inlay: on Android the engine's streaming assets path is already a
	/// jar:file:// URL into the package; elsewhere it is a folder.
	/// </summary>
	public static string GetInlayFilePath(string path)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return Application.streamingAssetsPath + "/" + path;
		}

		return "file://" + Application.streamingAssetsPath + "/" + path;
	}

	public static string GetServerFilePath(string path)
	{
		return "http://" + SceneData.cdn_server + ࢸ + path;
	}

	// A query that differs on every call, so no cache answers in the server's place.
	public static string getNewTime()
	{
		return "?t=" + DateTime.Now.Ticks;
	}

	public static string getTypeByPlatForm(string name)
	{
		return name + (Application.platform == RuntimePlatform.IPhonePlayer ? "_ios" : "_android") + ".unity3d";
	}

	/// <summary>
	/// The local copy under the resources root when there is one, else the inlay's.
	/// </summary>
	public static string ModelPath(string name, string folder)
	{
		string file = folder + "/" + getTypeByPlatForm(name);

		if (File.Exists(ResourcesRootPath("/" + file)))
		{
			return "file://" + ResourcesRootPath("/" + file);
		}

		return GetInlayFilePath("hhshResources/" + file);
	}

	/// <summary>
	/// A sheet on the CDN, in the module's own folder under folder when module is not empty.
	/// </summary>
	public static string ModuleAtlasPath(string name, string module, string folder)
	{
		string moduleFolder = module.Length > 0 ? "/" + module : string.Empty;

		return GetServerFilePath("/" + folder + moduleFolder + "/" + getTypeByPlatForm(name));
	}
}
