/// <summary>
/// Lists four game modes: Classic, Story, Accuracy and RobotFrenzy.
/// </summary>
public enum GameModes {
    Classic, Story, Accuracy, RobotFrenzy
}
