/*
 * Drives the menus through press, tap, toggle and show commands. It checks pausing, reload
 * interstitials, the settings and credits panels, saved toggles, sharing and leaderboards, and the
 * persistent music manager.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Host
{
    [Fact]
    public void PauseHoldsTheGameStillAndReloadShowsAnInterstitialEveryThirdPlay()
    {
        Launch();
        // This tap must not throw anything, because soundShoot stays unplayed.
        Run("press StartGame 2", "wait 1", "tap 440 817");
        Assert.Equal(0, Controller.cannon.soundShoot.playCount);
        Vector2 indicator = Ui.labelWaveIndicator.rectTransform.anchoredPosition;
        // While paused for 2 seconds, the wave indicator must not move, a tap must create no
        // projectile and no enemies may appear.
        string shown = Run("press Pause", "wait 2", "tap 240 600", "show");
        Assert.Equal(indicator, Ui.labelWaveIndicator.rectTransform.anchoredPosition);
        Assert.Contains("buttonContinue: Continuar", shown);
        Assert.DoesNotContain("projectile", shown);
        Assert.Empty(Enemies);
        Run("press Continue", "wait 1.5");
        Assert.NotEmpty(Enemies);

        // PlayCount starts at 0 in Host. The story game above and this Classic game are plays one
        // and two, so neither reload shows an interstitial.
        string log = Run("press ReloadScreen", "press StartGame 1", "press ReloadScreen");
        Assert.DoesNotContain("interstitial shown", log);
        // The third started game shows exactly one interstitial on reload, returns to the menu and
        // leaves time running normally even though a pause happened earlier.
        log = Run("press StartGame 1", "press ReloadScreen", "show");
        Assert.Single(Regex.Matches(log, "interstitial shown"));
        Assert.Contains("buttonClassicMode: Clásico", log);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SettingsAndCreditsPanelsAndTogglesKeptAcrossLaunches()
    {
        Launch();
        string shown = Run("press ShowSettingsPanel", "wait 0.4", "show");
        Assert.Contains("panels: panelSettings", shown);
        Assert.DoesNotContain("buttonClassicMode", shown);
        // Mute pauses AudioListener, and the language toggle switches the labels to English.
        Run("toggle mute", "toggle language");
        Assert.True(AudioListener.pause);
        shown = Run("press HideSettingsPanel", "press ShowCreditsPanel", "show");
        Assert.Contains("panels: panelCredits", shown);
        Assert.Contains("panelLabelMusic: Music", shown);
        shown = Run("press HideCreditsPanel", "show");
        // With no panel open the panels line is empty.
        Assert.Contains("panels: \n", shown);
        Assert.Contains("buttonClassicMode: Classic", shown);

        // Resetting the pause by hand means the true read after relaunch must come from the saved
        // toggle, not the earlier call.
        AudioListener.pause = false;
        Launch();
        shown = Run("show");
        Assert.Contains("muteToggle: on", shown);
        Assert.Contains("languageToggle: on", shown);
        Assert.Contains("buttonStoryMode: Story", shown);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void SharesTheResultAndShowsLeaderboardsAndAchievements()
    {
        Launch();
        Run("press StartGame 1");
        PlayUntil(() => OnScreen(Ui.panelGameOver));
        // The score is read after game over, and both the Spanish post text and the Classic
        // leaderboard must carry that same number.
        int score = Controller.classicMode.Score;
        string log = Run("press PostFacebookClassic", "press ShowLeaderboards", "press ShowAchievments");
        Assert.Contains("Facebook post: Detuve a " + score + " Trumps en el modo de juego \"Clásico\"", log);
        Assert.Contains("LEADERBOARD_ID_CLASSIC " + score, log);
        Assert.Contains("Play Games achievements:", log);
    }

    [Fact]
    public void OneMusicManagerSurvivesReloads()
    {
        Launch();
        AudioManager music = AudioManager.Instance;
        Run("press StartGame 1", "press ReloadScreen", "wait 0.1");
        // A reload must not leave a second AudioManager, and the surviving one is the instance
        // seen at launch, still holding its AudioSource.
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
        Assert.Same(music, AudioManager.Instance);
        Assert.NotNull(music.AudioSource);
    }
}
