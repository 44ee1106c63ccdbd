// The start: plays the engine's part for the game's scripts. It lays out each scene as the editor would,
// feeds the device's input, runs frames through the stand-in's player loop and prints what each screen shows.
// dotnet run --project example -- [--map N] [--zombie] [Key=Value ...]
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

if (args.Length == 0)
{
    // With no arguments the run shows map 7 with sample scores and two awards already stored, so
    // every screen has something to print.
    args = new[] { "--map", "7", "Kills=57", "HeadKills=12", "Accuracy=64", "Puppet Lover=1", "Report YOUR THE BOSS=1" };
}
int map = 0;
bool zombie = false;
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--map")
    {
        // The word after --map is parsed with int.Parse, so a missing or non-numeric value ends
        // the run with an exception.
        map = int.Parse(args[++i]);
    }
    else if (args[i] == "--zombie")
    {
        zombie = true;
    }
    else
    {
        // Any other argument is a stored value written as Key=Value and split at the last '='. For
        // example, "Report YOUR THE BOSS=1" stores 1 under "Report YOUR THE BOSS". An argument
        // without '=' gives -1 here, and the slice then throws.
        int split = args[i].LastIndexOf('=');
        PlayerPrefs.SetInt(args[i][..split], int.Parse(args[i][(split + 1)..]));
    }
}
// These are the keys printed after the win screen, each one only if something has stored it by
// then.
string[] mapKeys = { "MapSelectionTwo01", "MapSelectionTwo02", "MapSelectionTwo03", "MapSelectionTwo04", "MapSelectionTwoZ", "MapSelectionTwo11" };

Console.WriteLine($"== Survival win screen (map {map}{(zombie ? ", zombie" : "")}) ==");
// The manager's fields are set before the win screen is added, because each component's Awake runs
// inside AddComponent.
GameManager manager = Add<GameManager>("GameManager");
manager.MapSelection = map;
manager.ZombieMode = zombie;
Add<Camera>("Main Camera");
GameObject screen = Place("WinScreen", default);
screen.AddComponent<AudioSource>();
WinScreenSurvival win = screen.AddComponent<WinScreenSurvival>();
// The text fields are filled after AddComponent, so the screen's Awake has already run while they
// were null. Only Start and later frames see them.
Assign(win);
int frames = 0;
// Frames run until the screen sets Continue, with a cap of 2000 so that a screen which never sets
// it still ends.
for (; !win.Continue && frames < 2000; frames++)
{
    PlayerLoop.RunFrame();
}
Console.WriteLine($"counted up in {frames} frames: puppets down {win.PuppetsDownText01.text}, head shots {win.HeadShotsText02.text}, accuracy {win.AccuracyText03.text}");
foreach (string key in mapKeys.Where(PlayerPrefs.HasKey))
{
    Console.WriteLine($"stored {key} = {PlayerPrefs.GetInt(key)}");
}
Console.WriteLine($"YOUR THE BOSS = {PlayerPrefs.GetInt("YOUR THE BOSS")}, Report YOUR THE BOSS = {PlayerPrefs.GetInt("Report YOUR THE BOSS")}");
// Unloading drops the objects but not PlayerPrefs, so later screens read whatever the win screen
// stored.
PlayerLoop.UnloadScene();

Console.WriteLine("== Scores screen ==");
ScoreOffline scores = Add<ScoreOffline>("Scores");
Assign(scores);
PlayerLoop.RunFrame();
foreach (FieldInfo field in typeof(ScoreOffline).GetFields().Where(field => field.FieldType == typeof(TextMesh)))
{
    Console.WriteLine($"{field.Name}: {((TextMesh)field.GetValue(scores)).text}");
}
PlayerLoop.UnloadScene();

Console.WriteLine("== Achievements ==");
// One medal is made for each public bool field, and each medal has only its own flag set to true
// before its first frame.
FieldInfo[] awards = typeof(AchivmentMedal).GetFields().Where(field => field.FieldType == typeof(bool)).ToArray();
AchivmentMedal[] medals = awards.Select(award => Add<AchivmentMedal>(award.Name)).ToArray();
for (int i = 0; i < awards.Length; i++)
{
    awards[i].SetValue(medals[i], true);
    Assign(medals[i]);
}
PlayerLoop.RunFrame();
for (int i = 0; i < awards.Length; i++)
{
    Console.WriteLine($"{awards[i].Name}: {(medals[i].MedalSprite.color.a == 1 ? "lit" : "faint")}");
}
PlayerLoop.UnloadScene();

Console.WriteLine("== Level markers ==");
AutoCoverPoint[] covers =
{
    Add<AutoCoverPoint>("Cover A", new Vector3(0, 0, 0)),
    Add<AutoCoverPoint>("Cover B", new Vector3(10, 0, 0)),
    Add<AutoCoverPoint>("Cover C", new Vector3(0, 0, 10))
};
AutoEnemyPoint[] enemies = { Add<AutoEnemyPoint>("Enemy A", new Vector3(150, 0, 0)), Add<AutoEnemyPoint>("Enemy B", new Vector3(20, 0, 20)) };
// A crate of radius 1 sits on the line from Cover A to Cover B. As the marker tests expect, it
// should turn that selected gizmo line red.
Add<SphereCollider>("Crate", new Vector3(5, 0, 0)).radius = 1;
foreach (MonoBehaviour marker in covers.Concat<MonoBehaviour>(enemies))
{
    UnityScript.Lang.Array connected = marker is AutoCoverPoint cover ? cover.connected : ((AutoEnemyPoint)marker).connected;
    Console.WriteLine($"{marker.gameObject.name} at {marker.transform.position}: {connected.length} links");
}
Vector3 probe = new Vector3(8, 0, 3);
// From (8, 0, 3) the covers lie about 8.5, 3.6 and 10.6 away, and the two enemies about 142 and
// 20.8 away.
Console.WriteLine($"closest cover to {probe}: {AutoCoverPoint.FindClosestCover(probe)?.gameObject.name ?? "none"}");
Console.WriteLine($"closest enemy to {probe}: {AutoEnemyPoint.FindClosestEnemy(probe)?.gameObject.name ?? "none"}");
covers[0].UpdateCoverPoints();
enemies[0].UpdateEnemyPoints();
Console.WriteLine($"menu rebuild: {AutoCoverPoint.CoverPoints.length} cover markers, {AutoEnemyPoint.EnemyPoints.length} enemy markers");
covers[0].OnDrawGizmos();
covers[0].OnDrawGizmosSelected();
// An entry with an icon name is an icon; any other entry is a line in the Gizmos colour that was
// set when it was drawn.
foreach ((string icon, Vector3 from, Vector3 to, Color color) in Gizmos.drawings)
{
    Console.WriteLine(icon != null ? $"icon {icon} at {from}" : $"{(color.Equals(Color.red) ? "red" : "green")} line {from} to {to}");
}
PlayerLoop.UnloadScene();

Console.WriteLine("== Scroll panel ==");
GUITouchScrollJS scroll = Add<GUITouchScrollJS>("Scroll");
// The panel starts at y -167, inside the limits of -400 to 200.
scroll.ScrollObject = Place("Panel", new Vector3(0, -167, 0));
scroll.ScrollMinY = -400;
scroll.ScrollMaxY = 200;
Touch finger = new Touch { phase = TouchPhase.Began, position = new Vector2(160, 300), deltaTime = 0.02f };
Input.touches = new[] { finger };
PlayerLoop.RunFrame();
finger.phase = TouchPhase.Moved;
// Each moved frame drags the touch 12 upward, and each touch lasts 0.02 s.
finger.deltaPosition = new Vector2(0, 12);
for (int i = 0; i < 4; i++)
{
    Input.touches = new[] { finger };
    PlayerLoop.RunFrame();
    Console.WriteLine($"drag: y {scroll.ScrollObject.transform.localPosition.y:F1}");
}
finger.phase = TouchPhase.Ended;
finger.deltaPosition = new Vector2(0, 4);
Input.touches = new[] { finger };
PlayerLoop.RunFrame();
// With no touches left, the panel glides on alone.
Input.touches = new Touch[0];
float y;
frames = 0;
do
{
    y = scroll.ScrollObject.transform.localPosition.y;
    PlayerLoop.RunFrame();
    if (++frames % 15 == 0)
    {
        Console.WriteLine($"glide: y {scroll.ScrollObject.transform.localPosition.y:F1}");
    }
}
while (y != scroll.ScrollObject.transform.localPosition.y && frames < 600);
Console.WriteLine($"glide ended after {frames} frames at y {y:F1}");
PlayerLoop.UnloadScene();

Console.WriteLine("== Coroutine test ==");
// Three frames give the nested coroutines of test01 and test02 time to print their lines.
test01 test = Add<test01>("test01");
test.test = Add<test02>("test02");
for (int i = 0; i < 3; i++)
{
    PlayerLoop.RunFrame();
}
PlayerLoop.UnloadScene();

// One object a component, placed as a level would.
static T Add<T>(string name, Vector3 position = default) where T : Component, new()
{
    return Place(name, position).AddComponent<T>();
}

static GameObject Place(string name, Vector3 position)
{
    GameObject gameObject = new GameObject(name);
    gameObject.transform.position = position;
    return gameObject;
}

// As the Inspector does: each TextMesh and PackedSprite field gets an object of its own.
static void Assign(MonoBehaviour behaviour)
{
    // GetFields with no flags returns public fields only, so private TextMesh or PackedSprite
    // fields stay null.
    foreach (FieldInfo field in behaviour.GetType().GetFields())
    {
        if (field.FieldType == typeof(TextMesh))
        {
            field.SetValue(behaviour, Add<TextMesh>(field.Name));
        }
        else if (field.FieldType == typeof(PackedSprite))
        {
            field.SetValue(behaviour, Add<PackedSprite>(field.Name));
        }
    }
}
