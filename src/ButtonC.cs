/*
 * Builds an NGUI button on its own GameObject at Start: a collider, a sliced background sprite and
 * a label, with press and click listeners. Most setters only store values and raise _needUpdate,
 * and Update then applies them once through changeSize. Selection decides which StyleC skins the
 * background and ImageButtonTestC use. Buttons sharing a groupName register in ButtonGroupC, so
 * clicking one deselects the others.
 */
using UnityEngine;

public  class ButtonC : UnityEngine.MonoBehaviour
{

	protected UISprite _bg;
	public UILabel label;
	private string _groupName;
	public UIEventListener.VoidDelegate onClick;
	private bool _isSelected = false;
	protected BoxCollider _boxCollider;
	private int _depth = 0;
	private float _labelZ = 0;
	/// <summary>
	/// Raised by setters and cleared at the end of changeSize, so several setter calls in one frame
	/// cause a single refresh in Update.
	/// </summary>
	private bool _needUpdate =false;
	private string _text = "button";
	/// <summary>
	/// Zero here, or in _colliderH, means no custom collider size, so the collider follows _w by
	/// _h.
	/// </summary>
	private int _colliderW = 0;
	private int _colliderH = 0;
	private float _colliderZ =0;
	private bool _isChangeColor = false;

	/// <summary>
	/// Read once when the component is created; createChildren copies it to the background, and
	/// later changes to this field don't reach _bg.
	/// </summary>
	public UIAtlas atlas = MyUISettingsC.atlasButton;
	private bool _enabled = true;
	public bool isClickSound = true;

	 public static Vector3 S_nameScale = new Vector3 (18.0f, 18.0f, 1.0f);

	private Color _labelColor = Color.white;
	private UILabel.Effect _effectStyle = UILabel.Effect.Shadow;
	private Color _effectColor = Color.black;
	private   int _fontSize = 24;

	private int _w = 1;
	private int _h = 1;

	private Vector3 _fontValue = Vector3.zero;

	public string styleName = "Button";
	void Start ()
	{
		// Children exist only after Start. Setters called earlier just store values; the pending
		// flag stays raised, so Update applies them afterwards.
		createChildren ();
		
	}
	protected void createChildren ()
	{
		StyleC.init();
		GameObject go = this.gameObject;
		this.gameObject.transform.localScale = new Vector3 (1, 1,1);
		this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
		 _boxCollider = NGUITools.AddWidgetCollider (this.gameObject);
		UIEventListener uiEventListener = UIEventListener.Get (this.gameObject);
		// Press feeds the public onClick delegate, while click drives group selection in onChange.
		uiEventListener.onPress += onPress;
		uiEventListener.onClick += onChange;
		 _bg =  NGUITools.AddWidget<UISlicedSprite>(go);
		_bg.depth = _depth;
		_bg.name = "Background";
		_bg.atlas = atlas;
		_bg.spriteName = StyleC.getValue(styleName, "upSkin");
		_bg.transform.localPosition = new Vector3(0, 0, 0);
		_bg.transform.localScale = new Vector3(_w, _h, 1);

		label =  NGUITools.AddWidget<UILabel>(go);
		
		label.name = "label";
		label.text = "button";
		label.effectStyle = _effectStyle;
		label.effectColor = _effectColor;
		label.transform.localScale = S_nameScale;  
		label.color = _labelColor;
		label.transform.localPosition = new Vector3 (1.0f, 1.0f, _labelZ);
		
		if (MyUISettingsC.fontUI !=null) {
			label.font = MyUISettingsC.fontUI;
		} 
		
		// setSelect and changeSize fetch this component with GetComponent, so it must be added
		// before setSelect runs below.
		ImageButtonTestC ibtn = go.AddComponent<ImageButtonTestC>();
		ibtn.target = _bg;
		setSelect ();
		setDepth (_depth);
		updateLabelZ (_labelZ);

	}
	/// <summary>
	/// A label whose world x is beyond ±50 sits at the local origin, otherwise at (1,1). For
	/// example, world x = -80 gives 80 &gt; 50, so the label goes to (0,0,z).
	/// </summary>
	public void updateLabelZ(float z){
		_labelZ = z;
		if (label != null) {
			if(absFloat(label.transform.position.x)>50){
				label.transform.localPosition = new Vector3 (0.0f, 0.0f, _labelZ);
			}else{
					label.transform.localPosition = new Vector3 (1.0f, 1.0f, _labelZ);
				}
		}
	}
	public float absFloat(float value){
		if (value > 0) 
			return value;
		else
			return -value;
	}

	/// <summary>
	/// Fires onClick when the press goes down, not on release, and only if a delegate is assigned.
	/// </summary>
	private void onPress (GameObject go, bool isPressed)
	{
		if (isPressed == true && onClick != null) {
			onClick (go);
		}
	}
	
	public void setDepth (int depth)
	{
		_depth = depth;
		if (_bg != null) {
			_bg.depth = _depth;
		}
		if (label != null) {
			// The label is drawn two depth steps above the background.
			label.depth = _depth+2;
		}
	}
	
	/// <summary>
	/// Only an unselected, grouped button reacts. reset clears every member, then this one selects
	/// itself. Clicking an already selected button, or any ungrouped one, changes nothing.
	/// </summary>
	private void onChange (GameObject go)
	{
		if (_groupName != null && _isSelected == false) {
			ButtonGroupC.getGroup (_groupName).reset ();
			isSelected = true;
			

				return;
		}
	}
	
	/// <summary>
	/// When selected, all three ImageButtonTestC states use selectedUpSkin, so hover and press show
	/// no change. Otherwise they use the up, over and down skins.
	/// </summary>
	private void setSelect ()
	{
		ImageButtonTestC ibtn  = this.gameObject.GetComponent<ImageButtonTestC>(); 
		if (_isSelected) {
			_bg.spriteName = StyleC.getValue(styleName, "selectedUpSkin");
			ibtn.normalSprite = StyleC.getValue(styleName, "selectedUpSkin");
			ibtn.hoverSprite = StyleC.getValue(styleName, "selectedUpSkin");
			ibtn.pressedSprite = StyleC.getValue(styleName, "selectedUpSkin");
		}else{
			_bg.spriteName =StyleC.getValue(styleName, "upSkin");
			ibtn.normalSprite = StyleC.getValue(styleName, "upSkin");
			ibtn.hoverSprite = StyleC.getValue(styleName, "overSkin");
			ibtn.pressedSprite = StyleC.getValue(styleName, "downSkin");
		}
	}
	/// <summary>
	/// Unlike setSize, assigning w or h doesn't raise _needUpdate; the value shows at the next
	/// changeSize.
	/// </summary>
	public int w {
		get{
				return _w;
		}
		set{ 
				_w = value;
		}
	}
	
	public int h {
		get{
			return _h;
		}
		set{ 
			_h = value;
		}
	}
	public bool isSelected {
		get {
			return _isSelected;
		}
		set {
			if (_isSelected == value) {
				return ;
			}
			
			_isSelected = value;
			// A disabled button keeps its disabled skin; changeSize applies the selection once it is
			// enabled again.
			if (_bg != null && _enabled) {
				setSelect();
			}
		}
	}
	
	/// <summary>
	/// Moves membership: the button leaves its old group and joins the new one. Null leaves all
	/// groups. The selection state is kept.
	/// </summary>
	public string groupName {
		get {
			return _groupName;
		}
		set {
			if (_groupName == value) {
				return ;
			} else if (_groupName != null) {
				ButtonGroupC.getGroup (_groupName).remove (this);
			}
			
			_groupName = value;
			
			if (_groupName != null) {
				ButtonGroupC.getGroup (_groupName).add (this);
			}
		}
	}

	/// <summary>
	/// Declared in the class, it hides Behaviour.enabled. It only changes the skin and collider
	/// through changeSize and doesn't stop the component.
	/// </summary>
	public bool enabled {
		get {
			return _enabled;
		}
		set {
			if (_enabled == value) {
				return ;
			}
			_enabled = value;
			_needUpdate = true;
		}
	}
	public void setFontSize(Vector3 vect){
		_fontValue = vect;
		_needUpdate = true;
	}
	public void setSize (int w,int h)
	{
		_w = w;
		_h = h;
		_needUpdate = true;
	}
	/// <summary>
	/// Applied at once, not deferred; z defaults to -10.
	/// </summary>
	public void setLocation (int x, int y, int z = -10)
	{

		this.gameObject.transform.localPosition =new Vector3 (x, y,  z);

	}
	
	public void setText (string text)
	{
		_text = text;
		_needUpdate = true;
	}
	public string getText(){
		return _text;
	}
	private void changeSize ()
	{
		if (label == null)
			return;
		label.text = _text;
		label.fontSize = _fontSize;
		if (!_enabled) {
			_bg.spriteName = StyleC.getValue (styleName, "disabledSkin");
			ImageButtonTestC ibtn  = this.gameObject.GetComponent<ImageButtonTestC>(); 
			ibtn.normalSprite = StyleC.getValue(styleName, "disabledSkin");
			ibtn.hoverSprite = StyleC.getValue(styleName, "disabledSkin");
			ibtn.pressedSprite = StyleC.getValue(styleName, "disabledSkin");
		} else {
			setSelect();
		}
		// Scale is reset to 1 before MakePixelPerfect, so SetDimensions alone gives the size.
		_bg.transform.localScale = new Vector3(1, 1, 1);
		_bg.MakePixelPerfect();
		_bg.SetDimensions(_w,_h);
		
		// A disabled button's collider is switched off, so it gets no input.
		_boxCollider.enabled = _enabled;
		
		_boxCollider.center = new Vector3(0,0,_colliderZ);
		_boxCollider.size = new Vector3(_w,_h,0);
		
		SetButtonColor(_isChangeColor);
		_needUpdate = false;
		
		// A custom collider size is applied last so it overrides w×h. For example, setSize(200,60)
		// with setColliderSize(240,80) gives a 240×80 collider.
		if(_colliderW!=0 && _colliderH!=0)
		{
			setColliderSize(_colliderW,_colliderH);
		}
	}
	/// <summary>
	/// Stored so that every later changeSize applies it again.
	/// </summary>
	public void setColliderSize(int x,int y){
		_colliderW = x; _colliderH = y; 
		if (_boxCollider != null) {
			_boxCollider.size = new Vector3 (x, y, 0);
		}
	}

	/// <summary>
	/// Changes only the background sprite; the ImageButtonTestC state sprites stay as they are.
	/// </summary>
	public void setNormalState(){
		if (_bg != null) {

			_bg.spriteName = StyleC.getValue(styleName,"upSkin");

		}
	}

	public void setColliderZ(float z){
		_colliderZ = z;
		_needUpdate = true;
	}
	
	void Update(){
		if (_needUpdate) {
			changeSize();
			
			
		}
	}
	/// <summary>
	/// Leaves the group so a later reset never touches this destroyed button.
	/// </summary>
	void OnDestroy(){
		if (_groupName != null) {
			ButtonGroupC.getGroup (_groupName).remove (this);
		}
	}
	
	public void changeLabelColor(Color col){
		// Kept so that a colour set before Start is applied in createChildren.
		_labelColor = col;
		if (label != null) {
			label.color = col;
		}
		
	}
	public void effectStyle(UILabel.Effect ef,Color col){
		_effectStyle = ef;
		_effectColor = col;
		if (label != null) {
			label.effectStyle = _effectStyle;
			label.effectColor = _effectColor;
		}
	}
	public int fontSize{
		set{
			_fontSize = value;
			_needUpdate = true;
		}
	}

	public void SetButtonColor(bool isChangeColor =true){
		
		_isChangeColor = isChangeColor;
		// Before Start there is no background; the flag is stored and changeSize applies it after
		// createChildren.
		if (_bg == null) {
			_needUpdate = true;
			return;
		}
		if(_isChangeColor){

			UIButtonColor buttonColor = this.gameObject.AddComponent<UIButtonColor>();
			buttonColor.tweenTarget = _bg.gameObject;
			
			buttonColor.hover = new Color(0.6f,1.0f,0.2f);
		}

	}


}
