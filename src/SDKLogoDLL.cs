using UnityEngine;

/// <summary>
/// The step after the code update: shows the logo and preloads the shared sheets and fonts.
/// </summary>
public class SDKLogoDLL : MonoBehaviour
{
	private void Start()
	{
		UICreateC.createUISprite(this.gameObject, "logo", 0, 0, null, MyUISettingsC.atlasAutoUpdate);

		this.gameObject.AddComponent<LoadResourceC>();
	}
}
