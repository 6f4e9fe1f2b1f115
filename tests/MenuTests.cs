/*
 * Drives the Start and MainMenu scenes through Play and checks GUIController panels, saved
 * switches, audio volume, scene changes and printed ad lines. Menu loads the menu with chosen
 * tutorial and progress values and waits one step before handing back the controller. Each test
 * then clicks buttons by name and checks which panels are active.
 */
using GlobalScripts;
using I2.Loc;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The 0.1 s wait lets the scene's scripts set up their panels before the controller is
    /// returned.
    /// </summary>
    static GUIController Menu(int guide = 1, int progress = 0)
    {
        Play.Load("MainMenu", guide, progress);
        Play.Run("wait 0.1");
        return Play.Find("UI Root").GetComponent<GUIController>();
    }

    [Fact]
    public void StartLoadsTheMenuInChineseAfterTwoSeconds()
    {
        // The language is set to English first, so the check proves Start switches it to Chinese.
        // The scene change comes between 1.9 and 2.1 s.
        LocalizationManager.CurrentLanguage = "English";
        Play.Load("Start");
        Play.Run("wait 1.9");
        Assert.Equal("Start", Engine.Scene);
        Assert.Equal("Chinese", LocalizationManager.CurrentLanguage);
        Play.Run("wait 0.2");
        Assert.Equal("MainMenu", Engine.Scene);
    }

    [Fact]
    public void MenuOpensWithTheTutorialHintAndTheSavedSwitches()
    {
        Play.Load("MainMenu", guide: 0);
        // Play.Load resets these globals to true and the award pref to 0. They are therefore
        // changed after Load and before the first wait, when the menu reads them.
        GlobalInfo.isSound = GlobalInfo.isMusic = false;
        PlayerPrefs.SetInt(GUIController.IsGetEvaluateAward, 1);
        Play.Run("wait 0.1");
        var gui = Play.Find("UI Root").GetComponent<GUIController>();
        Assert.True(gui.MainGuide.activeSelf);
        Assert.True(gui.soundf.activeSelf && !gui.soundt.activeSelf);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(gui.musicf.activeSelf && !gui.musict.activeSelf);
        Assert.False(gui.Prise.activeSelf);
    }

    [Fact]
    public void SavedProgressUnlocksTheNextLevel()
    {
        var gui = Menu(progress: 2);
        // Progress 2 unlocks the first three levels, so only indexes 3 and 4 keep their lock.
        for (int i = 0; i < 5; i++)
            Assert.Equal(i >= 3, gui.lockImage[i].activeSelf);

        Play.Load("MainMenu", progress: 5);
        // Progress 5 loads without printing any line that contains "error".
        Assert.DoesNotContain("error", Play.Run("wait 0.1"));
    }

    [Fact]
    public void MenuButtonsMoveBetweenPanelsAndStepTheTutorial()
    {
        // During the tutorial each panel change also moves the tutorial hint along, and no banner
        // is requested.
        var gui = Menu(guide: 0);
        var output = Play.Run("click ClickPlay");
        Assert.True(gui.briefingMenu.activeSelf && !gui.MainMenu.activeSelf);
        Assert.True(gui.BrieGuide.activeSelf && !gui.MainGuide.activeSelf);
        output += Play.Run("click ClickNext");
        Assert.True(gui.LevelSelect.activeSelf && !gui.briefingMenu.activeSelf);
        Assert.True(gui.LevelGuide.activeSelf && !gui.BrieGuide.activeSelf);
        Assert.DoesNotContain("ad: banner main", output);
        Assert.DoesNotContain("ad: banner level", output);

        Play.Run("click ClickBack");
        Assert.True(gui.MainMenu.activeSelf && !gui.LevelSelect.activeSelf);
        Play.Run("click ClickExit");
        Assert.True(gui.ExitMenu.activeSelf && !gui.MainMenu.activeSelf);
        Play.Run("click ClickNo");
        Assert.True(gui.MainMenu.activeSelf && !gui.ExitMenu.activeSelf);
        Play.Run("click ClickMore", "click OnClickSet");
        Assert.True(gui.Aboutus.activeSelf && gui.Setting.activeSelf);
        Play.Run("click CloseClickSet");
        Assert.False(gui.Setting.activeSelf);
        Play.Run("click ClickExit", "click ClickYes");
        // Confirming exit ends the application.
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void BannersShowOnceTheTutorialIsDone()
    {
        // With the tutorial done (guide 1), both menu banners are requested at the bottom.
        Menu();
        var output = Play.Run("click ClickPlay", "click ClickNext");
        Assert.Contains("ad: banner main at Bottom", output);
        Assert.Contains("ad: banner level at Bottom", output);
    }

    [Fact]
    public void SoundAndMusicToggle()
    {
        var gui = Menu();
        // One click on each button turns both switches off and mutes the listener. A second click
        // turns them back on.
        Play.Run("click ClickSound", "click ClickMusic");
        Assert.False(GlobalInfo.isSound);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(gui.soundf.activeSelf && !gui.soundt.activeSelf);
        Assert.False(GlobalInfo.isMusic);
        Assert.True(gui.musicf.activeSelf && !gui.musict.activeSelf);
        Play.Run("click ClickSound", "click ClickMusic");
        Assert.True(GlobalInfo.isSound && GlobalInfo.isMusic);
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(gui.soundt.activeSelf && gui.musict.activeSelf);
    }

    [Fact]
    public void RatingPromptGoesToTheMarketOrCloses()
    {
        var gui = Menu();
        // Load resets the award pref to 0, so the rating prompt shows. Praising opens the market
        // and closing also hides the prompt.
        Assert.True(gui.Prise.activeSelf);
        Assert.Contains("ad: market", Play.Run("click OnClick_btnPraise"));
        Assert.False(gui.Prise.activeSelf);
        gui = Menu();
        Play.Run("click Close_Praise");
        Assert.False(gui.Prise.activeSelf);
    }

    [Fact]
    public void ChosenLevelLoadsThroughLoadingIntoItsMission()
    {
        Menu(progress: 4);
        // Level 3 loads BattleField with Mission3, and it is played with the big ship rather than
        // the small one.
        Play.Run("click ClickPlay", "click ClickNext", "click ClickLevel 3", "wait 0.05");
        Assert.Equal("BattleField", Engine.Scene);
        Assert.Equal(3, GlobalInfo.levelnumber);
        Assert.NotNull(Play.Find("Mission3"));
        Assert.NotNull(Play.Find("BigShip"));
        Assert.Null(Play.Find("SmallShip"));
    }
}
