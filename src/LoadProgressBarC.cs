/*
 * Builds and drives a horizontal loading bar out of NGUI sprites from one shared atlas, which it
 * fetches as an asset bundle on start. Start launches the download and, while the shared atlas is
 * still null, polls createChildren every 0.01 seconds until it can build the widgets. setText and
 * setValue may be called before the widgets exist: text is parked in param and the fill width in
 * fgW, and both are applied when the widgets are built. setDepth keeps the pieces in a fixed
 * stacking order above a base depth.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class LoadProgressBarC : MonoBehaviour {

	/// <summary>
	/// Bar width in pixels; 0 means not yet computed, so whichever of createChildren or setValue
	/// runs first computes it.
	/// </summary>
	int w = 0;
	float scale;

	/// <summary>
	/// Current fill width in pixels, kept so widgets built later start at the last value set.
	/// </summary>
	int fgW;

	public UISlicedSprite bg;
	protected UISlicedSprite foreground;
	protected UISprite tipBg;
	private UISprite leftIcon;
	private UISprite rightIcon;
	protected UILabel label;

	private UIPanel panel = null;

	int depth = 0;
	/// <summary>
	/// Holds the label text until the label widget exists.
	/// </summary>
	Dictionary<string,object> param = new Dictionary<string,object> ();
	
	private void Start(){		
		 
		StartCoroutine("loadAtlas", "iconantlas3");
		
		if (! param.ContainsKey ("label")) {
			param["label"]=string.Empty;
		}
		if (MyUISettingsC.iconantlas3 == null) {
			InvokeRepeating("createChildren", 0.01f, 0.01f);
		} else {
			createChildren();
		}
	}
	
	IEnumerator loadAtlas(string resName){
		string path;
		path = UrlManagerC.ResourcesRootPath (string.Empty) + "/uiatlas/" + UrlManagerC.getTypeByPlatForm (resName);
		if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor){
			path = UrlManagerC.GetServerFilePath ("/uiatlas/" + UrlManagerC.getTypeByPlatForm(resName));
		}else if(!System.IO.File.Exists(path)){
			path = UrlManagerC.GetInlayFilePath ("hhshResources/uiatlas/" + UrlManagerC.getTypeByPlatForm (resName));
		}else if(System.IO.File.Exists(path)){ 
			path = "file://"+path;
		} 
		WWW bundle = new WWW(path);
		bundle.threadPriority = ThreadPriority.High;
		yield return bundle;
		if(bundle.error == null){
			MyUISettingsC.iconantlas3 = bundle.assetBundle.Load("iconantlas3",typeof(UIAtlas)) as UIAtlas;
			// Unload(false) frees the bundle but keeps the loaded atlas usable.
			bundle.assetBundle.Unload(false);
		}else{
			StartCoroutine ("loadAtlas", "iconantlas3");
		}
		bundle.Dispose();
	}
	
	protected void createChildren(){
		
		// Called on each poll; returns until the atlas is present, then CancelInvoke ends the
		// polling.
		if (MyUISettingsC.iconantlas3 == null) {
			return;
		}
		
		CancelInvoke ();
		
		GameObject go = this.gameObject;
		
		if (w == 0) {
			
			scale = MainWinUtilC.calWinScale (1136, 640, true, Screen.width, Screen.height);
			// w is taken before scale is clamped, so a small screen shrinks the bar while sprites
			// keep at least scale 1, e.g. scale 0.5 gives w 345 and sprite scale 1.
			w = (int)(scale * 690f);
			if (scale < 1) {
				scale = 1;
			}
		}
		
		bg = NGUITools.AddWidget<UISlicedSprite>(go);
		bg.name = "Background";
		bg.pivot = UIWidget.Pivot.Left;
		bg.atlas = MyUISettingsC.iconantlas3;
		bg.spriteName = "progressBar_bg4";
		bg.transform.localPosition = Vector3.zero;
		bg.transform.localScale = Vector3.one;
		bg.SetDimensions(w, (int)(45f*scale));
		
		foreground = NGUITools.AddWidget<UISlicedSprite>(go);
		foreground.name = "Foreground";
		foreground.pivot = UIWidget.Pivot.Left;
		foreground.atlas = MyUISettingsC.iconantlas3;
		foreground.spriteName = "progressBar_fg4";
		foreground.transform.localPosition = new Vector3(0, 0, 0);
		foreground.transform.localScale = Vector3.one;
		// Foreground is 20 pixels shorter than the background, e.g. 25 against 45 at scale 1.
		foreground.SetDimensions (fgW, (int)(45f * scale - 20));
		
		
		GameObject bgbox = UICreateC.createGameObject (go,0,0,0);
		panel = bgbox.AddComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		// Clip range is centre then size: for w 690 the centre x is 365 and the width 740,
		// spanning about -5 to 735, so the mirrored right icon at x = w stays inside.
		panel.clipRange = new Vector4(w/2+20,15,w+50,200);
		panel.clipSoftness = new Vector2(2,2);
		panel.clipOffset = Vector2.zero;
		panel.anchorOffset = false;
		panel.widgetsAreStatic = false;
		
		tipBg = UICreateC.createUISprite (bgbox, "progressBar_tip4", 0, 0, null, MyUISettingsC.iconantlas3);
		tipBg.name = "tipBg";
		tipBg.pivot = UIWidget.Pivot.Right;
		tipBg.spriteName = "progressBar_tip4";
		// Tip sits just right of the fill end and moves with it in setValue.
		tipBg.transform.localPosition = new Vector3 (fgW + 17f * scale, 6*scale, 0f);
		tipBg.transform.localScale = Vector3.one*scale;
		
		leftIcon = UICreateC.createUISprite (go, "progressBar_icon4", 0, 0, null, MyUISettingsC.iconantlas3);
		leftIcon.name = "leftIcon";
		leftIcon.pivot = UIWidget.Pivot.Center;
		leftIcon.spriteName = "progressBar_icon4";
		leftIcon.transform.localPosition = new Vector3 (0f, 0f, 0f);
		leftIcon.transform.localScale = Vector3.one*scale;
		
		rightIcon = UICreateC.createUISprite (bgbox, "progressBar_icon4", 0, 0, null, MyUISettingsC.iconantlas3);
		rightIcon.name = "rightIcon";
		rightIcon.pivot = UIWidget.Pivot.Center;
		rightIcon.spriteName = "progressBar_icon4";
		rightIcon.transform.localPosition = new Vector3 (w, 0, 0f);
		// Negative x scale mirrors the left icon.
		rightIcon.transform.localScale = new Vector3(-1,1,1)*scale;
		
		label = NGUITools.AddWidget<UILabel> (go);
		label.fontSize = 25;
		label.bitmapFont = MyUISettingsC.fontForDanic;
		label.pivot = UIWidget.Pivot.Center;
		label.text = param ["label"].ToString ();
		label.transform.localScale = Vector3.one * scale;
		label.transform.localPosition = new Vector3 (w / 2, 0, - 1);
		label.width = 400;
		label.SetDimensions (w, 40);
		label.bitmapFont = MyUISettingsC.fontForProgress;
		
		// Applies any depth set before the widgets existed.
		setDepth (depth);
	}
	
	public void setText (string str) {
		if (label != null) {
			label.text = str;
		} else {
			param ["label"] = str;
		}
	}
	
	public void setLocation(float x, float y){
		this.gameObject.transform.localPosition = new Vector3 (x,y, 0);
	}
	
	/// <summary>
	/// Each child gets its own offset from the base: background +0, fill +1, tip +2, label +3,
	/// panel +4, left icon +5, right icon +6.
	/// </summary>
	public void setDepth(int value){
		depth = value;
		if (bg != null) {
			bg.depth = depth;
		}
		if (foreground != null){ 
			foreground.depth = depth + 1;
		}
		if (tipBg != null) {
			tipBg.depth = depth + 2;
		}
		if (label != null) {
			label.depth = depth + 3;
		}
		if (panel !=null) {
			panel.depth = depth+4;
		}
		if (leftIcon != null) {
			leftIcon.depth = depth + 5;
		}
		if (rightIcon != null) {
			rightIcon.depth = depth + 6;
		}
	}
	
	public void setValue(int per){
		if (w == 0) {
			
			scale = MainWinUtilC.calWinScale (1136, 640, true, Screen.width, Screen.height);
			w = (int)(scale * 690f);
			if (scale < 1) {
				scale = 1;
			}
		}
		// per is a percentage; integer math truncates, e.g. w 690 and per 33 give 227.
		fgW = w*per/100;
		if (foreground) {
			foreground.SetDimensions (fgW, (int)(45f * scale - 20));
			tipBg.transform.localPosition = new Vector3 (fgW + 17f * scale, 6*scale, 0f);
		}
		
	}
	

	public void dispose(){
		// Stops loading and polling, and clears the shared sheet so the next bar fetches it again.
		StopCoroutine ("loadAtlas");
		CancelInvoke ();

		MyUISettingsC.iconantlas3 = null;
	}

}
