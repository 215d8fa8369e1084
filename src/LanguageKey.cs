/// <summary>
/// Text ids, numbered in the order of the elements in the language files.
/// </summary>
public static class LanguageKey {
    /// <summary>
    /// Values run from 0 to 23 with no gap or repeat, and each is an element's position in the
    /// language files, so inserting a key in the middle shifts every later text.
    /// </summary>
    public const int ClassicModeTitle = 0;
    public const int StoryModeTitle = 1;
    public const int AccuracyModeTitle = 2;
    public const int RobotFrenzyModeTitle = 3;
    public const int Leaderboards = 4;
    public const int Achievements = 5;
    public const int Pause = 6;
    public const int Continue = 7;
    public const int Reload = 8;
    public const int SettingsTitle = 9;
    public const int CreditsTitle = 10;
    public const int GameOverTitle = 11;
    public const int Score = 12;
    public const int Record = 13;
    public const int CreditsProgramming = 14;
    public const int CreditsGraphics = 15;
    public const int CreditsMusic = 16;
    public const int CreditsSoundFx = 17;
    public const int Wave = 18;
    public const int Boss = 19;
    public const int StoryVictoryTitle = 20;
    public const int StoryVictory = 21;
    public const int StoryDefeat = 22;
    /// <summary>
    /// AmmoAdvise is the last id, 23, so the language files need 24 elements to cover every key.
    /// </summary>
    public const int AmmoAdvise = 23;
}
