/*
 * Loads six UI assets one after another as asset bundles and stores each in a shared settings
 * field. Each loadAtlas call handles res[0], removes it, and starts the next call, so the list
 * shrinks by one per step and res[0] always matches the name being handled. Items already present
 * are skipped without a download, and failed downloads are dropped.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LoadResourceC : MonoBehaviour {

	private List<string> res;
	
	public LoadResourceC(){
		
		// Order here is the load order.
		List<string> list = new List<string>();
		list.Add ("iconantlas3");
		list.Add ("font");
		list.Add ("number");
		list.Add ("iconantlas1");
		list.Add ("iconantlas2");
		list.Add ("iconantlas4");
		
		res = list;
		
	}
	
	private void Start(){
		// The chain runs only when the last item in the list is not loaded yet.
		if (MyUISettingsC.iconantlas4 == null) {
			StartCoroutine(loadAtlas(res[0]));
		}
	}
	
	IEnumerator loadAtlas(string resName){
		// getObject returns null for unknown names, which sends them to a download.
		if (getObject (resName) != null) {
			res.RemoveAt(0);
			if(res.Count > 0){
				StartCoroutine(loadAtlas(res[0]));
			}
			yield break;
		}
		string path;
		path = UrlManagerC.ModelPath(resName, "uiatlas");
		if(UrlManagerC.useResourcesAtlas){
			// Question marks are stripped from this path form.
			path = UrlManagerC.ModuleAtlasPath (resName, string.Empty, "uiatlas").Replace ("?", string.Empty);
		}
		WWW bundle = new WWW(path);
		bundle.threadPriority = ThreadPriority.High;
		yield return bundle;
		// Unlike the bar's loader, a failed request is not retried: the item is removed and the
		// chain goes on.
		if(bundle.error != null){
			bundle.Dispose();
			res.RemoveAt(0);
			if(res.Count > 0){
				StartCoroutine(loadAtlas(res[0]));
			}
			yield break;
		}
		if(resName == "font"){
			// The font bundle's asset is named differently from its bundle.
			MyUISettingsC.fontForDanic = bundle.assetBundle.Load ("MyDanicFont",typeof(UIFont)) as UIFont;
		}if(resName == "number"){
			MyUISettingsC.atlas_number = bundle.assetBundle.Load("number",typeof(UIAtlas)) as UIAtlas;
		}if(resName == "iconantlas1"){
			MyUISettingsC.iconantlas1 = bundle.assetBundle.Load("iconantlas1",typeof(UIAtlas)) as UIAtlas;
		}if(resName == "iconantlas2"){
			MyUISettingsC.iconantlas2 = bundle.assetBundle.Load("iconantlas2",typeof(UIAtlas)) as UIAtlas;
		}if(resName == "iconantlas3"){
			MyUISettingsC.iconantlas3 = bundle.assetBundle.Load("iconantlas3",typeof(UIAtlas)) as UIAtlas;
		}if(resName == "iconantlas4"){
			MyUISettingsC.iconantlas4 = bundle.assetBundle.Load("iconantlas4",typeof(UIAtlas)) as UIAtlas;
		}
		bundle.assetBundle.Unload(false);
		bundle.Dispose();
		res.RemoveAt(0);
		if(res.Count > 0){
			StartCoroutine(loadAtlas(res[0]));
		}
	}
	
	private UnityEngine.Object getObject(string str){
		switch (str) {
		case "font":
			return MyUISettingsC.fontForDanic;
		case "number":
			return MyUISettingsC.atlas_number;
		case "iconantlas1":
			return MyUISettingsC.iconantlas1;
		case "iconantlas2":
			return MyUISettingsC.iconantlas2;
		case "iconantlas3":
			return MyUISettingsC.iconantlas3;
		case "iconantlas4":
			return MyUISettingsC.iconantlas4;
		}
		return null;
	}
}
