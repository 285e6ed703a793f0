/*
 * Builds a participant client next to a locally started server, creating every object and
 * component in code and wiring them into the FlipChartController's fields, then turns typed lines
 * into actions and reads the screen back as text. Build registers the client prefabs first,
 * because the list and media window load them by name while the canvas is built. The canvas stays
 * inactive until every reference is set, so the components' Awake and OnEnable find their fields
 * filled. Command queues a closure on the SceneDriver, which runs it in a later frame; Screen,
 * Tiles and Shown share the buttons map and the FlipChart to report what is visible.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuplex.WebView;

/// <summary>
/// The participant scene: server and the FlipChart client with the connection status, the connecting bar, the end
/// notice and the media window. Typed commands click buttons, drag tiles, set sliders, drag knobs and print the screen.
/// </summary>
public class ParticipantScene
{
    public NewNetworkManager network;
    public FlipChartController flipChart;
    public ConnectionStatusController connectionStatus;
    public ConnectingBarController connectingBar;
    public EndNoticeController endNotice;
    public Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    /// <summary>
    /// Receives the closures Command builds; its flipChart is assigned at the end of Build, and no
    /// frame runs before then.
    /// </summary>
    SceneDriver driver;

    public static ParticipantScene Build(Dictionary<string, string> options)
    {
        Host.Begin(options);
        // Must come before BuildFlipChart, whose List and media window call Resources.Load for
        // "Tile" and "CanvasWebViewPrefab".
        RegisterPrefabs();
        var scene = new ParticipantScene { network = Host.NetworkManager() };
        Host.StartServer(scene.network);

        new GameObject("Audio Source").AddComponent<AudioSource>();
        new GameObject("Main Camera").AddComponent<Camera>();
        // Drag builds its PointerEventData from EventSystem.current, so this object must exist
        // before any drag command runs.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        scene.driver = new GameObject("Scene Driver").AddComponent<SceneDriver>();

        var canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920, 1080);
        // The same raycaster is handed to the group cursor inside BuildFlipChart.
        var raycaster = canvas.AddComponent<GraphicRaycaster>();
        scene.BuildFlipChart(canvas, raycaster);

        var end = Host.Child(canvas, "End Panel");
        // The end panel starts hidden; Screen prints the end notice only once it is active in the
        // hierarchy.
        end.SetActive(false);
        scene.endNotice = end.AddComponent<EndNoticeController>();
        scene.endNotice.notice = Text(end, "Notice");
        // The FlipChart and the EndNoticeController share one object, so the FlipChart's endPanel
        // is the panel that holds the notice.
        scene.flipChart.endPanel = end;

        var status = Host.Child(canvas, "Connection Status");
        status.AddComponent<Animation>();
        scene.connectionStatus = status.AddComponent<ConnectionStatusController>();
        scene.connectionStatus.secondsBetweenConnectionAttempts = 5;
        // The only text under the status object, so it is what Screen finds with
        // GetComponentInChildren to print the connection line.
        Text(status, "Status Text");
        scene.connectingBar = Host.Child(canvas, "Connecting Bar").AddComponent<ConnectingBarController>();
        // Activating the canvas here enables every child built above at once, with all references
        // already in place.
        canvas.SetActive(true);
        scene.driver.flipChart = scene.flipChart;
        return scene;
    }

    /// <summary>The client's prefabs: the tile, the counter's icons, the arrow, the confidence knob, the web view.</summary>
    static void RegisterPrefabs()
    {
        var tile = Host.Prefab("Tile");
        tile.tag = "Tile";
        ((RectTransform)tile.transform).sizeDelta = new Vector2(300, 100);
        // The tile's texts and arrow parent are stored on its ListElement, so every tile the
        // ListController creates from this prefab carries them.
        var element = tile.AddComponent<ListElement>();
        element.flipAnimations = tile.AddComponent<Animation>();
        ((RectTransform)Host.Child(tile, "Background").AddComponent<Image>().transform).sizeDelta = new Vector2(300, 100);
        element.frontLabel = Text(tile, "Front Label");
        element.backLabel = Text(tile, "Back Label");
        element.frontRank = Text(tile, "Front Rank");
        element.backRank = Text(tile, "Back Rank");
        element.effectLabel = Text(tile, "Effect Label");
        element.arrowParent = (RectTransform)Host.Child(tile, "Arrows").transform;
        element.arrowReadout = Text(tile, "Arrow Readout");
        Resources.Register("Tile", tile);

        // Each icon is a bare inactive Image prefab registered under its own name.
        foreach (string name in new[] { "Tick", "Move Icon", "Arrow" })
        {
            var icon = Host.Prefab(name);
            icon.AddComponent<Image>();
            Resources.Register(name, icon);
        }

        var knob = Host.Prefab("Confidence Slider");
        knob.AddComponent<MeshCollider>();
        knob.AddComponent<Image>();
        // DragKnob sends OnMouseDown, OnMouseDrag and OnMouseUp to this object's components.
        knob.AddComponent<Knob>();
        Host.Child(knob, "Line").AddComponent<UnityEngine.UI.Extensions.UILineRenderer>();
        Text(knob, "Rank");
        Resources.Register("Confidence Slider", knob);

        var web = Host.Prefab("CanvasWebViewPrefab");
        web.AddComponent<CanvasWebViewPrefab>();
        Resources.Register("CanvasWebViewPrefab", web);
    }

    void BuildFlipChart(GameObject canvas, GraphicRaycaster raycaster)
    {
        var root = Host.Child(canvas, "FlipChart");
        root.AddComponent<Animator>();
        // The chained assignment keeps the controller both in the scene's flipChart field and in f
        // for the wiring below.
        var f = flipChart = root.AddComponent<FlipChartController>();
        f.exampleQuestion = new QuestionSettings
        {
            text = "Rank these fruits by sweetness, sweetest first.",
            objects = new List<string> { "Lemon", "Apple", "Banana", "Mango" }
        };
        // The desired order uses the same four names as the example's objects, sweetest first.
        f.exampleQuestionDesiredOrder = new List<string> { "Mango", "Apple", "Banana", "Lemon" };

        var round = Host.Child(root, "Round Counter").AddComponent<RoundCounterController>();
        round.frontText = Text(round.gameObject, "Front");
        round.backText = Text(round.gameObject, "Back");
        var question = Host.Child(root, "Question");
        f.questionFrontText = Text(question, "Question Front");
        f.questionBackText = Text(question, "Question Back");

        // The list sits in a view the follow-up screen resizes; its tiles become its children
        var view = Host.Child(root, "FlipChart View");
        ((RectTransform)view.transform).sizeDelta = new Vector2(600, 800);
        var list = Host.Child(view, "FlipChart Scroll View");
        ((RectTransform)list.transform).sizeDelta = new Vector2(300, 500);
        // List adds the ListController and the ReorderableList; FollowUpScreen later reads that
        // ReorderableList back from this object.
        f.listController = List(list);
        list.AddComponent<ScrollRect>();
        f.scrollViewTransform = list.transform;

        var counter = Host.Child(root, "Move Counter");
        // One CounterController serves both as the FlipChart's arrowCounter and as the list's
        // counter.
        f.arrowCounter = f.listController.counter = counter.AddComponent<CounterController>();
        f.arrowCounter.tickParent = Host.Child(counter, "Ticks");
        // The tick parent holds no text, so this is the first TMP_Text Screen finds under the
        // counter.
        Text(counter, "Counter Text");

        var timerParent = Host.Child(root, "Timer Panel");
        // The timer sits under its panel because Screen judges the timer hidden by the panel, its
        // parent.
        f.timer = Host.Child(timerParent, "Timer").AddComponent<TimerController>();
        f.timer.timerText = Text(f.timer.gameObject, "Timer Text");

        f.waitScreen = Host.Child(root, "Wait Screen").AddComponent<WaitScreenController>();
        f.waitScreen.waitText = Text(f.waitScreen.gameObject, "Wait Text");
        f.progressBar = Host.Child(root, "Progress Bar").AddComponent<ProgressBarController>();
        f.progressBar.fill = (RectTransform)Host.Child(f.progressBar.gameObject, "Fill").transform;
        f.newRoundScreen = Host.Child(root, "New Round Screen").AddComponent<NewRoundScreenController>();
        f.disableUIScreen = Host.Child(root, "Disable UI Screen");

        var cursor = Host.Child(root, "Group Cursor");
        f.groupCursor = cursor.AddComponent<GroupCursorController>();
        ((RectTransform)Host.Child(cursor, "Cursor").AddComponent<Image>().transform).sizeDelta = new Vector2(20, 20);
        // The group cursor shares the canvas's raycaster, passed in by Build.
        f.groupCursor.graphicRaycaster = raycaster;
        f.groupCursor.restPosition = new Vector3(500, 0, 0);
        f.groupCursor.trajectoryQueue.speed = 50;

        var b = Host.Child(root, "Buttons");
        var bc = f.buttonController = b.AddComponent<ButtonController>();
        // Begin loads question 0, the first one of the set.
        bc.beginButton = AddButton(b, "begin", () => f.LoadQuestion(0));
        bc.beginButton.interactable = false;   // the example's cursor makes it interactable when it is done
        bc.showAnimationButton = AddButton(b, "show animation", f.ShowExampleReorder);
        bc.seeGroupButton = AddButton(b, "see group", f.ShowGroupRanking);
        bc.getStartedButton = AddButton(b, "get started", f.GetStartedOnNewRound);
        bc.submitRankingButton = AddButton(b, "submit ranking", f.MaybeSubmitRanking);
        bc.submitButton = AddButton(b, "submit", f.SubmitConfidencePage);
        bc.continueButton = AddButton(b, "continue", f.FinishQuestion);
        // The same undo button is held by both the ButtonController and the ListController.
        bc.undoButton = f.listController.undoButton = AddButton(b, "undo", f.listController.Undo);

        var prompt = Host.Child(root, "Confirmation Prompt");
        f.confirmationPrompt = (RectTransform)prompt.transform;
        // Confirm and cancel are children of the prompt, not of the ButtonController, so Shown
        // judges them by their own place in the hierarchy, shown only while the prompt is active.
        AddButton(prompt, "confirm", f.SubmitRanking);
        AddButton(prompt, "cancel", f.HideConfirmPrompt);

        var instructions = Host.Child(root, "Instructions").AddComponent<InstructionController>();
        instructions.topInstructionText = Text(instructions.gameObject, "Instruction Text");
        instructions.buttonController = bc;
        instructions.flipChartScrollView = (RectTransform)list.transform;

        // Called last, after List has put the ReorderableList on the list object that the
        // follow-up screen looks up.
        f.followUpScreen = FollowUpScreen(root, (RectTransform)view.transform, (RectTransform)question.transform, list);
        f.iFrameController = Host.Child(root, "Media Window").AddComponent<IFrameController>();
        // Resources.Load with a component type returns that component on the prefab registered
        // earlier.
        f.iFrameController.viewResource = Resources.Load<CanvasWebViewPrefab>("CanvasWebViewPrefab");
    }

    // Shown by SubmitRanking; it reads the FlipChart (its parent) on enable, so it starts inactive
    FollowUpScreenController FollowUpScreen(GameObject root, RectTransform view, RectTransform question, GameObject list)
    {
        var g = Host.Child(root, "Follow Up Screen");
        g.SetActive(false);
        var screen = g.AddComponent<FollowUpScreenController>();
        screen.flipchartView = view;
        screen.questionContainer = question;
        // Found because List added the ReorderableList to this object before BuildFlipChart calls
        // this method.
        screen.reorderableList = list.GetComponent<ReorderableList>();
        screen.topQuestion = FollowUpQuestion(g, "Top Question");
        // Both questions start inactive; FollowUp prints only the ones that are active themselves.
        screen.botQuestion = FollowUpQuestion(g, "Bottom Question");

        var scaled = Host.Child(g, "Scaled Ranking");
        // The scaled ranking starts hidden; FollowUp prints its knobs only once it is active.
        scaled.SetActive(false);
        screen.scaledRanking = scaled.AddComponent<ScaledRankingController>();
        screen.scaledRanking.minRankingDifference = 0.05f;
        var scaledList = Host.Child(scaled, "Scaled List");
        ((RectTransform)scaledList.transform).sizeDelta = new Vector2(300, 400);
        // The scaled list gets its own ListController and ReorderableList built from the Tile
        // prefab; the returned controller is not kept.
        List(scaledList);
        var slideArea = Host.Child(scaled, "Slide Area");
        slideArea.transform.localPosition = new Vector3(-250, 0, 0);
        ((RectTransform)slideArea.transform).sizeDelta = new Vector2(20, 400);
        screen.scaledRanking.slideArea = (RectTransform)slideArea.transform;
        screen.scaledRanking.sliderParent = Host.Child(scaled, "Sliders").transform;
        return screen;
    }

    FollowUpQuestionController FollowUpQuestion(GameObject parent, string name)
    {
        var g = Host.Child(parent, name);
        g.SetActive(false);
        var question = g.AddComponent<FollowUpQuestionController>();
        Text(g, "Title");
        // Preset to match the slider's starting 50: the value is set before the listener is added,
        // so SetReadout is not called for it.
        Text(g, "Readout").text = "50%";
        var slider = Host.Child(g, "Slider").AddComponent<Slider>();
        slider.maxValue = 100;
        slider.value = 50;
        // Later changes, including those from the slider command, go to SetReadout.
        slider.onValueChanged.AddListener(question.SetReadout);
        return question;
    }

    static ListController List(GameObject g)
    {
        var list = g.AddComponent<ListController>();
        list.listElementPrefab = Resources.Load<ListElement>("Tile");
        // Each drop on the list is logged through the ListController in the following frame.
        g.AddComponent<ReorderableList>().OnElementDropped.AddListener(list.LogMoveNextFrame);
        return list;
    }

    static TMP_Text Text(GameObject parent, string name)
    {
        // Each call makes a new child, so two texts with the same name become two objects.
        return Host.Child(parent, name).AddComponent<TextMeshProUGUI>();
    }

    Button AddButton(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        var button = Host.Child(parent, name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        // The name becomes the key the click command uses; the names in this scene are all
        // different.
        buttons[name] = button;
        return button;
    }

    /// <summary>
    /// One typed line: click, drag, slider, knob or print. It acts in the next frame, as Unity's input does (see
    /// SceneDriver). False for an unknown command.
    /// </summary>
    public bool Command(string line)
    {
        // Split on single spaces; the click case ignores the split and takes the rest of the line
        // as a button name.
        string[] w = line.Split(' ');
        Action action = null;
        switch (w[0])
        {
            // Substring(6) drops "click " so "click show animation" looks up "show animation"; a
            // second space keeps a leading blank and the lookup fails.
            case "click" when w.Length > 1 && buttons.TryGetValue(line.Substring(6), out var button):
                action = () =>
                {
                    // Shown and interactable are checked when the action runs, not when the line
                    // is typed.
                    if (!Shown(button)) { Console.WriteLine($"> {line.Substring(6)} is not shown"); }
                    else if (button.interactable) { button.onClick.Invoke(); }
                    else { Console.WriteLine($"> {line.Substring(6)} is not interactable"); }
                };
                break;
            case "drag" when w.Length == 3 && int.TryParse(w[1], out int from) && int.TryParse(w[2], out int to):
                action = Drag(from, to);
                break;
            case "slider" when w.Length == 3:
                // Any second word other than "top" selects the bottom question.
                var q = w[1] == "top" ? flipChart.followUpScreen.topQuestion : flipChart.followUpScreen.botQuestion;
                // includeInactive lets the slider be found while its question is hidden; setting
                // the value calls SetReadout through the listener.
                action = () => q.GetComponentInChildren<Slider>(true).value = float.Parse(w[2], CultureInfo.InvariantCulture);
                break;
            case "knob" when w.Length == 3:
                // The numbers are parsed only when the action runs, a frame or more after the line
                // was typed.
                action = () => DragKnob(int.Parse(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture));
                break;
            case "print":
                action = () => Console.WriteLine(string.Join(Environment.NewLine, Screen()));
                break;
        }
        // Only a matched case queues an action; false sends the line back to Host, which reports
        // it as unknown.
        if (action != null) { driver.commands.Enqueue(action); }
        return action != null;
    }

    /// <summary>
    /// A button takes clicks when it is active in the hierarchy. The ButtonController's own are shown by flags that the
    /// FlipChart's animations set (the animator is a stand-in), so for those only their parent counts.
    /// </summary>
    bool Shown(Button button)
    {
        Transform t = button.transform;
        // For example, "undo" is a child of the ButtonController, so its parent's activity
        // decides; "confirm" is judged by its own.
        return (t.parent == flipChart.buttonController.transform ? t.parent : t).gameObject.activeInHierarchy;
    }

    /// <summary>The list's tiles in order (not the ones it has just destroyed).</summary>
    public List<ListElement> Tiles()
    {
        // Ordered by sibling index so place 1 is the top tile, matching the numbers Screen prints
        // and Drag takes.
        return flipChart.listController.GetListElements().OrderBy(t => t.transform.GetSiblingIndex()).ToList();
    }

    /// <summary>A drag with the pointer from the tile at one place (1-based) to the tile now at another.</summary>
    Action Drag(int from, int to)
    {
        return () =>
        {
            // Places are 1-based: "drag 1 3" takes the first tile and drops it where the third one
            // is.
            GameObject tile = Tiles()[from - 1].gameObject;
            var pointer = new PointerEventData(EventSystem.current) { position = tile.transform.position };
            ExecuteEvents.Execute(tile, pointer, ExecuteEvents.pointerEnterHandler);
            ExecuteEvents.Execute(tile, pointer, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(tile, pointer, ExecuteEvents.beginDragHandler);
            // The target's position is read after the drag has begun, from the tile that is then
            // at that place.
            pointer = new PointerEventData(EventSystem.current) { position = Tiles()[to - 1].transform.position };
            ExecuteEvents.Execute(tile, pointer, ExecuteEvents.dragHandler);
            ExecuteEvents.Execute(tile, pointer, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(tile, pointer, ExecuteEvents.endDragHandler);
        };
    }

    /// <summary>Drags the n-th knob (1-based) with the mouse along the slide area to a rank (0 top, 1 bottom).</summary>
    void DragKnob(int n, float rank)
    {
        ScaledRankingController scaled = flipChart.followUpScreen.scaledRanking;
        // Knobs are counted in hierarchy order under the slider parent, starting at 1.
        GameObject knob = scaled.sliderParent.GetComponentsInChildren<Knob>()[n - 1].gameObject;
        Input.mousePosition = knob.transform.position;
        knob.SendMessage("OnMouseDown");
        // The mouse jumps straight to the point for the rank, so the knob gets one drag step
        // before the release.
        Input.mousePosition = scaled.GetLocationFromRank(rank);
        knob.SendMessage("OnMouseDrag");
        knob.SendMessage("OnMouseUp");
    }

    /// <summary>The screen as text.</summary>
    public List<string> Screen()
    {
        FlipChartController f = flipChart;
        // Line breaks in the status text are flattened so each entry stays on one printed line.
        var screen = new List<string> { "| connection: " + connectionStatus.GetComponentInChildren<TMP_Text>().text.Replace("\n", " ") };
        if (connectingBar.gameObject.activeSelf) { screen.Add("| connecting bar shown"); }
        // The question, tiles, follow-up and buttons are printed only once the FlipChart is ready
        // and active.
        if (f.ready && f.gameObject.activeInHierarchy)
        {
            var round = f.GetComponentInChildren<RoundCounterController>();
            var instructions = f.GetComponentInChildren<InstructionController>(true);
            screen.Add($"| {f.questionFrontText.text} ({round.frontText.text})");
            screen.Add($"| instructions{Hidden(instructions)}: {instructions.topInstructionText.text.Replace("\n", " ")}");
            screen.Add($"| {f.arrowCounter.GetComponentInChildren<TMP_Text>()?.text}, timer{Hidden(f.timer.transform.parent)}: {f.timer.timerText.text}");
            // Tiles are numbered from 1 as Drag expects, and a moved tile gets a star, as in "1)
            // Mango* | 2) Apple".
            screen.Add("| tiles: " + string.Join(" | ", Tiles().Select((t, i) => $"{i + 1}) {t.name}{(t.hasBeenMoved ? "*" : "")}")));
            if (f.waitScreen.gameObject.activeSelf) { screen.Add("| wait screen: " + f.waitScreen.waitText.text.Replace("\n", " ")); }
            if (f.confirmationPrompt.gameObject.activeSelf) { screen.Add("| confirmation prompt: confirm or cancel"); }
            FollowUp(screen);
            var web = f.iFrameController.GetComponentInChildren<CanvasWebViewPrefab>();
            if (web != null) { screen.Add("| media window: " + web.WebView?.Url); }
            // Buttons appear in the map's order when Shown, with "(off)" for those not
            // interactable.
            screen.Add("| buttons: " + string.Join(", ", buttons.Where(b => Shown(b.Value)).Select(b => b.Key + (b.Value.interactable ? "" : " (off)"))));
        }
        if (endNotice.gameObject.activeInHierarchy) { screen.Add("| end: " + endNotice.notice.text.Replace("\n", " ")); }
        return screen;
    }

    void FollowUp(List<string> screen)
    {
        FollowUpScreenController follow = flipChart.followUpScreen;
        // Nothing is printed for the follow-up while its screen is inactive.
        if (!follow.gameObject.activeSelf) { return; }
        foreach (var q in new[] { follow.topQuestion, follow.botQuestion }.Where(q => q.gameObject.activeSelf))
        {
            screen.Add($"| follow-up: {q.transform.Find("Title").GetComponent<TMP_Text>().text} [{q.transform.Find("Readout").GetComponent<TMP_Text>().text}]");
        }
        if (follow.scaledRanking.gameObject.activeSelf)
        {
            screen.Add("| knobs: " + string.Join(" | ", follow.scaledRanking.sliderParent.GetComponentsInChildren<Knob>()
                .Select(k => $"{k.tile.transform.parent.GetComponent<ListElement>().name} {k.rank:0.00}{(k.freezeY ? " (fixed)" : "")}")));
        }
    }

    static string Hidden(Component c)
    {
        // Checks only the object itself, not its parents.
        return c.gameObject.activeSelf ? "" : " (hidden)";
    }
}
