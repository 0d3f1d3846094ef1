// The host's part: loads TitleScene, runs the game from commands typed one a line, and after each
// prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Set from Application.quitting, so a command that quits the game ends the loop before another
// line is read and stops the screen from being printed again.
bool ended = false;
Application.quitting += () => ended = true;
Scenes.Register();
SceneManager.LoadScene("TitleScene");
// A frame of zero length advances no game time, and its last step applies the scene loads asked
// for, so the title scene is laid out before the first Show.
Engine.Frame(0f);
Show();

string line;
// The loop also stops at the end of input, when ReadLine gives null. Splitting drops repeated
// spaces, so a blank or all-space line yields no words and is skipped.
while (!ended && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    string problem = Run(words);
    if (problem != null) Console.WriteLine(problem);
    if (!ended) Show();
}
if (ended) Console.WriteLine("The game has ended.");

static string Run(string[] words)
{
    // Each word after the command is read as an invariant-culture float, and a word that is not a
    // number becomes NaN, which the guards below reject. For "mouse 480 270.5" this gives [480,
    // 270.5]; for "click Start" it gives [NaN].
    float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
    bool twoNumbers = words.Length == 3 && !numbers.Any(float.IsNaN);
    switch (words[0])
    {
        case "click" when words.Length == 2:
            // FindObjectsOfType returns only objects active in the hierarchy, so buttons on hidden
            // panels cannot be clicked. When several shown buttons share a name, the first one
            // found is clicked.
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1]);
            if (button == null) return "No shown button is called " + words[1] + ".";
            button.onClick();
            return null;
        // Enum.TryParse is case-sensitive and also accepts a numeric word, even one that names no
        // key, so "down 0" presses Space.
        case "down" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode pressed):
            Input.PressKey(pressed);
            return null;
        case "up" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode released):
            Input.ReleaseKey(released);
            return null;
        // Each axis takes only -1, 0 or 1, so "axis 1 0.5" is refused.
        case "axis" when twoNumbers && numbers.All(n => n == -1f || n == 0f || n == 1f):
            Input.SetAxisRaw("Horizontal", numbers[0]);
            Input.SetAxisRaw("Vertical", numbers[1]);
            return null;
        case "mouse" when twoNumbers:
            Input.mousePosition = new Vector3(numbers[0], numbers[1]);
            return null;
        // Time advances in 1/60 s frames, rounded to the nearest whole frame: "wait 0.5" runs 30
        // frames and "wait 0.001" runs none. NaN fails the >= 0 test, so a word that is not a
        // number is refused.
        case "wait" when words.Length == 2 && numbers[0] >= 0f:
            for (int frame = (int)Math.Round(numbers[0] * 60f); frame > 0; frame--) Engine.Frame(1f / 60f);
            return null;
        default:
            return "Unknown command or bad number: " + string.Join(" ", words) +
                " (click NAME, down KEY, up KEY, axis H V, mouse X Y, wait SECONDS; keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")";
    }
}

static void Show()
{
    Console.WriteLine("== " + SceneManager.GetActiveScene().name);
    foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
        Console.WriteLine("  " + text.name + ": " + text.text);
    foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        Console.WriteLine("  " + slider.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
    Console.WriteLine("  buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.name + (b.GetComponent<Image>()?.sprite == null ? "" : "[" + b.GetComponent<Image>().sprite.name + "]"))));
    // GameObject.Find matches only active objects, so a panel is listed just while it is shown.
    string panels = string.Join(" ", new[] { "SellPanel", "RepairPanel", "ClearPanel" }.Where(n => GameObject.Find(n) != null));
    string popUps = string.Join(" ", UnityEngine.Object.FindObjectsOfType<NpcController>().Where(n => n.communicationPop.enabled).Select(n => n.name));
    if (panels != "") Console.WriteLine("  panels: " + panels);
    if (popUps != "") Console.WriteLine("  pop-ups: " + popUps);
    foreach (AutoDoor door in UnityEngine.Object.FindObjectsOfType<AutoDoor>())
        Console.WriteLine("  " + door.name + ": " + (Function.IsCurrentAnimationName(door.doorAnimator, "Open") ? "open" : "closed"));

    PlayerController player = UnityEngine.Object.FindObjectsOfType<PlayerController>().FirstOrDefault();
    // The title and clear scenes have no player, so nothing more is printed there.
    if (player == null) return;
    Vector3 at = player.transform.position, marker = GameObject.Find("Marker").transform.position;
    Console.WriteLine("  player at " + at + ", marker on cell " + marker);
    // The cells around the player: @ the player, a field item by its name's first letter.
    ILookup<(int, int), char> items = UnityEngine.Object.FindObjectsOfType<ItemObject>()
        .ToLookup(i => (Mathf.FloorToInt(i.transform.position.x), Mathf.FloorToInt(i.transform.position.y)), i => i.itemData.name.ToString()[0]);
    int px = Mathf.FloorToInt(at.x), py = Mathf.FloorToInt(at.y);
    // The map is 7 rows from py+3 down to py-3, with the top row first because y grows upward, and
    // 13 cells from px-6 to px+6. A player at (2.7, -0.2) is in cell (2, -1). The player's cell
    // shows @ even when an item lies there, and where several items share a cell, the first one
    // found is drawn.
    for (int y = py + 3; y >= py - 3; y--)
        Console.WriteLine("  " + string.Concat(Enumerable.Range(px - 6, 13).Select(x => x == px && y == py ? '@' : items[(x, y)].DefaultIfEmpty('.').First())));
}
