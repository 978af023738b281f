/*
 * Loads the level scene before each test, then drives it the way the example's input loop does:
 * clicks on cell centres, single frames or runs of seconds. Tests then check the rails laid, the
 * train's route and its crash, the markers, towns and sounds, through the live objects and the
 * captured console log. Where the rail drawn at random matters, a fixed seed or a probability
 * table that weights only one or two rail types makes the result repeatable.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    public LevelTests()
    {
        Load("TestMovScene");
    }

    [Fact]
    public void EachSoundPlaysItsClipFromItsStart()
    {
        // Indices follow the clip order in the scene: 1 Place, 5 TrainLoop, 7 DeRail.
        var effects = Script<EffectsInSceneManager>();
        SoundManager.PlayPlaceSound();
        Assert.Same(effects.effects[1], effects.soundsSource.clip);
        // The Place clip is expected to start 0.45 s in, but the DeRail clip at 0.
        Assert.Equal(0.45f, effects.soundsSource.time);
        Assert.True(effects.soundsSource.isPlaying);
        SoundManager.PlayDeRailSound();
        Assert.Same(effects.effects[7], effects.soundsSource.clip);
        Assert.Equal(0, effects.soundsSource.time);

        Host.Frame();
        Assert.Same(effects.effects[5], effects.loopSource.clip);
        Assert.True(effects.loopSource.isPlaying);
        // The loop source is expected to stop on the frame after the flag is cleared, not at once.
        SoundManager.Loop = false;
        Host.Frame();
        Assert.False(effects.loopSource.isPlaying);
    }

    [Fact]
    public void TheTrainFollowsTheLaidTrackAndDerailsWhereItEnds()
    {
        // The seed fixes the random draws, so these three clicks lay the types asserted below.
        Random.InitState(85);
        Host.Frame();
        Click(2, 6);
        Click(2, 5);
        Click(3, 5);
        Assert.Equal(new[] { TrackType.straightUP, TrackType.downToRight, TrackType.straightSide }, new[] { RailAt(2, 6).type, RailAt(2, 5).type, RailAt(3, 5).type });
        Transform train = GameObject.FindGameObjectWithTag("Train").transform;
        var route = new List<Vector3>();
        for (int i = 0; i < 150; i++)
        {
            Host.Frame();
            route.Add(train.position);
        }

        // The arc's middle point is at corner (1,0,-1) minus its unit vector, so (0.29,0,-0.29) in
        // the rail's 2-unit frame; halved by the rail's 0.5 scale, that gives about (0.15,0,-0.15)
        // from the cell's centre.
        foreach (var passed in new[] { Scenes.Cell(2, 6), Scenes.Cell(2, 5) + new Vector3(0.15f, 0, -0.15f), Scenes.Cell(3, 5) })
            Assert.Contains(route, p => Near(passed, p, 0.07f));
        // The last rail ends at its right edge, half a unit right of its centre, so the train is
        // expected to stop there facing +x.
        Assert.True(Near(Scenes.Cell(3, 5) + new Vector3(0.5f, 0, 0), train.position, 0.07f));
        Assert.True(Near(Vector3.right, train.forward));
        Assert.Equal(1, Logged("Train has crashed"));
        var effects = Script<EffectsInSceneManager>();
        Assert.Same(effects.effects[7], effects.soundsSource.clip);
        Assert.False(effects.loopSource.isPlaying);
    }

    [Fact]
    public void TheTrainGoesRoundALoopAgainAndAgain()
    {
        Random.InitState(532);
        Host.Frame();
        // With the start rail at (2,7), these five cells close a ring two columns wide and three
        // rows high.
        foreach (var (i, j) in new[] { (2, 6), (3, 6), (3, 8), (3, 7), (2, 8) })
            Click(i, j);
        Transform train = GameObject.FindGameObjectWithTag("Train").transform;
        Host.Run(6);
        Vector3 position = train.position;
        Host.Frame();
        Assert.NotEqual(position, train.position);
        Assert.Equal(0, Logged("Train has crashed"));
    }

    [Fact]
    public void TheTrainTakesNoRailThatTurnsItMoreThanFifteenDegrees()
    {
        // Only the second railObject entry, straightSide, has weight, so every click lays a
        // sideways rail.
        Script<GridTest>().railProbability = new[] { 0, 5, 0, 0, 0, 0, 0 };
        Host.Frame();
        Click(2, 6);
        Assert.Equal(TrackType.straightSide, RailAt(2, 6).type);
        Host.Run(1.5f);
        Assert.Equal(1, Logged("Train has crashed"));
        // A sideways rail above the upward start is not taken, so the train stops at the top edge
        // of its first cell.
        Assert.True(Near(Scenes.Cell(2, 7) + new Vector3(0, 0, 0.5f), GameObject.FindGameObjectWithTag("Train").transform.position, 0.07f));
    }

    [Fact]
    public void AClickOnAFreeCellLaysTheNextRailLinkedWithItsNeighbours()
    {
        // Only straightSide and upToRight have weight, which the last assertion checks.
        Script<GridTest>().railProbability = new[] { 0, 5, 5, 0, 0, 0, 0 };
        Material marker = Script<GridTest>().MousePlane.GetComponent<Renderer>().sharedMaterial;
        Host.Frame();
        Click(0, 9);
        // The marker is green just after a rail is laid and turns red on the next frame, once the
        // cell is taken.
        Assert.Equal(Color.green, marker.GetColor("_Color"));
        Host.Frame();
        Assert.Equal(Color.red, marker.GetColor("_Color"));
        Assert.Equal(new Vector3(0.5f, 1, 0.5f), RailAt(0, 9).transform.localScale);

        foreach (var (i, j) in new[] { (0, 8), (1, 8), (9, 0), (9, 1), (8, 1) })
            Click(i, j);
        // up 0, down 1, left 2, right 3: each pair of neighbours knows the other
        var links = new[] { ((0, 8), 1, (0, 9)), ((1, 8), 2, (0, 8)), ((9, 1), 0, (9, 0)), ((8, 1), 3, (9, 1)) };
        foreach (var (a, side, b) in links)
        {
            Assert.Same(RailAt(b.Item1, b.Item2), RailAt(a.Item1, a.Item2).nextTracksList[side]);
            // XOR with 1 swaps up with down and left with right, for example side 1 (down) gives 0
            // (up).
            Assert.Same(RailAt(a.Item1, a.Item2), RailAt(b.Item1, b.Item2).nextTracksList[side ^ 1]);
        }

        int rails = Host.live.Count(o => o.GetComponent<Track>() != null);
        // A second click on a taken cell must lay no extra rail.
        Click(0, 9);
        Assert.Equal(rails, Host.live.Count(o => o.GetComponent<Track>() != null));
        var drawn = new[] { (0, 9), (0, 8), (1, 8), (9, 0), (9, 1), (8, 1) }.Select(c => RailAt(c.Item1, c.Item2).type).ToList();
        Assert.All(drawn, t => Assert.Contains(t, new[] { TrackType.straightSide, TrackType.upToRight }));
    }

    [Fact]
    public void TheScenesPiecesAreCentredInTheirCellsWhichAreTaken()
    {
        var pieces = new[] { ("Track", 2, 7), ("Town", 3, 4), ("PrevConstruction", 1, 6) };
        // Each piece is moved off its centre first, so the next frame must move it back.
        foreach (var (tag, i, j) in pieces)
            GameObject.FindGameObjectWithTag(tag).transform.position += new Vector3(0.3f, 0, -0.2f);
        Host.Frame();
        foreach (var (tag, i, j) in pieces)
        {
            Transform piece = GameObject.FindGameObjectWithTag(tag).transform;
            Assert.True(Near(Scenes.Cell(i, j), piece.position), tag);
            Assert.Equal(new Vector3(0.5f, 1, 0.5f), piece.localScale);
        }
        // These are the town's and the tree's cells, so only the start rail should exist
        // afterwards.
        Click(3, 4);
        Click(1, 6);
        Assert.Single(Host.live, o => o.GetComponent<Track>() != null);
    }

    [Fact]
    public void MarkersStandOnTheFreeCellsAroundTheTrain()
    {
        Script<GridTest>().railProbability = new[] { 5, 0, 0, 0, 0, 0, 0 };
        Host.Run(0.1f);
        var free = new List<Vector3>();
        // The free cells form the 3 × 3 block around the train's cell (2,7), less that cell and
        // the tree's cell (1,6), which gives 7 markers.
        for (int i = 1; i <= 3; i++)
            for (int j = 6; j <= 8; j++)
                if ((i, j) != (2, 7) && (i, j) != (1, 6))
                    free.Add(Scenes.Cell(i, j));
        var markers = Named("AvailablePlane").Select(o => o.transform.position).ToList();
        Assert.Equal(free.Count, markers.Count);
        Assert.All(free, c => Assert.Contains(markers, m => Near(c, m)));

        // the train moves on: the cell it left keeps its rail and stays taken
        Click(2, 6);
        Host.Run(0.6f);
        Assert.DoesNotContain(Named("AvailablePlane"), m => Near(Scenes.Cell(2, 7), m.transform.position));
    }

    [Fact]
    public void TheTrainVisitsTheTownItPassesOnce()
    {
        Script<GridTest>().railProbability = new[] { 5, 0, 0, 0, 0, 0, 0 };
        Host.Frame();
        // Straight rails run up column 2 from row 6 to row 3, past the town at (3,4).
        for (int j = 6; j >= 3; j--)
            Click(2, j);
        Host.Run(2.75f);
        Assert.Equal(1, Logged("Town visited:"));
        // The position logged is the town's column and row, not its world position.
        Assert.Equal(5, Logged("Town nº: 0 with position: (3.0, 4.0)"));
    }

    [Fact]
    public void TownsAboveAndBelowTheTrainInTheLastColumnAreVisited()
    {
        // The start rail, the train, the town and a copy of it are all moved to the last column,
        // with a town just above and just below the train's cell.
        GameObject.FindGameObjectWithTag("Track").transform.position = Scenes.Cell(9, 1);
        GameObject.FindGameObjectWithTag("Train").transform.position = Scenes.Cell(9, 1) + new Vector3(0, 0, -0.25f);
        GameObject town = GameObject.FindGameObjectWithTag("Town");
        town.transform.position = Scenes.Cell(9, 0);
        Object.Instantiate(town, Scenes.Cell(9, 2), Quaternion.identity);
        Host.Run(1.75f);
        Assert.Equal(2, Logged("Town visited:"));
        Assert.Equal(3, Logged("Town nº: 0 with position: (9.0, 0.0)"));
        Assert.Equal(3, Logged("Town nº: 1 with position: (9.0, 2.0)"));
    }
}
