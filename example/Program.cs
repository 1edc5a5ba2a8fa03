using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The player's part: builds the game's scenes from the scripts of src/ on the engine stand-in,
// then plays the commands typed on standard input, one a line.
static class Program
{
    /// <summary>
    /// Every object Make has built, in creation order, across all loads; objects removed by a scene
    /// load stay listed but compare equal to null, so PrintScreen filters them out.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();
    /// <summary>
    /// Set only by the Application.quitting handler and checked before each read, so the loop ends
    /// right after the command that made a script quit.
    /// </summary>
    static bool quit;

    static void Main()
    {
        // Scenes get build indexes in the order they are added: Start 0, Level1 1, Level2 2, End
        // 3, so LoadScene(0) below opens Start.
        Engine.AddScene("Start", () =>
        {
            MainCamera();
            Music();
            Make("StartButton", 0, 0, "start", true).AddComponent<ClickAnywhereToStart>().sceneToLoad = "Level1";
        });
        Engine.AddScene("Level1", () =>
        {
            MainCamera();
            Music();
            ClickChangeImage picture = Make("Picture", -6, 2, "picture0", true).AddComponent<ClickChangeImage>();
            picture.imageArray = new[] { "picture0", "picture1", "picture2" }.Select(n => new Sprite { name = n }).ToArray();
            LevelConditionTrigger door = Make("Door", 6, 2, "door", true).AddComponent<LevelConditionTrigger>();
            door.imageController = picture;
            door.requiredImageIndex = 2;
            Make("SelectionManager").AddComponent<SelectionManager>().stateButtonPanel = Make("StatePanel");
            GameObject chest = Make("Chest", 0, 2, "chest", true);
            // Each of the three states gets a B and an A object at the chest's spot, made without
            // colliders, so a click there still meets only the Chest's own 2×2 box.
            chest.AddComponent<ItemStateController>().states = new[] { "closed", "open", "empty" }.Select(s => new ItemStateController.StatePair
            {
                bStateObject = Make("Chest-" + s + "-B", 0, 2, s + "-B", false),
                aStateObject = Make("Chest-" + s + "-A", 0, 2, s + "-A", false)
            }).ToArray();
            chest.AddComponent<B_ItemClickable>();
            SwitchAB views = Make("ViewButton").AddComponent<SwitchAB>();
            views.A = Make("ViewA", 0, -3, "view-A", false);
            views.B = Make("ViewB", 0, -3, "view-B", false);
        });
        Engine.AddScene("Level2", () =>
        {
            MainCamera();
            Make("Arrow", -4, 0, "arrow", true).AddComponent<ClickToNextLevel>();
            Make("Exit", 4, 0, "exit", true).AddComponent<ChangeImageLevelExitTrigger>().nextSceneName = "End";
        });
        Engine.AddScene("End", () =>
        {
            MainCamera();
            Image image = Make("ItemImage").AddComponent<Image>();
            image.sprite = new Sprite { name = "form0" };
            Make("GameManager").AddComponent<GameManager>().items = new[]
            {
                new GameManager.ItemImageGroup { targetImage = image, formSprites = new[] { image.sprite, new Sprite { name = "form1" } } }
            };
            GameObject gameOverPanel = Make("GameOverPanel");
            gameOverPanel.SetActive(false);
            Make("GameOverButton", -4, 0, "game-over", true).AddComponent<ClickToShowGameOverUI>().gameOverUI = gameOverPanel;
            GameObject quitButton = Make("QuitButton", 4, 0, "quit", true);
            GameEndTrigger end = quitButton.AddComponent<GameEndTrigger>();
            end.endUIPanel = Make("EndPanel");
            quitButton.AddComponent<ClickToEndGame>().gameEndTrigger = end;
        });
        Application.quitting += () => quit = true;
        // LoadScene only marks Start as pending; Frame(0) applies it at the frame's end, building
        // the scene and running another Frame(0) that wakes and starts its scripts before the
        // first print.
        SceneManager.LoadScene(0);
        Engine.Frame(0);
        PrintScreen();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            // FormatException covers bad numbers from Parse and unknown commands, which Play
            // throws itself; IndexOutOfRangeException covers missing arguments such as a bare
            // "wait". Both print the usage, and the screen is still printed after.
            try
            {
                Play(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("commands: click NAME | click X Y | wait SECONDS | state N | switch | form I J | screen W H");
            }
            PrintScreen();
        }
        if (quit) Console.WriteLine("The game has quit.");
    }

    static void Play(string[] words)
    {
        float x, y;
        // Exactly two numbers after click give a screen point, e.g. "click 960 540" hits the
        // centre of a 1920×1080 screen; any other click, even "click 3", takes the rest of the
        // line as a name.
        if (words[0] == "click" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            Engine.Click(new Vector3(x, y, 0));
        }
        else if (words[0] == "click")
        {
            string name = string.Join(" ", words.Skip(1));
            Transform target = Find<Transform>(name);
            if (target == null) return;
            Vector3 point = Camera.main.WorldToScreenPoint(target.position);
            // With the camera at (0,0) and an orthographic size of 5.4, which the tests expect
            // CameraFitWidth to set at 1920×1080, one pixel is 0.01 units, so Door at (6,2)
            // projects to (1560, 740) and is clicked.
            if (point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height) Console.WriteLine(name + " is not on screen");
            else Engine.Click(point);
        }
        else if (words[0] == "wait") Engine.Frame(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "state")
        {
            // The panel must be active for GameObject.Find to see it; otherwise this prints
            // "StatePanel is not on screen" and no state is picked.
            if (Find<Transform>("StatePanel") != null) SelectionManager.Instance.SelectStateForCurrentItem(int.Parse(words[1]));
        }
        else if (words[0] == "switch")
        {
            SwitchAB views = Find<SwitchAB>("ViewButton");
            if (views != null) views.Switch();
        }
        else if (words[0] == "form")
        {
            GameManager manager = Find<GameManager>("GameManager");
            if (manager != null) manager.ChangeItemForm(int.Parse(words[1]), int.Parse(words[2]));
        }
        else if (words[0] == "screen")
        {
            // The frame after the resize lets scripts such as CameraFitWidth adjust to the new
            // size before the screen is printed.
            Screen.SetResolution(int.Parse(words[1]), int.Parse(words[2]), false);
            Engine.Frame(0);
        }
        else throw new FormatException();
    }

    /// <summary>
    /// Gives null both when no active object has that name, which is reported, and when the object
    /// has no T, which is not.
    /// </summary>
    static T Find<T>(string name) where T : Component
    {
        GameObject found = GameObject.Find(name);
        if (found == null) Console.WriteLine(name + " is not on screen");
        return found == null ? null : found.GetComponent<T>();
    }

    /// <summary>
    /// The optional collider is a 2×2 box deep 1 along z around the position, so a click lands
    /// within 1 unit of the centre in x and y.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, string sprite = null, bool clickable = false)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        if (clickable) go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
        made.Add(go);
        return go;
    }

    static void MainCamera()
    {
        GameObject camera = Make("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographic = true;
        camera.AddComponent<CameraFitWidth>();
        camera.AddComponent<RaycastDebugger>();
    }

    static void Music()
    {
        Make("BGM").AddComponent<BGM>().bgmClip = new AudioClip { name = "theme" };
    }

    // One line: the scene, then each active object with what it shows.
    static void PrintScreen()
    {
        List<string> parts = new List<string> { "[" + SceneManager.GetActiveScene().name + "]" };
        foreach (GameObject go in made.Where(g => g != null && g.activeSelf))
        {
            string part = go.name;
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            Image image = go.GetComponent<Image>();
            Camera camera = go.GetComponent<Camera>();
            AudioSource music = go.GetComponent<AudioSource>();
            if (sprite != null && sprite.enabled && sprite.sprite != null) part += " " + sprite.sprite.name;
            if (image != null && image.sprite != null) part += " " + image.sprite.name;
            // Scale is shown only when it differs from 1 by more than 0.0001, e.g. 1.05 prints as
            // " x1.05".
            if (Math.Abs(go.transform.localScale.x - 1) > 0.0001f) part += " x" + go.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture);
            if (camera != null) part += " size " + camera.orthographicSize.ToString("0.##", CultureInfo.InvariantCulture);
            if (music != null && music.isPlaying) part += " playing " + music.clip.name;
            parts.Add(part);
        }
        Console.WriteLine(string.Join(" | ", parts));
    }
}
