/*
 * Drives the game without an editor or device. Boot resets the engine loop, registers a builder
 * for each scene named in the level table, and builds the main scene. Execute turns one text
 * command into engine frames, pointer input, SendMessage calls or a dump of the visible panels.
 * Make creates every scene object inactive, and Activate switches it on only after all its
 * components are added and wired, so Awake and Start see the finished setup. Command words after
 * the first are read by position, and a missing word throws rather than returning a message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's and the device's part: builds the main scene and the level scenes as the editor
/// would, and turns the host's commands into frames, pointer input, clicks and contacts.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// Sets the screen, registers the scenes and builds the main scene; frames then run the game.
    /// </summary>
    public static void Boot(int width = 750, int height = 1334, string configPath = null)
    {
        EngineLoop.Reset();
        Screen.width = width;
        Screen.height = height;
        if (configPath != null)
        {
            Config.BMSConfigPath = configPath;
        }
        EngineLoop.SceneBuilders["LoadingScene"] = () => { };
        foreach (GameLevelInfo info in Utils.ReadJsonData<List<GameLevelInfo>>("Json/gamelevel"))
        {
            // The name is copied into a loop-local so each lambda builds its own row's scene. A
            // later row with the same SceneName replaces the earlier builder, which builds the
            // same scene anyway.
            string scene = info.SceneName;
            EngineLoop.SceneBuilders[scene] = () => BuildLevel(scene);
        }
        List<GameObject> objs = new List<GameObject>();
        Make(objs, "Main Camera", 0, 0, typeof(Camera), typeof(CameraAdjust));
        GameObject main = Make(objs, "GameManager", 0, 0, typeof(GameManager), typeof(ResDataManager), typeof(UIManager),
            typeof(TKShareManager), typeof(DontDestroy), typeof(Canvas), typeof(CanvasScaler), typeof(AutoSetAnchorPosForIphonex));
        // mCanvas is wired while the object is still inactive, so the component already holds it
        // when Activate wakes it.
        main.GetComponent<AutoSetAnchorPosForIphonex>().mCanvas = main.GetComponent<Canvas>();
        Activate(objs);
    }

    /// <summary>
    /// Creates the object inactive at (x, y, 0), adds the components in the given order and queues
    /// it in objs. With no types it is a bare object, as the portal exits are.
    /// </summary>
    static GameObject Make(List<GameObject> objs, string name, float x, float y, params Type[] components)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        obj.transform.position = new Vector3(x, y, 0);
        foreach (Type type in components)
        {
            obj.AddComponent(type);
        }
        objs.Add(obj);
        return obj;
    }

    /// <summary>
    /// Objects are switched on in the order they were made, so within one scene earlier objects
    /// wake first.
    /// </summary>
    static void Activate(List<GameObject> objs)
    {
        foreach (GameObject obj in objs)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Every level has its camera, the mode, the car with a part and the end; each scene adds its
    /// own items.
    /// </summary>
    static void BuildLevel(string scene)
    {
        List<GameObject> objs = new List<GameObject>();
        // DrawLineMode projects the pointer with a depth equal to minus this z, so with the camera
        // at z = -20 drawn points land on the z = 0 plane.
        Make(objs, "Main Camera", 0, 0, typeof(Camera), typeof(CameraAdjust)).transform.position = new Vector3(5, 3, -20);
        GameObject car = Make(objs, "Car", 0, 1, typeof(Rigidbody), typeof(BoxCollider), typeof(CarItem));
        // CarItem drives along transform.forward, so facing +x sends the car from x = 0 toward the
        // End at x = 10.
        car.transform.forward = Vector3.right;
        GameObject part = Make(objs, "CarPart", 0, 0, typeof(BoxCollider), typeof(CarPartItem));
        // The part is parented before activation, so CarPartItem's Awake finds the CarItem on its
        // parent.
        part.transform.SetParent(car.transform);
        part.transform.localPosition = new Vector3(0.5f, 0, 0);
        GameObject end = Make(objs, "End", 10, 1, typeof(BoxCollider));
        // The End is a trigger, so entering it raises OnTriggerEnter on the car, which compares
        // the object with objEnd.
        end.GetComponent<Collider>().isTrigger = true;
        DrawLineMode mode = Make(objs, "DrawLineMode", 0, 0, typeof(DrawLineMode)).GetComponent<DrawLineMode>();
        // car and objEnd are set before Activate, so both are in place when DrawLineMode wakes.
        mode.car = car.GetComponent<CarItem>();
        mode.objEnd = end;
        // Any scene name without a case gets only the shared camera, car, end and mode.
        switch (scene)
        {
            case "Level1":
                Make(objs, "Spike", 5, 0, typeof(Rigidbody), typeof(BoxCollider), typeof(TrapItem)).GetComponent<TrapItem>().delay = 1;
                Make(objs, "Water", 3, 0, typeof(BoxCollider), typeof(WaterItem)).GetComponent<WaterItem>().strength = 2;
                Make(objs, "Speed", 2, 1, typeof(BoxCollider), typeof(SpeedTriggerItem)).GetComponent<SpeedTriggerItem>().speed = 6;
                break;
            case "Level2":
                ExplosionItem bomb = Make(objs, "Bomb", 4, 2, typeof(Rigidbody), typeof(BoxCollider), typeof(ExplosionItem)).GetComponent<ExplosionItem>();
                bomb.collisionWtihLine = true;
                bomb.restartDelay = 0.5f;
                TrapCatItem cat = Make(objs, "Cat", 6, 2, typeof(Rigidbody), typeof(BoxCollider), typeof(TrapCatItem)).GetComponent<TrapCatItem>();
                cat.collisionWtihLine = true;
                cat.restartDelay = 0.5f;
                ShuttleItem portal = Make(objs, "Portal", 2, 1, typeof(BoxCollider), typeof(ShuttleItem)).GetComponent<ShuttleItem>();
                // The portal is its own entry, and its exit is a bare object at (7, 1) with no
                // components.
                portal.objEnter = portal.gameObject;
                portal.objExit = Make(objs, "PortalExit", 7, 1);
                ButtonItem button = Make(objs, "Button", 3, 0, typeof(BoxCollider), typeof(DG.Tweening.DOTweenAnimation), typeof(ButtonItem)).GetComponent<ButtonItem>();
                button.ani = button.GetComponent<DG.Tweening.DOTweenAnimation>();
                button.ani.endValueV3 = new Vector3(3, -0.2f, 0);
                button.targetAni = Make(objs, "Door", 8, 1, typeof(BoxCollider), typeof(DG.Tweening.DOTweenAnimation)).GetComponent<DG.Tweening.DOTweenAnimation>();
                button.targetAni.endValueV3 = new Vector3(8, 4, 0);
                break;
            case "Level3":
                Make(objs, "Delay", 0, 0, typeof(DelayCarMove)).GetComponent<DelayCarMove>().delayCar = 1;
                // The stone starts kinematic, so physics forces do not move it.
                Make(objs, "Stone", 5, 3, typeof(Rigidbody), typeof(BoxCollider), typeof(RollingStoneItem)).GetComponent<Rigidbody>().isKinematic = true;
                Make(objs, "Plank", 4, 0, typeof(BoxCollider), typeof(MovementItem));
                Make(objs, "NoDraw", 6, 0, typeof(BoxCollider), typeof(NoDrawAreaItem));
                break;
            case "Level4":
                LineDrawingTrigger lever = Make(objs, "Lever", 3, 2, typeof(BoxCollider), typeof(LineDrawingTrigger)).GetComponent<LineDrawingTrigger>();
                lever.rig = Make(objs, "LeverArm", 3, 3, typeof(Rigidbody)).GetComponent<Rigidbody>();
                lever.rig.isKinematic = true;
                lever.GetComponent<Collider>().isTrigger = true;
                lever.IsAlterRig = lever.IsAlterColl = lever.IsDelayCar = true;
                lever.delayCar = 1;
                Make(objs, "Box", 5, 2, typeof(Rigidbody), typeof(BoxCollider), typeof(LineShowTriggerItem));
                Make(objs, "Gate", 6, 1, typeof(BoxCollider), typeof(LineDrawingCollderTrigger));
                ConstanMove mover = Make(objs, "Mover", 4, 3, typeof(Rigidbody), typeof(BoxCollider), typeof(TrapItem), typeof(ConstanMove)).GetComponent<ConstanMove>();
                mover.rig = mover.GetComponent<Rigidbody>();
                mover.IsAwakeMove = true;
                mover.EnterVector = new Vector3(1, 0, 0);
                mover.EndVector = new Vector3(-1, 0, 0);
                mover.Start_A = new Vector3(4, 3, 0);
                mover.End_B = new Vector3(8, 3, 0);
                break;
            case "Level5":
                ShuttleItem back = Make(objs, "BackPortal", 4, 1, typeof(BoxCollider), typeof(ShuttleItem)).GetComponent<ShuttleItem>();
                back.IsForWard = false;
                back.objEnter = back.gameObject;
                back.objExit = Make(objs, "BackExit", 1, 1);
                Make(objs, "Spike", 8, 0, typeof(Rigidbody), typeof(BoxCollider), typeof(TrapItem));
                break;
            case "Vip1":
                Make(objs, "Water", 3, 0, typeof(BoxCollider), typeof(WaterItem)).GetComponent<WaterItem>().strength = 2;
                break;
        }
        Activate(objs);
    }

    /// <summary>
    /// Runs one command line and returns what it prints.
    /// </summary>
    public static string Execute(string line)
    {
        // Words are split on spaces with empties dropped, so no argument can contain a space; a
        // text typed by click is a single word.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        switch (words[0])
        {
            case "wait":
                // Seconds are parsed with the invariant culture, so 0.5 means half a second on any
                // locale. A missing or bad number throws to the caller.
                EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "draw":
                // Each x,y pair is the pointer in screen pixels for one held frame, and the
                // release gets one more frame. For example, draw 100,500 300,500 runs three steps.
                // DrawLineMode adds a point per held frame unless it is within pointSpace of the
                // last one, and on release drops a line of fewer than two points, so a single pair
                // never sets the car off.
                for (int i = 1; i < words.Length; i++)
                {
                    string[] xy = words[i].Split(',');
                    Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
                    Input.mouseHeld = true;
                    EngineLoop.Step();
                }
                Input.mouseHeld = false;
                EngineLoop.Step();
                return "";
            case "click":
                return Click(words[1], words[2], words.Length > 3 ? words[3] : null);
            case "cell":
                // The first cell whose CurLv text equals the level word receives the message. With
                // no match, the reply names the missing cell.
                foreach (SelectLevelLineItem cell in UnityEngine.Object.FindObjectsOfType<SelectLevelLineItem>())
                {
                    if (cell.CurLv.text == words[1])
                    {
                        cell.gameObject.SendMessage(words[2]);
                        return "";
                    }
                }
                return "no cell " + words[1] + "\n";
            case "touch":
            case "hit":
                // touch and hit share Contact; only hit sends collisions.
                return Contact(words[1], words[2], words[0] == "hit");
            case "focus":
                // Any word other than on turns focus off.
                EngineLoop.Focus(words[1] == "on");
                return "";
            case "show":
                return Show();
        }
        return "unknown command: " + words[0] + "\n";
    }

    /// <summary>
    /// Presses a button of a shown panel; a text, when given, is typed into the panel's field first.
    /// </summary>
    static string Click(string panel, string method, string text)
    {
        UIBase ui = UIManager.GetInstance().GetUI(panel);
        // A panel that was never shown, was destroyed, or is hidden counts as absent; GetUI
        // returns null for the first two.
        if (ui == null || !ui.gameObject.activeInHierarchy)
        {
            return "no panel " + panel + "\n";
        }
        if (text != null)
        {
            // The text goes into the first InputField under the panel before the method runs, so
            // the method reads it.
            ui.GetComponentInChildren<InputField>().text = text;
        }
        ui.gameObject.SendMessage(method);
        return "";
    }

    static string Contact(string nameA, string nameB, bool isCollision)
    {
        GameObject a = GameObject.Find(nameA);
        GameObject b = GameObject.Find(nameB);
        // GameObject.Find sees only active objects. When A is missing, its name is reported even
        // if B is missing too.
        if (!a || !b)
        {
            return "no object " + (a ? nameB : nameA) + "\n";
        }
        // Both sides get the message, each with the other object. Objects without the handler are
        // skipped silently.
        if (isCollision)
        {
            a.SendMessage("OnCollisionEnter", new Collision(b), SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnCollisionEnter", new Collision(a), SendMessageOptions.DontRequireReceiver);
            return "";
        }
        // OnTriggerEnter and then OnTriggerStay reach a and b in turn, each with the other's
        // Collider. For example, touch Car End reaches CarItem.OnTriggerEnter with the End's
        // collider, which counts as arriving.
        foreach (string message in new[] { "OnTriggerEnter", "OnTriggerStay" })
        {
            a.SendMessage(message, b.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
            b.SendMessage(message, a.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
        }
        return "";
    }

    /// <summary>
    /// The screen: each shown panel with its active parts and their texts.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        Transform root = UIManager.GetInstance().transform;
        // Panels are instantiated as children of UIManager's object, so its active children are
        // the shown panels. The notify text made there counts too while visible.
        for (int i = 0; i < root.childCount; i++)
        {
            if (root.GetChild(i).gameObject.activeSelf)
            {
                Describe(root.GetChild(i), 0, sb);
            }
        }
        return sb.ToString();
    }

    static void Describe(Transform part, int depth, StringBuilder sb)
    {
        // Each part prints one line, indented two spaces per depth, followed by ": " and its text
        // when it has a Text. For example, a panel Win with an active child Title showing Level 3
        // prints Win, then "  Title: Level 3".
        sb.Append(' ', depth * 2).Append(part.name);
        Text text = part.GetComponent<Text>();
        if (text != null)
        {
            sb.Append(": ").Append(text.text);
        }
        sb.AppendLine();
        for (int i = 0; i < part.childCount; i++)
        {
            // An inactive part is skipped with all its children, so activeSelf here matches what
            // is visible.
            if (part.GetChild(i).gameObject.activeSelf)
            {
                Describe(part.GetChild(i), depth + 1, sb);
            }
        }
    }
}
