using UnityEngine;

/// <summary>
/// Makes the plain objects and sprites that the views are built from.
/// </summary>
public class UICreateC
{
	public static GameObject createGameObject(GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject("GameObject");

		go.transform.parent = parent.transform;

		go.transform.localPosition = new Vector3(x, y, z);

		return go;
	}

	/// <summary>
	/// A sprite on a child of parent; its object takes name, or the sprite's name when name is null.
	/// </summary>
	public static UISprite createUISprite(GameObject parent, string spriteName, float x, float y, string name, UIAtlas atlas)
	{
		UISprite sprite = NGUITools.AddWidget<UISprite>(parent);

		sprite.name = name ?? spriteName;

		sprite.atlas = atlas;

		sprite.spriteName = spriteName;

		sprite.transform.localPosition = new Vector3(x, y, 0f);

		return sprite;
	}
}
