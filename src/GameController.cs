/*
 * Holds one instance of each game mode and activates one on StartGame after handing it the
 * managers, UI and cannon. It then calls the active mode's Update every frame. Target events from
 * the DonaldManager go to the active mode, and each death also raises the saved kill total. Mode
 * start and finish events switch shooting and collisions on and off.
 */
using UnityEngine;
using GooglePlayGames;

public class GameController : MonoBehaviour {
    public bool Paused {get; set;}
    public UIManager uiManager;
    public Cannon cannon;
    public AudioSource soundWin;
    public AudioSource soundLose;

    private DonaldManager donaldManager;
    private PowerUpManager powerUpManager;

    public GameMode gameMode;
    public ClassicMode classicMode = new ClassicMode();
    public StoryMode storyMode = new StoryMode();
    public AccuracyMode accuracyMode = new AccuracyMode();
    public RobotFrenzyMode robotFrenzyMode = new RobotFrenzyMode();

    private void Awake() {
        this.donaldManager = GetComponent<DonaldManager>();
        this.powerUpManager = GetComponent<PowerUpManager>();
    }

    /// <summary>
    /// A mode with no case keeps whatever gameMode was already set.
    /// </summary>
    public void StartGame(GameModes mode) {
        switch (mode) {
            case GameModes.Classic:
            this.gameMode = this.classicMode;
            break;

            case GameModes.Story:
            this.gameMode = this.storyMode;
            break;

            case GameModes.Accuracy:
            this.gameMode = this.accuracyMode;
            break;

            case GameModes.RobotFrenzy:
            this.gameMode = this.robotFrenzyMode;
            break;
        }

        this.gameMode.GameController = this;
        this.gameMode.DonaldManager = this.donaldManager;
        this.gameMode.PowerUpManager = this.powerUpManager;
        this.gameMode.UIManager = this.uiManager;
        this.gameMode.Cannon = this.cannon;
        this.gameMode.OnStart += gameMode_OnStart;
        this.gameMode.OnFinish += gameMode_OnFinish;
        // Start must come after the wiring above, because modes use UIManager, Cannon and the
        // OnStart handler during Start.
        this.gameMode.Start();
    }

    void Update() {
        if (this.gameMode != null)
            this.gameMode.Update();
    }

    public void OnHit(Donald donald, Projectile projectile) {
        this.gameMode.OnDonaldHit(donald, projectile);
    }

    public void OnDie(Donald donald, Projectile projectile) {
        this.gameMode.OnDonaldDie(donald, projectile);
        // The kill total is shared by all modes and rises after the mode has handled the death.
        Scores.Data.killedDonalds++;
    }

    public void OnBaseReached(Donald donald) {
        this.gameMode.OnDonaldBaseReached(donald);
    }

    void gameMode_OnStart() {
        this.cannon.EnableShooting = true;
        this.donaldManager.EnableCollisions = true;
    }

    void gameMode_OnFinish() {
        this.cannon.EnableShooting = false;
        this.donaldManager.EnableCollisions = false;

        // The kill achievement is checked on every finish, against the cumulative kills across all
        // modes.
        if (Scores.Data.killedDonalds > 5000 && PlayGamesPlatform.Instance.IsAuthenticated()) {
            PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_KILLS", 100.0f, (bool success) => {});
        }

    }

}
