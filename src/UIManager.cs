/*
 * Drives the game's menus, in-game labels and end-of-game panels from one component in the scene.
 * Awake restores the saved mute and language choices, fills the high-score labels, starts the
 * Facebook and Google Play Games SDKs and hides the gameplay widgets. StartGame then hides the
 * menu, shows the labels for the chosen mode and hands the mode to GameController. Panels and
 * buttons appear through DOTween scale and position tweens, and pausing works by setting
 * Time.timeScale to zero. The language and mute choices live in PlayerPrefs and are read again
 * wherever text or sound depends on them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.MiniJSON;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Receives the chosen mode from StartGame and the Paused flag from Pause and Continue.
    /// </summary>
    public GameController gameController;

    public Image overlay;
    public GameObject panelGameOver, panelStoryGameOver;
    public GameObject panelSettings, panelCredits;

    public Text labelScore, labelWave, labelWaveIndicator, labelAmmo, labelAmmoAdvise;
    public Text labelClassicHighScore, labelStoryHighScore, labelAmmoHighScore, labelRobotFrenzyHighScore;
    public Text panelLblScore, panelLblRecord, panelScore, panelRecord, panelStoryLblTitle, panelStoryLblMessage;
    public Toggle muteToggle, languageToggle;

    public Text buttonClassicMode, buttonStoryMode, buttonAccuracyMode, buttonRobotMode;
    public Button buttonLeaderboards, buttonAchievements;
    public Text buttonLeaderboardsText, buttonAchievementsText;
    public Text buttonSettings, buttonCredits;
    public Text buttonPause, buttonContinue, buttonReload;
    public Text panelGameOverTitle, panelLabelScore, panelLabelRecord;
    public Text panelSettingsTitle, panelCreditsTitle;
    public Text panelLabelProgramming, panelLabelGraphics, panelLabelMusic, panelLabelSounds;

    public Image PowerUpIcon, PowerUpBarBackground, PowerUpBar, panelStoryImage, imageArrow;
    public Button panelClassicFacebookButton, panelClassicReplayButton, panelStoryFacebookButton, panelStoryReplayButton;

    public Sprite spriteStoryVictorious, spriteStoryLoser;

    public Sprite spritePowerUpTomato, spritePowerUpCake, spritePowerUpSlowTime;

    /// <summary>
    /// Collider on the pause text's object, cached in Awake and used by TouchingPause for hit
    /// tests.
    /// </summary>
    private Collider2D pauseCollider;
    /// <summary>
    /// Full size of the power-up bar as laid out in the scene. It is captured in Awake before any
    /// resize, so UpdatePowerUpBar can always scale the width from it.
    /// </summary>
    private Vector2 _powerUpBarOriginalSize;

    #region MonoBehaviour

    void Awake()
    {
        // Settings come first so the mute state is applied and the toggles match the stored values
        // before any text is set; SetLanguage then reads the same language key on its own.
        LoadSettings();
        LoadLocalHighScores();
        SetLanguage();
        InitializeFacebook();

        DisableGameplayUIElements();

        // Time.timeScale is static and survives a scene reload. Pause sets it to 0, so a reload
        // made while paused would otherwise start frozen.
        Time.timeScale = 1f;

        pauseCollider = buttonPause.GetComponent<Collider2D>();
        _powerUpBarOriginalSize = PowerUpBar.rectTransform.sizeDelta;

        InitializeGooglePlayGamesServices();
    }

    void Start() { }

    #endregion

    /// <summary>
    /// Set only by StartGame and read when building the share caption. It keeps its last value if
    /// StartGame gets an unknown mode.
    /// </summary>
    private GameModes GameMode { get; set; }

    #region Game Control and UI Update

    /// <summary>
    /// Maps the int to a mode: 1 Classic, 2 Story, 3 Accuracy, 4 Robot Frenzy. Both UI groups are
    /// hidden first, then only the labels for that mode are turned back on. Any other number
    /// enables no mode labels and passes the previous GameMode on to the controller.
    /// </summary>
    public void StartGame(int mode)
    {
        DisableMainUIElements();
        DisableGameplayUIElements();

        switch (mode)
        {
            case 1:
                GameMode = GameModes.Classic;

                labelScore.enabled = true;

                break;
            case 2:
                GameMode = GameModes.Story;

                labelWave.enabled = true;

                break;
            case 3:
                GameMode = GameModes.Accuracy;

                labelScore.enabled = true;
                labelAmmo.enabled = true;
                labelAmmoAdvise.enabled = true;
                imageArrow.enabled = true;

                break;
            case 4:
                GameMode = GameModes.RobotFrenzy;

                labelScore.enabled = true;

                break;
        }

        // Every mode gets the pause text and no overlay; the overlay comes back with Pause or a
        // game-over panel.
        buttonPause.enabled = true;
        overlay.enabled = false;

        gameController.StartGame(GameMode);

        AdManager.Instance.PlayCount++;

        // PlayCount is incremented before this check, so the call that takes it from 0 to 1 sees
        // PlayCount - 1 equal to 0. With an InterstitialCount of 3, requests happen on plays 1, 4,
        // 7 and so on, ahead of plays 3, 6 and 9, after which ReloadScreen may show an ad.
        if (AdManager.Instance.PlayCount - 1 == 0
            || (AdManager.Instance.PlayCount - 1) % AdManager.Instance.InterstitialCount == 0)
        {
            AdManager.Instance.RequestInterstitial();
        }
    }

    private void LoadLocalHighScores()
    {
        // Fills Scores.Data, which the four labels read straight after.
        Scores.Load();

        labelClassicHighScore.text = Scores.Data.score.ToString();
        // Story progress is shown as the highest level reached over the literal 10, for example
        // 4/10.
        labelStoryHighScore.text = Scores.Data.storyHighestLevel.ToString() + "/" + "10";
        labelAmmoHighScore.text = Scores.Data.accuracyScore.ToString();
        labelRobotFrenzyHighScore.text = Scores.Data.robotFrenzyScore.ToString();
    }

    /// <summary>
    /// Falls back to Spanish when no language has been saved. Only the fixed menu, pause and panel
    /// texts are set here. The wave, ammo advice and story panel texts are fetched from
    /// LanguageManager each time they are shown, so they follow a change at their next update.
    /// </summary>
    public void SetLanguage()
    {
        LanguageManager.SetLanguage(PlayerPrefs.GetInt("language", LanguageManager.SPANISH));

        LanguageManager.SetText(buttonClassicMode, LanguageKey.ClassicModeTitle);
        LanguageManager.SetText(buttonStoryMode, LanguageKey.StoryModeTitle);
        LanguageManager.SetText(buttonAccuracyMode, LanguageKey.AccuracyModeTitle);
        LanguageManager.SetText(buttonRobotMode, LanguageKey.RobotFrenzyModeTitle);
        LanguageManager.SetText(buttonLeaderboardsText, LanguageKey.Leaderboards);
        LanguageManager.SetText(buttonAchievementsText, LanguageKey.Achievements);

        LanguageManager.SetText(buttonPause, LanguageKey.Pause);
        LanguageManager.SetText(buttonContinue, LanguageKey.Continue);
        LanguageManager.SetText(buttonReload, LanguageKey.Reload);

        LanguageManager.SetText(buttonSettings, LanguageKey.SettingsTitle);
        LanguageManager.SetText(buttonCredits, LanguageKey.CreditsTitle);

        LanguageManager.SetText(panelGameOverTitle, LanguageKey.GameOverTitle);
        LanguageManager.SetText(panelLabelScore, LanguageKey.Score);
        LanguageManager.SetText(panelLabelRecord, LanguageKey.Record);

        LanguageManager.SetText(panelSettingsTitle, LanguageKey.SettingsTitle);
        LanguageManager.SetText(panelCreditsTitle, LanguageKey.CreditsTitle);
        LanguageManager.SetText(panelLabelProgramming, LanguageKey.CreditsProgramming);
        LanguageManager.SetText(panelLabelGraphics, LanguageKey.CreditsGraphics);
        LanguageManager.SetText(panelLabelMusic, LanguageKey.CreditsMusic);
        LanguageManager.SetText(panelLabelSounds, LanguageKey.CreditsSoundFx);
    }

    /// <summary>
    /// The toggle's on state means English and off means Spanish. The choice is saved at once and
    /// all fixed texts are applied again.
    /// </summary>
    public void ChangeLanguage()
    {
        if (languageToggle.isOn)
        {
            PlayerPrefs.SetInt("language", LanguageManager.ENGLISH);
        }
        else
        {
            PlayerPrefs.SetInt("language", LanguageManager.SPANISH);
        }
        PlayerPrefs.Save();

        SetLanguage();
    }

    /// <summary>
    /// Brings the panel to the anchor origin and grows it from half to full size over 0.3 s with an
    /// overshooting ease. The main menu widgets are hidden and the two Play Games buttons are
    /// disabled while the panel is open.
    /// </summary>
    public void ShowSettingsPanel()
    {
        RectTransform rTransform = panelSettings.GetComponent<RectTransform>();

        rTransform.anchoredPosition = new Vector2(0f, 0f);
        rTransform.localScale = new Vector3(.5f, .5f, .5f);
        rTransform.DOScale(1f, .3f).SetEase(Ease.OutBack);

        DisableMainUIElements();
    }

    /// <summary>
    /// Closes without animation by moving the panel to x -500. Its scale is left at 1 and reset on
    /// the next show.
    /// </summary>
    public void HideSettingsPanel()
    {
        RectTransform rTransform = panelSettings.GetComponent<RectTransform>();
        rTransform.anchoredPosition = new Vector2(-500f, 0f);

        EnableMainUIElements();
    }

    /// <summary>
    /// Same opening animation as the settings panel, applied to the credits panel.
    /// </summary>
    public void ShowCreditsPanel()
    {
        RectTransform rTransform = panelCredits.GetComponent<RectTransform>();

        rTransform.anchoredPosition = new Vector2(0f, 0f);
        rTransform.localScale = new Vector3(.5f, .5f, .5f);
        rTransform.DOScale(1f, .3f).SetEase(Ease.OutBack);

        DisableMainUIElements();
    }

    public void HideCreditsPanel()
    {
        RectTransform rTransform = panelCredits.GetComponent<RectTransform>();
        rTransform.anchoredPosition = new Vector2(-500f, 0f);

        EnableMainUIElements();
    }

    /// <summary>
    /// AudioListener.pause silences all audio while the toggle is on. The state is stored as 1 or 0
    /// under "muted" and restored by LoadSettings at the next launch.
    /// </summary>
    public void ToggleMute()
    {
        if (muteToggle.isOn)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }

        PlayerPrefs.SetInt("muted", muteToggle.isOn ? 1 : 0);
        PlayerPrefs.Save();
    }

    #endregion

    /// <summary>
    /// Reads the stored choices into the toggles and applies the mute state directly. A missing
    /// "muted" key means not muted.
    /// </summary>
    private void LoadSettings()
    {
        muteToggle.isOn = PlayerPrefs.GetInt("muted", 0) == 1;
        AudioListener.pause = muteToggle.isOn;

        // The toggle is on only when the stored language is English. A missing key reads as
        // Spanish, so the toggle starts off.
        languageToggle.isOn = PlayerPrefs.GetInt("language", LanguageManager.SPANISH) == LanguageManager.ENGLISH;
    }

    #region Score UI
    /// <summary>
    /// Writes the new value and pulses the label to 1.4 times its size and back, 0.25 s each way,
    /// half a second in all.
    /// </summary>
    public void UpdateScore(int score)
    {
        labelScore.text = score.ToString();

        DG.Tweening.Sequence seq = DOTween.Sequence();
        seq.Append(labelScore.transform.DOScale(1.4f, .25f).SetEase(Ease.OutBack));
        seq.Append(labelScore.transform.DOScale(1f, .25f).SetEase(Ease.OutBack));
    }

    /// <summary>
    /// The panel opens with the same scale-in as the settings panel and shows the score and record
    /// passed in. panelScore.text is later reused as the number in the Classic share caption.
    /// </summary>
    public void ShowClassicGameOverPanel(int score, int record)
    {
        RectTransform rectTransform = panelGameOver.GetComponent<RectTransform>();

        rectTransform.anchoredPosition = new Vector2(0f, 0f);
        rectTransform.localScale = new Vector3(.5f, .5f, .5f);
        rectTransform.DOScale(1f, .3f).SetEase(Ease.OutBack);

        panelScore.text = score.ToString();
        panelRecord.text = record.ToString();

        // The overlay is shown and the pause text is hidden while the panel is up.
        overlay.enabled = true;
        buttonPause.enabled = false;

        // Both buttons start at scale zero with their Button components off. The sequence below
        // waits 0.5 s, then grows the share button and the replay button one after the other, 0.25
        // s each. Only then does it turn the components back on, so neither button responds to
        // clicks until about 1 s after the panel opens.
        HideButton(panelClassicFacebookButton);
        HideButton(panelClassicReplayButton);

        DG.Tweening.Sequence seq = DOTween.Sequence();
        seq.AppendInterval(.5f);
        seq.Append(ShowAnimatedButton(panelClassicFacebookButton));
        seq.Append(ShowAnimatedButton(panelClassicReplayButton));
        seq.AppendCallback(() =>
        {
            panelClassicFacebookButton.enabled = true;
            panelClassicReplayButton.enabled = true;
        });
    }

    #endregion

    #region Story UI

    /// <summary>
    /// Example: wave 3 of 10 sets the top label to the wave text plus "3 / 10" and the indicator to
    /// the wave text plus 3. On wave 10 of 10 the indicator shows the boss text instead. The
    /// caller's callback runs only after the indicator has finished moving.
    /// </summary>
    public void UpdateWave(int currentWave, int totalWaves, TweenCallback onAnimationCompleted)
    {
        labelWave.text = LanguageManager.GetText(LanguageKey.Wave) + currentWave + " / " + totalWaves;

        if (currentWave < totalWaves)
        {
            labelWaveIndicator.text = LanguageManager.GetText(LanguageKey.Wave) + (currentWave);
        }
        else
        {
            labelWaveIndicator.text = LanguageManager.GetText(LanguageKey.Boss);
        }

        labelWaveIndicator.enabled = true;
        // The indicator starts at x 404, moves to 12 in 0.5 s, drifts to -12 over 1.2 s and leaves
        // to -404 in 0.5 s, so onAnimationCompleted fires about 2.2 s after the call. The y of 65
        // stays fixed throughout.
        labelWaveIndicator.rectTransform.anchoredPosition = new Vector2(404, 65);

        DG.Tweening.Sequence seq = DOTween.Sequence();
        seq.Append(labelWaveIndicator.rectTransform.DOAnchorPos(new Vector2(12, 65), .5f).SetEase(Ease.OutCubic));
        seq.Append(labelWaveIndicator.rectTransform.DOAnchorPos(new Vector2(-12, 65), 1.2f).SetEase(Ease.Linear));
        seq.Append(labelWaveIndicator.rectTransform.DOAnchorPos(new Vector2(-404, 65), .5f).SetEase(Ease.InCubic));
        seq.AppendCallback(onAnimationCompleted);
    }

    /// <summary>
    /// Victory and defeat share the scale-in and the overlay. They differ in the title, picture,
    /// message and which buttons appear.
    /// </summary>
    public void ShowStoryGameOverPanel(bool victorious)
    {
        RectTransform rectTransform = panelStoryGameOver.GetComponent<RectTransform>();

        rectTransform.anchoredPosition = new Vector2(0f, 0f);
        rectTransform.localScale = new Vector3(.5f, .5f, .5f);
        rectTransform.DOScale(1f, .3f).SetEase(Ease.OutBack);

        HideButton(panelStoryFacebookButton);
        HideButton(panelStoryReplayButton);

        if (victorious)
        {
            panelStoryLblTitle.text = LanguageManager.GetText(LanguageKey.StoryVictoryTitle);

            panelStoryImage.sprite = spriteStoryVictorious;

            panelStoryLblMessage.text = LanguageManager.GetText(LanguageKey.StoryVictory);

            // Same staggered reveal as the Classic panel: the share button, then the replay
            // button, then both components are enabled.
            DG.Tweening.Sequence seq = DOTween.Sequence();
            seq.AppendInterval(.5f);
            seq.Append(ShowAnimatedButton(panelStoryFacebookButton));
            seq.Append(ShowAnimatedButton(panelStoryReplayButton));
            seq.AppendCallback(() =>
            {
                panelStoryFacebookButton.enabled = true;
                panelStoryReplayButton.enabled = true;
            });
        }
        else
        {
            panelStoryLblTitle.text = LanguageManager.GetText(LanguageKey.GameOverTitle);

            panelStoryImage.sprite = spriteStoryLoser;

            panelStoryLblMessage.text = LanguageManager.GetText(LanguageKey.StoryDefeat);

            // Defeat shows no share button, so the replay button is moved to x 0, y -217 and is
            // the only button grown in.
            panelStoryReplayButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -217);

            DG.Tweening.Sequence seq = DOTween.Sequence();
            seq.AppendInterval(.5f);
            seq.Append(ShowAnimatedButton(panelStoryReplayButton));
            seq.AppendCallback(() =>
            {
                panelStoryReplayButton.enabled = true;
            });
        }

        overlay.enabled = true;
        buttonPause.enabled = false;
    }

    #endregion

    #region Ammo UI

    /// <summary>
    /// Runs two sequences side by side. The arrow moves between two points, 0.3 s each way, six
    /// times, for about 3.6 s. The second sequence waits 2 s, then fades the advice text and the
    /// arrow together to transparent black over 1.5 s. It disables both at about 3.5 s, slightly
    /// before the arrow's loops end.
    /// </summary>
    public void ShowAmmoAdvise()
    {
        labelAmmoAdvise.text = LanguageManager.GetText(LanguageKey.AmmoAdvise);

        DG.Tweening.Sequence moveSeq = DOTween.Sequence();
        moveSeq.Append(imageArrow.rectTransform.DOAnchorPos(new Vector2(79f, -104f), .3f).SetEase(Ease.InOutSine));
        moveSeq.Append(imageArrow.rectTransform.DOAnchorPos(new Vector2(84f, -96f), .3f).SetEase(Ease.InOutSine));
        moveSeq.SetLoops(6);

        DG.Tweening.Sequence fadeSeq = DOTween.Sequence();
        fadeSeq.AppendInterval(2f);
        fadeSeq.Append(labelAmmoAdvise.DOColor(new Color(0f, 0f, 0f, 0f), 1.5f).SetEase(Ease.InSine));
        fadeSeq.Join(imageArrow.DOColor(new Color(0f, 0f, 0f, 0f), 1.5f).SetEase(Ease.InSine));
        fadeSeq.AppendCallback(DisableAmmoAdvise);
    }

    void DisableAmmoAdvise()
    {
        labelAmmoAdvise.enabled = false;
        imageArrow.enabled = false;
    }

    public void UpdateAmmo(int ammo)
    {
        labelAmmo.text = ammo.ToString();
    }

    #endregion

    #region Power Up UI

    /// <summary>
    /// The power-up widgets are toggled as a group. SetPowerUpIcon and UpdatePowerUpBar change what
    /// they show without changing whether they are visible.
    /// </summary>
    public void EnablePowerUpUIElements()
    {
        PowerUpIcon.enabled = true;
        PowerUpBarBackground.enabled = true;
        PowerUpBar.enabled = true;
    }

    public void DisablePowerUpUIElements()
    {
        PowerUpIcon.enabled = false;
        PowerUpBarBackground.enabled = false;
        PowerUpBar.enabled = false;
    }

    /// <summary>
    /// Any other PowerUpTypes value leaves the previous sprite in place.
    /// </summary>
    public void SetPowerUpIcon(PowerUpTypes powerUp)
    {
        switch (powerUp)
        {
            case PowerUpTypes.TomatoGun:
                PowerUpIcon.sprite = spritePowerUpTomato;
                break;
            case PowerUpTypes.CakeGun:
                PowerUpIcon.sprite = spritePowerUpCake;
                break;
            case PowerUpTypes.SlowTime:
                PowerUpIcon.sprite = spritePowerUpSlowTime;
                break;
        }
    }

    /// <summary>
    /// The factor is clamped to the range 0 to 1 and scales only the width. If the bar were laid
    /// out 200 wide, 0.25 gives 50, 1.5 gives 200 and -0.2 gives 0. The height always stays at the
    /// original value.
    /// </summary>
    public void UpdatePowerUpBar(float factor)
    {
        factor = Mathf.Clamp(factor, 0f, 1f);

        PowerUpBar.rectTransform.sizeDelta = new Vector2(
            _powerUpBarOriginalSize.x * factor,
            _powerUpBarOriginalSize.y);
    }

    #endregion

    #region Facebook Control and UI

    #region Intialization

    /// <summary>
    /// Starts FB.Init only when the SDK is not yet initialized, and the callback only logs. The
    /// component's enabled flag is set to false at that point, which stops Unity from calling this
    /// component's per-frame methods.
    /// </summary>
    private void InitializeFacebook()
    {
        if (!FB.IsInitialized)
        {
            enabled = false;
            FB.Init(() =>
            {
                Debug.Log("Logged to Facebook");
            });
        }
    }

    #endregion

    #region Posting

    /// <summary>
    /// If not logged in, this asks for the email and publish_actions permissions and shares once
    /// the login callback returns, whatever its result. Otherwise it shares at once.
    /// </summary>
    public void PostFacebookClassic()
    {
        if (!FB.IsLoggedIn)
        {
            FB.Login("email,publish_actions", (FBResult result) =>
            {
                ShareFacebookClassic();
            });
        }
        else
        {
            ShareFacebookClassic();
        }
    }

    /// <summary>
    /// Same login-then-share flow, posting the story victory message.
    /// </summary>
    public void PostFacebookStory()
    {
        if (!FB.IsLoggedIn)
        {
            FB.Login("email,publish_actions", (FBResult result) =>
            {
                ShareFacebookStory();
            });
        }
        else
        {
            ShareFacebookStory();
        }
    }

    #endregion

    #region Sharing

    /// <summary>
    /// Builds a feed post from the final score and the mode name. The language pref chooses the
    /// Spanish or English caption, and any value other than Spanish gets English. The mode name
    /// comes from GameMode and stays empty for Story, which has its own share method.
    /// </summary>
    private void ShareFacebookClassic()
    {
        string modeName = string.Empty;

        switch (GameMode)
        {
            case GameModes.Classic:
                modeName = LanguageManager.GetText(LanguageKey.ClassicModeTitle);
                break;

            case GameModes.RobotFrenzy:
                modeName = LanguageManager.GetText(LanguageKey.RobotFrenzyModeTitle);
                break;

            case GameModes.Accuracy:
                modeName = LanguageManager.GetText(LanguageKey.AccuracyModeTitle);
                break;
        }

        int lang = PlayerPrefs.GetInt("language", LanguageManager.SPANISH);

        if (lang == LanguageManager.SPANISH)
        {
            FB.Feed(
                string.Empty,
                link: "http://games.example/",

                caption: "Detuve a " + panelScore.text + " Trumps en el modo de juego " + "\"" + modeName + "\"",
                description: "¡Descarga el juego y derrota a Trump!",
                linkCaption: string.Empty,
                picture: @"http://media.example/share_banner.jpg",
                mediaSource: string.Empty,
                actionName: string.Empty,
                actionLink: string.Empty,
                reference: string.Empty,
                properties: null,
                callback: null
                );
        }
        else
        {
            FB.Feed(
                string.Empty,
                link: "http://games.example/",

                caption: "I stopped " + panelScore.text + " Trumps on " + "\"" + modeName + " Mode\"",
                description: "Download the game now and defeat Trump!",
                linkCaption: string.Empty,
                picture: @"http://media.example/share_banner.jpg",
                mediaSource: string.Empty,
                actionName: string.Empty,
                actionLink: string.Empty,
                reference: string.Empty,
                properties: null
                );
        }
    }

    /// <summary>
    /// Posts a fixed victory caption in Spanish or English, chosen by the stored language; no score
    /// is included.
    /// </summary>
    private void ShareFacebookStory()
    {
        int lang = PlayerPrefs.GetInt("language", LanguageManager.SPANISH);

        if (lang == LanguageManager.SPANISH)
        {
            FB.Feed(
                string.Empty,
                link: "http://games.example/",
                caption: "¡Lo logré!, ¡Evité que Trump llegara a la presidencia!",
                description: "¡Descarga el juego y derrota a Trump!",
                linkCaption: string.Empty,
                picture: @"http://media.example/share_banner.jpg",
                mediaSource: string.Empty,
                actionName: string.Empty,
                actionLink: string.Empty,
                reference: string.Empty,
                properties: null
                );
        }
        else
        {
            FB.Feed(
                string.Empty,
                link: "http://games.example/",
                caption: "I made it! I stopped Trump from reaching the presidency",
                description: "Download the game now and defeat Trump!",
                linkCaption: string.Empty,
                picture: @"http://media.example/share_banner.jpg",
                mediaSource: string.Empty,
                actionName: string.Empty,
                actionLink: string.Empty,
                reference: string.Empty
                );
        }
    }

    #endregion
    #endregion

    #region Buttons UI

    /// <summary>
    /// Returns to scene 0. When PlayCount is a multiple of InterstitialCount and an ad has loaded,
    /// the scene loads from the ad's callback, so the reload waits until ShowInterstitial invokes
    /// it; otherwise it loads at once. With an InterstitialCount of 3, the reloads after plays 3
    /// and 6 are the ones that can show an ad.
    /// </summary>
    public void ReloadScreen()
    {
        if (AdManager.Instance.PlayCount % AdManager.Instance.InterstitialCount == 0
            && AdManager.Instance.InterstitialLoaded())
        {
            AdManager.Instance.ShowInterstitial(() =>
            {
                Application.LoadLevel(0);
            });
        }
        else
        {
            Application.LoadLevel(0);
        }
    }

    /// <summary>
    /// Restores the menu. The text items are enabled again, the two Play Games buttons come back at
    /// full scale through ShowButton, and the four high-score labels reappear.
    /// </summary>
    void EnableMainUIElements()
    {
        buttonCredits.enabled = true;
        buttonSettings.enabled = true;

        buttonClassicMode.enabled = true;
        buttonStoryMode.enabled = true;
        buttonAccuracyMode.enabled = true;
        buttonRobotMode.enabled = true;

        ShowButton(buttonLeaderboards);
        ShowButton(buttonAchievements);

        labelClassicHighScore.enabled = true;
        labelStoryHighScore.enabled = true;
        labelAmmoHighScore.enabled = true;
        labelRobotFrenzyHighScore.enabled = true;
    }

    /// <summary>
    /// Hides the whole menu, including the high-score labels. The Play Games buttons are also
    /// shrunk to zero scale.
    /// </summary>
    void DisableMainUIElements()
    {
        buttonCredits.enabled = false;
        buttonSettings.enabled = false;

        buttonClassicMode.enabled = false;
        buttonStoryMode.enabled = false;
        buttonAccuracyMode.enabled = false;
        buttonRobotMode.enabled = false;

        buttonLeaderboards.enabled = false;
        buttonAchievements.enabled = false;

        HideButton(buttonLeaderboards);
        HideButton(buttonAchievements);

        labelClassicHighScore.enabled = false;
        labelStoryHighScore.enabled = false;
        labelAmmoHighScore.enabled = false;
        labelRobotFrenzyHighScore.enabled = false;
    }

    /// <summary>
    /// Hides every in-game widget so StartGame can enable just the ones its mode uses. It is called
    /// in Awake and at the start of each game.
    /// </summary>
    void DisableGameplayUIElements()
    {
        PowerUpIcon.enabled = false;
        PowerUpBarBackground.enabled = false;
        PowerUpBar.enabled = false;

        buttonPause.enabled = false;
        buttonContinue.enabled = false;
        buttonReload.enabled = false;

        labelScore.enabled = false;
        labelAmmo.enabled = false;
        labelAmmoAdvise.enabled = false;

        labelWave.enabled = false;
        labelWaveIndicator.enabled = false;

        imageArrow.enabled = false;
    }

    #endregion

    #region Game Controls UI

    /// <summary>
    /// Shows the overlay with the continue and reload texts, flags the controller as paused and
    /// freezes scaled time. Continue undoes each step and sets timeScale back to 1.
    /// </summary>
    public void Pause()
    {
        overlay.enabled = true;
        buttonPause.enabled = false;
        buttonContinue.enabled = true;
        buttonReload.enabled = true;

        gameController.Paused = true;

        Time.timeScale = 0f;
    }

    public void Continue()
    {
        overlay.enabled = false;
        buttonPause.enabled = true;
        buttonContinue.enabled = false;
        buttonReload.enabled = false;

        gameController.Paused = false;

        Time.timeScale = 1f;
    }

    /// <summary>
    /// Hit-tests current touches against the pause text's collider using the main camera; the test
    /// itself is done by TouchUtilities.
    /// </summary>
    public bool TouchingPause()
    {
        return TouchUtilities.TouchingCollider(pauseCollider, Camera.main);
    }

    #endregion

    #region Animations

    /// <summary>
    /// Shows without animation: the component is turned on and the button set to full scale at
    /// once. HideButton is the reverse. ShowAnimatedButton grows a hidden button back to 1 over
    /// 0.25 s and returns the tween so callers can chain it in a sequence; it does not enable the
    /// component.
    /// </summary>
    public void ShowButton(Button button)
    {
        button.enabled = true;
        button.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void HideButton(Button button)
    {
        button.enabled = false;
        button.transform.localScale = new Vector3(0f, 0f, 0f);
    }

    public Tween ShowAnimatedButton(Button button)
    {
        return button.transform.DOScale(1f, .25f).SetEase(Ease.OutBack);
    }

    #endregion

    #region Google Play Services

    /// <summary>
    /// Turns on debug logging, makes Play Games the active social platform and tries to sign in at
    /// startup. The sign-in result is only logged.
    /// </summary>
    void InitializeGooglePlayGamesServices()
    {
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();

        if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(
                (bool success) =>
                {
                    Debug.Log("Login Status: " + success.ToString());
                });
        }
    }

    /// <summary>
    /// Opens the leaderboard screen directly when signed in. Otherwise it signs in first and opens
    /// the screen only if that succeeds, doing nothing on failure.
    /// </summary>
    public void ShowLeaderboards()
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        else
        {
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
                }
            });
        }
    }

    /// <summary>
    /// Same flow for the achievements screen.
    /// </summary>
    public void ShowAchievments()
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
                }
            });
        }
    }

    #endregion
}
