/// <summary>
/// The sheets and fonts that the UI shares, each loaded once into its slot.
/// </summary>
public class MyUISettingsC
{
	public static UIAtlas atlasAutoUpdate;
	public static UIAtlas atlasButton;
	public static UIAtlas atlas_number;
	public static UIAtlas iconantlas1;
	public static UIAtlas iconantlas2;
	public static UIAtlas iconantlas3;
	public static UIAtlas iconantlas4;

	public static UIFont fontUI;
	public static UIFont fontForDanic;
	public static UIFont fontForProgress;
}
