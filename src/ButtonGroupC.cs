/*
 * Keeps a static registry of named groups, each a list of components without duplicates. ButtonC
 * joins and leaves groups as its groupName changes or it is destroyed, and reset deselects every
 * member.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ButtonGroupC
{
	private   List<Component> _list = new List<Component> ();
	
	public   ButtonGroupC ()
	{
		//nothing
	
	}
	
	private static Dictionary<string,ButtonGroupC> _dic = new Dictionary<string,ButtonGroupC> ();
	
	/// <summary>
	/// An unknown name creates an empty group, so lookups never fail.
	/// </summary>
	public   static ButtonGroupC getGroup (string name)
	{
	
		if (!_dic.ContainsKey (name))
			_dic [name] = new ButtonGroupC ();
		return _dic [name];
	}
	
	public void add (Component c)
	{
	
		if (this._list.IndexOf (c) < 0) {
			this._list.Add (c);
		}
	}
	public void remove (Component comp)
	{
		if (this._list.IndexOf (comp) >= 0) {
			this._list.Remove (comp);
		}
	
	}
	
	public void reset ()
	{
		
		int len = this._list.Count; 
		Component comp;
		
		for (int i = 0; i < len; i++) {
			comp = this._list [i];
			
			(comp as ButtonC).isSelected = false;
		}
		
	}
}
