// The two scenes that the scripts name, with the objects, tags, layers, components and field values
// that the scripts look up, as Unity's scene files would hold them. Menu is build index 0, TestMovScene 1.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Host.AddScene("Menu", Menu);
        Host.AddScene("TestMovScene", Level);
    }

    // The centre of the level's cell (column i, row j): 10 × 10 cells of 1 unit on a plane at the origin, row 0 at the top (+z).
    public static Vector3 Cell(int i, int j)
    {
        return new Vector3(i - 4.5f, 0, 4.5f - j);
    }

    static void Menu()
    {
        new GameObject("Buttons").AddComponent<MainMenu>();
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<VolumeControler>();
        Serialize(new GameObject("SpawnerTracks").AddComponent<SpawnerTracks>(), "track", Scenery("Track"));
        Serialize(new GameObject("SpawnerFoliage").AddComponent<spawnerFoliage>(), "brush", Scenery("Brush"));
    }

    static void Level()
    {
        var plane = new GameObject("Plane") { layer = LayerMask.NameToLayer("Map") };
        var vertices = new Vector3[121];
        for (int i = 0; i < vertices.Length; i++)
            vertices[i] = new Vector3(5 - i % 11, 0, 5 - i / 11);
        plane.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = vertices };
        plane.AddComponent<BoxCollider>().size = new Vector3(10, 0, 10);
        var grid = plane.AddComponent<GridTest>();
        grid.CellsInWidth = 10;
        grid.CellsInHeight = 10;
        grid.objSize = new Vector2(2, 2);
        grid.MousePlane = new GameObject("MousePlane");
        grid.MousePlane.AddComponent<Renderer>().sharedMaterial = new Material();
        grid.AvailablePlane = Host.Prefab(new GameObject("AvailablePlane"));
        grid.railObject = new[] {
            Rail(TrackType.straightUP, Vector3.back, Vector3.forward),
            Rail(TrackType.straightSide, Vector3.left, Vector3.right),
            Rail(TrackType.upToRight, Vector3.forward, Vector3.right),
            Rail(TrackType.upToLeft, Vector3.forward, Vector3.left),
            Rail(TrackType.downToRight, Vector3.back, Vector3.right),
            Rail(TrackType.downToLeft, Vector3.back, Vector3.left),
            Rail(TrackType.cross, Vector3.back, Vector3.forward, Vector3.left, Vector3.right) };
        foreach (var rail in grid.railObject)
            Host.Prefab(rail);
        grid.railProbability = new[] { 3, 3, 2, 2, 2, 2, 1 };

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 10, 0);
        camera.transform.forward = Vector3.down;
        var lens = camera.AddComponent<Camera>();
        lens.orthographicSize = 6;
        lens.pixelWidth = 600;
        lens.pixelHeight = 600;

        var start = Rail(TrackType.straightUP, Vector3.back, Vector3.forward);
        start.transform.position = Cell(2, 7);
        var train = new GameObject("Train") { tag = "Train" };
        train.transform.position = Cell(2, 7) + new Vector3(0, 0, -0.25f);
        var controller = train.AddComponent<Controller>();
        controller.startingTrack = start.GetComponent<Track>();
        controller.movSpeed = 2;
        Piece("Town", "Town", Cell(3, 4));
        Piece("Tree", "PrevConstruction", Cell(1, 6));

        new GameObject("Buttons").AddComponent<MainMenu>();
        var sounds = new GameObject("Sounds");
        var effects = sounds.AddComponent<EffectsInSceneManager>();
        effects.soundsSource = sounds.AddComponent<AudioSource>();
        effects.loopSource = sounds.AddComponent<AudioSource>();
        foreach (var clip in new[] { "BadPlace", "Place", "LevelCompleted", "TreeCrash", "VillageCrash", "TrainLoop", "Horn", "DeRail", "WrongTrack" })
            effects.effects.Add(new AudioClip { name = clip });
    }

    static GameObject Scenery(string name)
    {
        var piece = new GameObject(name);
        piece.AddComponent<FeelOfMovement>();
        return Host.Prefab(piece);
    }

    static void Serialize(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    // A piece 2 × 2 units wide (objSize), with a trigger box that touches the plane.
    static void Piece(string name, string tag, Vector3 position)
    {
        var piece = new GameObject(name) { tag = tag };
        piece.transform.position = position;
        var box = piece.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(2, 1, 2);
    }

    // A rail 2 × 2 units wide, open on the given sides; each pair of sides is joined both ways.
    static GameObject Rail(TrackType type, params Vector3[] sides)
    {
        var rail = new GameObject(type.ToString()) { tag = "Track" };
        var track = rail.AddComponent<Track>();
        track.type = type;
        track.next = new NextTrack { up = sides.Contains(Vector3.forward), down = sides.Contains(Vector3.back), left = sides.Contains(Vector3.left), right = sides.Contains(Vector3.right) };
        for (int i = 0; i < sides.Length; i += 2)
        {
            track.SplineManager.Add(Way(rail, sides[i], sides[i + 1]));
            track.SplineManager.Add(Way(rail, sides[i + 1], sides[i]));
        }
        return rail;
    }

    // The way in at the middle of one side's edge and out at another's, through the centre or along the arc
    // round their shared corner; each point faces the way the train goes there.
    static Spline Way(GameObject rail, Vector3 from, Vector3 to)
    {
        Vector3 corner = from + to;
        return new Spline { spline = new List<Transform> { Point(rail, from, -from), Point(rail, corner - corner.normalized, to - from), Point(rail, to, to) } };
    }

    static Transform Point(GameObject rail, Vector3 position, Vector3 facing)
    {
        var point = new GameObject("Point").transform;
        point.SetParent(rail.transform, false);
        point.localPosition = position;
        point.forward = facing;
        return point;
    }
}
