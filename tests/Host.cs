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
    protected static Donald[] Enemies { get { return Object.FindObjectsOfType<Donald>().Where(d => !d.Dead).ToArray(); } }

    // Throws a boot at the lowest living enemy, aimed where it will be when the boot gets there.
    protected string ShootLowest()
    {
        Donald target = Enemies.OrderBy(d => d.transform.position.y).First();
        Vector2 at = target.transform.position;
        Vector2 velocity = target.GetComponent<Rigidbody2D>().velocity;
        float flight = (at - new Vector2(0, -3.2f)).Magnitude() / 8;
        Vector3 screen = Camera.main.WorldToScreenPoint(at + velocity * flight);
        return Run("tap " + screen.x + " " + screen.y, "wait 0.3");
    }
}

static class VectorExtensions
{
    public static float Magnitude(this Vector2 v) { return (float)Math.Sqrt(v.x * v.x + v.y * v.y); }
}
