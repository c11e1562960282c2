/*
 * Exercises the UI classes against a test host. Each test starts with Host.Start, then advances
 * frames with Engine.Frame or Host.RunUntil so that deferred work and loading can finish. Its
 * assertions read component fields and the static slots in MyUISettingsC.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class UiTests
{
	// The bar is 690 wide at the design size and narrower on a smaller screen, where its height
	// still keeps the design's 45.
	[Theory]
	[InlineData(1136, 640, 690, 345)]
	[InlineData(568, 320, 345, 172)]
	public void LoadingBarShowsWhatWasSetBeforeItsSheetArrived(int screenW, int screenH, int barW, int fillW)
	{
		Host.Start();
		Screen.width = screenW;
		Screen.height = screenH;
		LoadingScreenC screen = LoadingScreenC.getInstance();
		screen.show(2, 100);
		// Progress is set before the bar's sheet has loaded, so the values must be kept and
		// applied once the Foreground sprite exists.
		screen.setProgress("half", 50);
		Host.RunUntil(() => Host.Find<UISlicedSprite>("Foreground") != null);
		UISlicedSprite background = Host.Find<UISlicedSprite>("Background");
		Assert.Equal((barW, 45, 2), (background.width, background.height, background.depth));
		// The fill is 50 of 100, so half the bar: 345 of 690, and at half size 172, with 172.5
		// rounded down.
		Assert.Equal(fillW, Host.Find<UISlicedSprite>("Foreground").width);
		Assert.Equal("half", Host.Find<UILabel>().text);
		screen.dispose();
		// Disposing also clears the iconantlas3 slot and removes the progress bar object.
		Assert.Null(MyUISettingsC.iconantlas3);
		Assert.Null(Host.Find<LoadProgressBarC>());
	}

	[Fact]
	public void SharedResourcesFillTheirSlotsSkippingLoadedOnes()
	{
		Host.Start();
		UIFont font = new UIFont();
		MyUISettingsC.fontForDanic = font;
		new GameObject("Resources").AddComponent<LoadResourceC>();
		// iconantlas4 is the slot these tests wait on as the sign that loading has finished.
		Host.RunUntil(() => MyUISettingsC.iconantlas4 != null);
		// The font set before loading must still be the same instance, because a slot that is
		// already filled is skipped.
		Assert.Same(font, MyUISettingsC.fontForDanic);
		UIAtlas[] atlases = { MyUISettingsC.iconantlas3, MyUISettingsC.atlas_number, MyUISettingsC.iconantlas1, MyUISettingsC.iconantlas2 };
		Assert.Equal(new[] { "iconantlas3", "number", "iconantlas1", "iconantlas2" }, atlases.Select(a => a.name));
	}

	// A sheet that cannot be had is passed over and the rest still load.
	[Fact]
	public void FailedSharedResourceIsSkipped()
	{
		Host.Start();
		// Streaming assets point at a new, empty directory, and every sheet except the number
		// atlas gets a file, so only that one fails.
		Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(UrlManagerC.ResourcesRootPath("/uiatlas"));
		foreach (string name in new[] { "iconantlas3", "font", "iconantlas1", "iconantlas2", "iconantlas4" })
		{
			File.WriteAllBytes(UrlManagerC.ResourcesRootPath("/uiatlas/" + UrlManagerC.getTypeByPlatForm(name)), new byte[0]);
		}
		new GameObject("Resources").AddComponent<LoadResourceC>();
		Host.RunUntil(() => MyUISettingsC.iconantlas4 != null);
		Assert.Null(MyUISettingsC.atlas_number);
		Assert.NotNull(MyUISettingsC.iconantlas2);
	}

	[Fact]
	public void ButtonAppliesChangesOnUpdateAndSwapsSkins()
	{
		Host.Start();
		ButtonC button = new GameObject("Button").AddComponent<ButtonC>();
		int clicks = 0;
		button.onClick = go => clicks++;
		button.setText("OK");
		button.setSize(200, 60);
		// These settings appear only after the next frame, when the button applies them.
		button.fontSize = 30;
		Engine.Frame();
		UISprite background = button.GetComponentInChildren<UISprite>();
		Assert.Equal(("OK", 30, 200, 60), (button.label.text, button.label.fontSize, background.width, background.height));
		button.gameObject.SendMessage("OnHover", true);
		Assert.Equal(StyleC.getValue("Button", "overSkin"), background.spriteName);
		// A press shows the down skin and fires onClick once.
		Host.Press(button);
		Assert.Equal(StyleC.getValue("Button", "downSkin"), background.spriteName);
		Assert.Equal(1, clicks);
		// Disabling the button switches it to the disabled skin and turns off its collider, so it
		// cannot be clicked.
		button.enabled = false;
		Engine.Frame();
		Assert.Equal(StyleC.getValue("Button", "disabledSkin"), background.spriteName);
		Assert.False(button.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void GroupKeepsOneButtonSelected()
	{
		Host.Start();
		ButtonC[] buttons = Enumerable.Range(0, 3).Select(i => new GameObject("Tab" + i).AddComponent<ButtonC>()).ToArray();
		foreach (ButtonC b in buttons)
		{
			b.groupName = "tabs";
		}
		Engine.Frame();
		Click(buttons[0]);
		Click(buttons[1]);
		// Clicking the selected button again keeps it selected; only another member of the group
		// clears it.
		Click(buttons[1]);
		Assert.Equal(new[] { false, true, false }, buttons.Select(b => b.isSelected));
		buttons[2].groupName = null;
		buttons[2].isSelected = true;
		Object.Destroy(buttons[1].gameObject);
		// Button 2 has left the group and button 1 is destroyed, so clicking button 0 clears
		// neither, and all three read true.
		Click(buttons[0]);
		Assert.Equal(new[] { true, true, true }, buttons.Select(b => b.isSelected));
	}

	private static void Click(ButtonC button)
	{
		// A click is sent as the OnClick message alone, with no press or hover before it.
		button.gameObject.SendMessage("OnClick");
	}

	[Fact]
	public void LocalTestConfigurationFillsSceneData()
	{
		SceneData.center_server = null;
		ServerConfigC.initLocalTest();
		Assert.Equal(("testuser", "test", 0, string.Empty), (SceneData.userID, SceneData.channel, SceneData.market, SceneData.sId));
		// The server URL keeps its six placeholders, {0} to {5}, unfilled at this point.
		Assert.Equal("http://center.game.example/hhsy/center/api.php?r=serverlist&platform={0}&channel={1}&timestamp={2}&openid={3}&sign={4}&flag={5}", SceneData.serverURL);
	}
}
