using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void J01_Conver()
	{
		GameObject set = null;
		EngineHost.BuildScene(() =>
		{
			var ui = Make("UI", typeof(UI_Conver));
			set = Make("Set");
			Set(ui.GetComponent<UI_Conver>(), "uiSet", set);
			Set(ui.GetComponent<UI_Conver>(), "bg", ui.AddComponent<BoxCollider>());
		});
		EngineHost.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("showAd"));
		Assert.Equal(0, set.transform.localScale.y);
	}
}
