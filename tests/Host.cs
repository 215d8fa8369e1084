/*
 * Gives every test class a fresh host. The constructor points saved data at a new temporary folder
 * and resets shared statics. Dispose restores the console and deletes the folder. Launch, Run and
 * Tap all go through Capture, which swaps Console.Out so that whatever the host prints comes back
 * as a string to assert on. The scene helpers look objects up again on each call, and ShootLowest
 * and PlayUntil build a simple autoplayer on top of Tap and Run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host's scene as a fresh launch would, and runs its commands with their output caught.
public abstract class Host : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
    readonly TextWriter console = Console.Out;

    protected Host()
    {
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        Scores.Data = new ScoreData();
        AdManager.Instance.PlayCount = 0;
        // A fixed seed makes random draws repeat from run to run, so assertions on random outcomes
        // stay stable.
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(dataPath, true);
    }

    protected string Launch() { return Capture(() => Program.Launch(dataPath)); }

    protected string Run(params string[] commands) { return Capture(() => Array.ForEach(commands, Program.Execute)); }

    protected static string Capture(Action action)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    protected static UIManager Ui { get { return Object.FindObjectOfType<UIManager>(); } }
    protected static GameController Controller { get { return Object.FindObjectOfType<GameController>(); } }
    protected static Donald[] Enemies { get { return Object.FindObjectsOfType<Donald>().Where(d => !d.Dead).ToArray(); } }
    protected static bool OnScreen(GameObject panel) { return panel.transform.localPosition.x == 0; }

    protected string Tap(Vector2 world)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(world);
        return Run("tap " + screen.x + " " + screen.y);
    }

    // Throws at the lowest living enemy, aimed where it will be when the boot gets there, or waits.
    protected string ShootLowest()
    {
        if (Enemies.Length == 0)
            return Run("wait 0.3");
        Donald target = Enemies.OrderBy(d => d.transform.position.y).First();
        Vector2 at = target.transform.position, velocity = target.GetComponent<Rigidbody2D>().velocity;
        // Lead time is the distance from (0, -3.2) to the target divided by 8; a target at (3,
        // 0.8) gives dx 3, dy 4, distance 5, so the tap leads it by 0.625 seconds of its velocity.
        float dx = at.x, dy = at.y + 3.2f;
        return Tap(at + velocity * ((float)Math.Sqrt(dx * dx + dy * dy) / 8)) + Run("wait 0.15");
    }

    protected string PlayUntil(Func<bool> done)
    {
        string log = "";
        // The 1000-round cap ends the loop even if done never turns true; done is checked before
        // each shot, so an already met condition fires nothing.
        for (int i = 0; i < 1000 && !done(); i++)
            log += ShootLowest();
        return log;
    }
}
