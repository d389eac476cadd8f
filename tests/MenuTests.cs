using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void J4_PlayOrEditMenuLeadsToEachScreen()
	{
		Host.LoadScene("WBPlayOrEditScene");
		Assert.True(Host.ClickGUI("PLAY"));
		Assert.Equal("WBChoosePlayLevel", Application.loadedLevelName);
		Host.LoadScene("WBPlayOrEditScene");
		Host.ClickGUI("EDIT");
		Assert.Equal("WBChooseEditLevel", Application.loadedLevelName);
		Host.LoadScene("WBPlayOrEditScene");
		Host.ClickGUI("BACK");
		Assert.Equal("WBProfileManagerScene", Application.loadedLevelName);
	}
}
