using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Receives everything written to the console from the constructor on, so tests can search
    /// logged and warning text.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // Reset must come first: it removes objects, scenes and pending calls left by an earlier
        // test and restores 1920×1080.
        Engine.Reset();
        System.Console.SetOut(log);
        // A camera kept across loads, so scenes built here need none of their own.
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.orthographic = true;
        camera.transform.position = new Vector3(0, 0, -10);
        Object.DontDestroyOnLoad(camera.gameObject);
    }

    /// <summary>
    /// A 1×1×1 box and an empty sprite renderer at (x, 0), enough for a click to hit and for the
    /// sprite checks below.
    /// </summary>
    static GameObject Thing(string name, float x = 0)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector3(x, 0, 0);
        thing.AddComponent<BoxCollider>();
        thing.AddComponent<SpriteRenderer>();
        return thing;
    }

    static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => new Sprite { name = n }).ToArray();
    }

    static void Click(GameObject thing)
    {
        // With the kept camera's default size 5 at 1920×1080, a thing at x 3 is clicked at (1284,
        // 540).
        Engine.Click(Camera.main.WorldToScreenPoint(thing.transform.position));
    }

    static void Load(int index)
    {
        // The Frame applies the pending load at its end and then runs one more frame, so the new
        // scene's scripts are awake and started on return.
        SceneManager.LoadScene(index);
        Engine.Frame(0);
    }

    static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    static ClickChangeImage Picture(bool loop)
    {
        ClickChangeImage picture = Thing("Picture", -3).AddComponent<ClickChangeImage>();
        picture.imageArray = Sprites("p0", "p1", "p2");
        picture.isLoopImage = loop;
        return picture;
    }

    static GameObject SelectionPanel()
    {
        GameObject panel = new GameObject("StatePanel");
        new GameObject("SelectionManager").AddComponent<SelectionManager>().stateButtonPanel = panel;
        return panel;
    }

    static ItemStateController Item(string name, float x)
    {
        GameObject item = Thing(name, x);
        ItemStateController states = item.AddComponent<ItemStateController>();
        // Three states, each a B and an A object at the origin without colliders, so clicks reach
        // only the item's own box.
        states.states = Enumerable.Range(0, 3).Select(i => new ItemStateController.StatePair
        {
            bStateObject = new GameObject(name + "B" + i),
            aStateObject = new GameObject(name + "A" + i)
        }).ToArray();
        item.AddComponent<B_ItemClickable>();
        return states;
    }

    static float Scale(ItemStateController item)
    {
        // The tests read this scale as the selection mark: 1.05 while the item is selected, 1
        // otherwise.
        return item.states[1].aStateObject.transform.localScale.x;
    }

    static bool[] Shown(ItemStateController item)
    {
        // Flattened as B0, A0, B1, A1, B2, A2, the order of the expected arrays below.
        return item.states.SelectMany(s => new[] { s.bStateObject.activeSelf, s.aStateObject.activeSelf }).ToArray();
    }

    [Theory]
    [InlineData("Level1", "Level1")]
    [InlineData(null, "Start")]
    public void StartButtonHidesItselfAndLoadsItsScene(string sceneToLoad, string expected)
    {
        // With a null scene name the click still hides the button's renderer, collider and script,
        // and the player stays in Start.
        ClickAnywhereToStart start = null;
        Engine.AddScene("Start", () =>
        {
            start = Thing("StartButton").AddComponent<ClickAnywhereToStart>();
            start.sceneToLoad = sceneToLoad;
        });
        Engine.AddScene("Level1", () => { });
        Load(0);
        Click(start.gameObject);
        Assert.False(start.GetComponent<SpriteRenderer>().enabled);
        Assert.False(start.GetComponent<BoxCollider>().enabled);
        Assert.False(start.enabled);
        Assert.Equal(expected, Scene);
    }

    [Fact]
    public void MusicPlaysAcrossLoadsAndASecondCopyLeaves()
    {
        AudioClip clip = new AudioClip { name = "theme" };
        BGM first = null, second = null;
        Engine.AddScene("Start", () =>
        {
            first = new GameObject("BGM").AddComponent<BGM>();
            first.bgmClip = clip;
            first.volume = 0.5f;
            first.loop = false;
        });
        // Level1's own BGM copy, with a different clip, is the one that must go on load.
        Engine.AddScene("Level1", () => (second = new GameObject("BGM").AddComponent<BGM>()).bgmClip = new AudioClip());
        Load(0);
        AudioSource source = first.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Equal(0.5f, source.volume);
        Assert.False(source.loop);
        Load(1);
        // True here means the copy was destroyed, since destroyed objects compare equal to null.
        Assert.True(second == null);
        Assert.True(BGM.Instance == first);
        Assert.True(source.isPlaying);
        Assert.Same(clip, source.clip);
    }

    [Fact]
    public void OrthographicCameraFitsTheDesignWidth()
    {
        Camera camera = Camera.main;
        camera.gameObject.AddComponent<CameraFitWidth>();
        Camera perspective = new GameObject("Perspective").AddComponent<Camera>();
        perspective.gameObject.AddComponent<CameraFitWidth>();
        Engine.Frame(0);
        // Both sizes keep orthographicSize × width ÷ height at 9.6: 5.4 × 1920 ÷ 1080 and 7.2 ×
        // 1024 ÷ 768; the perspective camera stays at the default 5.
        Assert.Equal(5.4f, camera.orthographicSize, 4);
        Screen.SetResolution(1024, 768, false);
        Engine.Frame(0);
        Assert.Equal(7.2f, camera.orthographicSize, 4);
        Assert.Equal(5f, perspective.orthographicSize);
    }

    [Theory]
    [InlineData(true, "p0")]
    [InlineData(false, "p2")]
    public void EachClickShowsTheNextPicture(bool loop, string afterThree)
    {
        // Three clicks from p0 go p1, p2, then wrap to p0 when looping, or stay on p2 when not.
        ClickChangeImage picture = Picture(loop);
        Engine.Frame(0);
        Click(picture.gameObject);
        Assert.Equal("p1", picture.GetComponent<SpriteRenderer>().sprite.name);
        Click(picture.gameObject);
        Click(picture.gameObject);
        Assert.Equal(afterThree, picture.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Theory]
    [InlineData(null, "Level2")]
    [InlineData("End", "End")]
    public void DoorPassesOnlyOnTheRequiredPicture(string nextSceneName, string expected)
    {
        ClickChangeImage picture = null;
        LevelConditionTrigger door = null;
        Engine.AddScene("Level1", () =>
        {
            picture = Picture(true);
            door = Thing("Door", 3).AddComponent<LevelConditionTrigger>();
            door.imageController = picture;
            door.nextSceneName = nextSceneName;
        });
        Engine.AddScene("Level2", () => { });
        Engine.AddScene("End", () => { });
        Load(0);
        // The door stays shut on p1, logging the shown index, and with its default settings opens
        // once the picture reaches p2.
        Click(picture.gameObject);
        Click(door.gameObject);
        Assert.Contains("目前是第 1 张", log.ToString());
        Assert.Equal("Level1", Scene);
        Click(picture.gameObject);
        Click(door.gameObject);
        // A null next-scene name ends in Level2, a set one in the scene named.
        Assert.Equal(expected, Scene);
    }

    [Fact]
    public void ArrowAndExitLoadAfterTheirDelay()
    {
        ClickToNextLevel arrow = null;
        ChangeImageLevelExitTrigger exit = null;
        Engine.AddScene("Level2", () =>
        {
            arrow = Thing("Arrow", -3).AddComponent<ClickToNextLevel>();
            exit = Thing("Exit", 3).AddComponent<ChangeImageLevelExitTrigger>();
            exit.nextSceneName = "End";
        });
        Engine.AddScene("Level3", () => { });
        Engine.AddScene("End", () => arrow = Thing("Arrow").AddComponent<ClickToNextLevel>());
        Load(0);
        // The arrow's load lands after more than 0.15 s and by 0.25 s, in Level3, the scene added
        // after Level2.
        Click(arrow.gameObject);
        Engine.Frame(0.15f);
        Assert.Equal("Level2", Scene);
        Engine.Frame(0.1f);
        Assert.Equal("Level3", Scene);
        Load(0);
        // The exit's delay lies after 0.45 s and by 0.55 s, and it loads End by name.
        Click(exit.gameObject);
        Engine.Frame(0.45f);
        Assert.Equal("Level2", Scene);
        Engine.Frame(0.1f);
        Assert.Equal("End", Scene);
        // From End, the last scene in the build, the arrow stays put a second later and only logs
        // a warning.
        Click(arrow.gameObject);
        Engine.Frame(1);
        Assert.Equal("End", Scene);
        Assert.Contains("Warning: 已经是最后一关了", log.ToString());
    }

    [Fact]
    public void ClickingItemsMovesTheSelection()
    {
        // Clicking an item selects it and shows the panel, another item moves the selection, and
        // clicking the selected item again deselects it and hides the panel.
        GameObject panel = SelectionPanel();
        ItemStateController box = Item("Box", -3), lamp = Item("Lamp", 3);
        Engine.Frame(0);
        Click(box.gameObject);
        Assert.Equal(1.05f, Scale(box), 4);
        Assert.True(panel.activeSelf);
        Click(lamp.gameObject);
        Assert.Equal(1f, Scale(box), 4);
        Assert.Equal(1.05f, Scale(lamp), 4);
        Assert.True(panel.activeSelf);
        Click(lamp.gameObject);
        Assert.Equal(1f, Scale(lamp), 4);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void StateButtonsShowOnlyThatStateOfTheSelectedItem()
    {
        SelectionPanel();
        ItemStateController box = Item("Box", 0);
        box.defaultState = 1;
        Engine.Frame(0);
        // With defaultState 1 only state 1's pair shows; picking a state before any item is
        // clicked changes nothing, and state 3 lies past the last index 2, so it is ignored.
        bool[] first = { false, false, true, true, false, false }, third = { false, false, false, false, true, true };
        Assert.Equal(first, Shown(box));
        SelectionManager.Instance.SelectStateForCurrentItem(2);
        Assert.Equal(first, Shown(box));
        Click(box.gameObject);
        SelectionManager.Instance.SelectStateForCurrentItem(2);
        Assert.Equal(third, Shown(box));
        SelectionManager.Instance.SelectStateForCurrentItem(3);
        Assert.Equal(third, Shown(box));
    }

    [Fact]
    public void SwitchShowsTheOtherViewAndDeselects()
    {
        GameObject panel = SelectionPanel();
        ItemStateController box = Item("Box", 0);
        SwitchAB views = new GameObject("ViewSwitch").AddComponent<SwitchAB>();
        views.A = new GameObject("ViewA");
        views.B = new GameObject("ViewB");
        // B shows first; Switch flips to A and also clears the selection and hides the panel.
        views.startWithA = false;
        Engine.Frame(0);
        Assert.False(views.A.activeSelf);
        Assert.True(views.B.activeSelf);
        Click(box.gameObject);
        views.Switch();
        Assert.True(views.A.activeSelf);
        Assert.False(views.B.activeSelf);
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Scale(box), 4);
    }

    [Fact]
    public void GameOverButtonShowsThePanel()
    {
        GameObject panel = new GameObject("GameOverPanel");
        panel.SetActive(false);
        GameObject button = Thing("GameOverButton");
        button.AddComponent<ClickToShowGameOverUI>().gameOverUI = panel;
        Engine.Frame(0);
        Click(button);
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void QuitButtonShowsTheEndPanelAndQuitsOnceAfterTheDelay()
    {
        int quits = 0;
        Application.quitting += () => quits++;
        GameObject button = Thing("QuitButton");
        GameEndTrigger end = button.AddComponent<GameEndTrigger>();
        end.endUIPanel = new GameObject("EndPanel");
        button.AddComponent<ClickToEndGame>().gameEndTrigger = end;
        Engine.Frame(0);
        Assert.False(end.endUIPanel.activeSelf);
        // Two clicks still give one quit: the panel is up at once, none has fired by 1.9 s, and
        // exactly one by 7.1 s.
        Click(button);
        Click(button);
        Assert.True(end.endUIPanel.activeSelf);
        Engine.Frame(1.9f);
        Assert.Equal(0, quits);
        Engine.Frame(0.2f);
        Engine.Frame(5);
        Assert.Equal(1, quits);
    }

    [Fact]
    public void ItemFormsChangeTheUIImage()
    {
        Image image = new GameObject("ItemImage").AddComponent<Image>();
        Sprite[] forms = Sprites("f0", "f1");
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.items = new[] { new GameManager.ItemImageGroup { targetImage = image, formSprites = forms } };
        manager.ChangeItemForm(0, 1);
        Assert.Same(forms[1], image.sprite);
        // Form indexes 2 and -1 and item indexes 1 and -1 lie outside the arrays and leave the
        // sprite at f1.
        manager.ChangeItemForm(0, 2);
        manager.ChangeItemForm(0, -1);
        manager.ChangeItemForm(1, 0);
        manager.ChangeItemForm(-1, 0);
        Assert.Same(forms[1], image.sprite);
    }

    [Fact]
    public void RaycastDebuggerLogsWhatTheClickHits()
    {
        Camera.main.gameObject.AddComponent<RaycastDebugger>();
        GameObject box = Thing("Box", 3);
        Engine.Frame(0);
        Click(box);
        Assert.Contains("Hit Object: Box | Layer: Default", log.ToString());
        // Screen point (0,0) is the bottom-left corner, about (-8.89, -5) in the world at size 5,
        // where no box lies.
        Engine.Click(new Vector3(0, 0, 0));
        Assert.EndsWith("Hit nothing" + System.Environment.NewLine, log.ToString());
    }
}
