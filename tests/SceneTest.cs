using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads one of the example's scenes, runs its frames as the example does, and reads back the log.
public abstract class SceneTest
{
    /// <summary>
    /// Captures Console output for the current test only, because xUnit builds a new instance per
    /// test.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();

    static SceneTest()
    {
        // Runs once, before the first test instance of any derived class.
        Scenes.Register();
    }

    protected SceneTest()
    {
        // Console is process-wide, which is why parallel tests are disabled.
        Console.SetOut(log);
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    protected static T Script<T>() where T : Component
    {
        // Throws if no live object carries a T.
        return Host.live.Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    protected static GameObject[] Named(string name)
    {
        return Host.live.Where(o => o.name == name).ToArray();
    }

    // The pixel over the centre of the level's cell (column i, row j).
    protected static void Click(int i, int j)
    {
        // Cells are 50 px wide. For example, (2,6) is clicked at (175, 225).
        Host.Click(75 + 50 * i, 525 - 50 * j);
    }

    // The one track at the centre of a cell.
    protected static Track RailAt(int i, int j)
    {
        // Throws unless exactly one track sits at that cell's centre.
        return Host.live.Select(o => o.GetComponent<Track>()).Single(t => t != null && Near(Scenes.Cell(i, j), t.transform.position));
    }

    protected static bool Near(Vector3 expected, Vector3 actual, float tolerance = 0.02f)
    {
        return Vector3.Distance(expected, actual) < tolerance;
    }

    protected int Logged(string line)
    {
        // Only whole lines that match exactly are counted. Prefixes are not.
        return log.ToString().Split(Environment.NewLine).Count(l => l == line);
    }
}
