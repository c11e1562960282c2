/*
 * Builds a two-button dialog at runtime. Show creates a fresh object at (x, y), puts a label 60
 * above that point and two buttons 60 below it, and each button's handler then closes the dialog.
 */
using System;
using UnityEngine;

/// <summary>
/// A message with two buttons; either button closes the dialog, then calls its callback when it has
/// one.
/// </summary>
public class TipDialogC : MonoBehaviour
{
	public UILabel label;

	public static void Show(string text, Action onFirst, Action onSecond, string firstLabel, string secondLabel, int x, int y)
	{
		GameObject go = new GameObject("TipDialog");

		go.transform.localPosition = new Vector3(x, y, 0);

		TipDialogC dialog = go.AddComponent<TipDialogC>();

		dialog.label = NGUITools.AddWidget<UILabel>(go);

		dialog.label.text = text;

		dialog.label.transform.localPosition = new Vector3(0, 60, 0);

		// The two buttons are mirrored about the dialog's centre, 120 to the left and 120 to the
		// right, on the same row.
		dialog.addButton(firstLabel, -120, onFirst);

		dialog.addButton(secondLabel, 120, onSecond);
	}

	private void addButton(string text, int x, Action callback)
	{
		ButtonC button = UICreateC.createGameObject(this.gameObject, 0, 0, 0).AddComponent<ButtonC>();

		button.name = text;

		button.atlas = MyUISettingsC.atlasAutoUpdate;

		button.setText(text);

		button.setSize(200, 60);

		button.setLocation(x, -60);

		// The handler captures this dialog and its own callback, so each button knows which object
		// to destroy and which action to run.
		button.onClick = delegate(GameObject go)
		{
			Destroy(this.gameObject);

			// A null callback is allowed: that button then only closes the dialog.
			if (callback != null)
			{
				callback();
			}
		};
	}
}
