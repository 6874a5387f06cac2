/*
 * Covers the older level-select and panel-menu scenes. TEMP fills totals and the prize panel from
 * the chosen level and refuses to load a demo scene with no lives left. MyUIManagerMenu shows one
 * left-button group at a time.
 */
using UnityEngine;
using Xunit;

public class OlderMenuTests : GameTest
{
	[Fact]
	public void LevelSelectShowsTotalsAndPrizeAndPlaysTheChosenDemo()
	{
		Start("LevelSelect");
		TEMP t = Get<TEMP>();
		Assert.Equal("50", t.totalGemsCount.text);
		Assert.Equal("10", t.totalLivesCount.text);
		Assert.Equal("0", t.totalCoinsCount.text);
		Assert.Equal(50, PlayerPrefs.GetInt("TotalGems"));
		Assert.Equal(1, PlayerPrefs.GetInt("TempLivesVal")); // level 1's lives, not its 10 gems
		// The prize panel reads the last opened level, here 2: 30 gems and 2 lives.
		Run("click TEMP.OpenPrizePanel 3", "click TEMP.OpenPrizePanel 2");
		Assert.True(t.levelSelectionPanel.activeSelf);
		Assert.Equal("30", t.gemsCount.text);
		Assert.Equal("2", t.livesCount.text);
		Run("click TEMP.PlayScene", "wait 0.1");
		Assert.Equal("New_Demo 3", Scene);
	}

	[Fact]
	public void LevelSelectStaysWithoutLives()
	{
		Start("LevelSelect", () => Pref("TotalLives", 0));
		// With TotalLives 0, PlayScene keeps the player on LevelSelect.
		Run("click TEMP.OpenPrizePanel 0", "click TEMP.PlayScene", "wait 0.1");
		Assert.Equal("LevelSelect", Scene);
	}

	[Fact]
	public void MenuPanelsLeftButtonsSwitchPanelsAndMapsOpen()
	{
		Start("MenuPanels");
		MyUIManagerMenu m = Get<MyUIManagerMenu>();
		Run("click MyUIManagerMenu.StoreLeftPressed");
		Assert.True(m.StoreRightPanel.activeSelf && m.StoreTopPanel.activeSelf);
		Assert.False(m.PlayRightPanel.activeSelf || m.PlayTopPanel.activeSelf || m.StatsRightPanel.activeSelf);
		// The chosen left button turns white and the others grey.
		Assert.Equal(Color.white, m.StoreLeftButton.color);
		Assert.Equal(Color.grey, m.PlayLeftButton.color);

		// A map opens over the Play group, replacing its right panel but keeping the top one.
		Run("click MyUIManagerMenu.PlayLeftPressed", "click MyUIManagerMenu.MountainMapOpen");
		Assert.False(m.PlayRightPanel.activeSelf || m.StoreRightPanel.activeSelf);
		Assert.True(m.MountainPanel.activeSelf && m.PlayTopPanel.activeSelf);
		// Another left button closes the open map.
		Run("click MyUIManagerMenu.StatsLeftPressed");
		Assert.False(m.MountainPanel.activeSelf);
	}
}
