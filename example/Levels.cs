// The levels as a scene would hold them: only the objects that the scripts look up or are handed, with
// the components and field values they need. There is no art: every object is a blank placeholder.
using UnityEngine;

public static class Levels {
    /// <summary>
    /// Each name must match what Host.LoadLevel or Application.LoadLevel is later given, "Title"
    /// among them. A second AddLevel under the same name replaces the earlier layout.
    /// </summary>
    public static void Register() {
        Host.AddLevel("Title", Title);
        Host.AddLevel("Network Traveler", NetworkTraveler);
    }

    // The menu's items stand 5 apart below the anchor, at mouse positions (0, 20), (0, 15), (0, 10) and (0, 5).
    static void Title() {
        GameObject view = ViewController();
        view.transform.position = new Vector3(0, 0, -10);
        TitleController title = Make("Title Controller", null, 0, 0, 0).AddComponent<TitleController>();
        title.menuCursor = Make("Menu Cursor", null, -3, 20, 0);
        title.menuItemAnchor = Make("Menu Item Anchor", null, 0, 20, 0);
        title.menuItemPrefab = MenuItemPrefab();
        title.oculusController = view;
        title.topScoreTodayText = Text("Top Score Today", null);
        title.topScoreAllTimeText = Text("Top Score All Time", null);
    }

    static void NetworkTraveler() {
        GameObject view = ViewController();
        // Each mode is made a direct child of this object because GameControllerCannon.Awake takes
        // transform.parent.gameObject as the object that holds GameModeController.
        GameObject gameController = Make("_Game Controller", null, 0, 0, 0);
        GameModeController modes = gameController.AddComponent<GameModeController>();
        modes.viewController = view;
        modes.curGameMode = GameModeController.gameModeTypes.cannon;
        // The modes are listed in the order of the first three values of
        // GlobalSettingsController.gameEventType: cannon, hang glider, high dive.
        modes.gameModesArray = new GameObject[] { Cannon(gameController), HangGlider(gameController), HighDive(gameController) };

        GameObject menu = new GameObject("In-Game Menu");
        MenuInGameController menuController = menu.AddComponent<MenuInGameController>();
        menuController.menuCursor = Make("Menu Cursor", menu, -3, 0, 0);
        menuController.menuItemAnchor = Make("Menu Item Anchor", menu, 0, 0, 0);
        menuController.menuItemPrefab = MenuItemPrefab();
        // Prefab walks the menu's children as they stand when it is called, so it must come after
        // the cursor and anchor are made. It takes the whole tree out of the level, and no script
        // in it runs until a copy is made.
        Host.Prefab(menu);
        modes.menuInterfacePrefab = menu;
    }

    // The cannon on a mount 10 above the ground fires along z at two targets, 100 and 130 away.
    static GameObject Cannon(GameObject gameController) {
        GameObject mode = Make("Cannon", gameController, 0, 0, 0);
        GameControllerCannon cannon = mode.AddComponent<GameControllerCannon>();
        cannon.cannonMountPoint = Make("Cannon Mount Point", mode, 0, 10, 0);
        // The projectile starts at the mount point's position. Its view mount point is its child,
        // so the view travels with it.
        cannon.projectile = Make("Projectile", mode, 0, 10, 0);
        cannon.projectile.AddComponent<Projectile>().cannonGameController = mode;
        cannon.viewControllerMountPoint = Make("Projectile View Mount Point", cannon.projectile, 0, 10, 0);

        GameObject slider = Make("Power Slider", mode, 5, 0, 0);
        slider.AddComponent<Renderer>();
        PowerSlider power = slider.AddComponent<PowerSlider>();
        power.minPower = Make("Min Power", mode, 5, 0, 0);
        power.maxPower = Make("Max Power", mode, 5, 5, 0);
        cannon.powerSlider = slider;

        // Target 1 is a solid box from x -10 to 10, y -3 to 7 and z 98 to 102. Because the targets
        // are not triggers, Physics.Step sends OnCollisionEnter to a body that enters one.
        cannon.targets = new GameObject[] { Make("Target 1", mode, 0, 2, 100), Make("Target 2", mode, 0, -4, 130) };
        foreach (GameObject target in cannon.targets) {
            Box(target, "Target", false, new Vector3(20, 10, 4));
        }
        // The bounds span x -150 to 150, y -120 to 120 and z -100 to 300, so the projectile starts
        // inside them. As a trigger, the box sends OnTriggerExit when the projectile leaves it.
        Box(Make("Scene Bounds", mode, 0, 0, 100), "Scene Bounds", true, new Vector3(300, 240, 400));

        GameObject ui = Make("Cannon UI", mode, 0, 0, 0);
        UICannon texts = ui.AddComponent<UICannon>();
        texts.uiDistance = Text("Distance", ui);
        texts.uiDistanceBackground = Text("Distance Background", ui);
        texts.uiMissed = Text("Missed", ui);
        texts.uiMissedBackground = Text("Missed Background", ui);
        texts.uiScore = Text("Score", ui);
        texts.uiScoreBackground = Text("Score Background", ui);
        texts.targetPointer = Make("Target Pointer", ui, 0, 0, 0);
        // The UI and the mode start inactive, so their scripts get no Awake or Start when the
        // level loads. GameControllerCannon.Start turns the UI back on.
        ui.SetActive(false);
        cannon.ui = ui;
        mode.SetActive(false);
        return mode;
    }

    // Two courses side by side, each a perch with two rings straight ahead of it along z.
    static GameObject HangGlider(GameObject gameController) {
        GameObject mode = Make("Hang Glider", gameController, 0, 0, 0);
        GameControllerHangGlider glider = mode.AddComponent<GameControllerHangGlider>();
        glider.hangGlider = Make("Glider", mode, 0, 50, 0);
        glider.hangGlider.AddComponent<HangGlider>().gameControllerHangGlider = mode;
        // Nothing here adds a Rigidbody, so GetComponent finds one only if HangGlider brings it
        // through RequireComponent, which GameObject.Add handles first. While kinematic, the body
        // is held still by Physics.Step.
        glider.hangGlider.GetComponent<Rigidbody>().isKinematic = true;
        glider.viewControllerMountPoint = Make("Glider View Mount Point", glider.hangGlider, 0, 50, 0);
        glider.courses = new GameObject[] { Course(mode, 1, 0), Course(mode, 2, 10) };
        // The bounds cover x -3 to 13, y 45 to 55 and z -5 to 15. That encloses the glider at (0,
        // 50, 0) and both courses, whose rings sit at x 0 and 10, z 3 and 6.
        Box(Make("Scene Bounds", mode, 5, 50, 5), "Scene Bounds", true, new Vector3(16, 10, 20));

        GameObject ui = Make("Glider UI", mode, 0, 0, 0);
        UIHangGlider texts = ui.AddComponent<UIHangGlider>();
        texts.outOfBounds = Text("Out of Bounds", ui);
        texts.outOfBoundsBackground = Text("Out of Bounds Background", ui);
        texts.score = Text("Rings", ui);
        texts.scoreBackground = Text("Rings Background", ui);
        ui.SetActive(false);
        glider.ui = ui;
        mode.SetActive(false);
        return mode;
    }

    static GameObject Course(GameObject mode, int number, float x) {
        // The course, its perch and its rings share the course's x and height, so x alone sets the
        // courses apart. For example, Course(mode, 2, 10) puts Ring 2-2 at (10, 50, 6).
        GameObject course = Make("Course " + number, mode, x, 50, 0);
        HangGliderCourse rings = course.AddComponent<HangGliderCourse>();
        rings.mountPoint = Make("Perch " + number, course, x, 50, 0);
        rings.rings = new GameObject[] { Make("Ring " + number + "-1", course, x, 50, 3), Make("Ring " + number + "-2", course, x, 50, 6) };
        foreach (GameObject ring in rings.rings) {
            // Ring boxes are triggers, so passing through one sends OnTriggerEnter and does not
            // stop the glider.
            Box(ring, "Ring", true, new Vector3(2, 2, 2));
        }
        return course;
    }

    static GameObject HighDive(GameObject gameController) {
        GameObject mode = Make("High Dive", gameController, 0, 0, 0);
        GameControllerHighDive dive = mode.AddComponent<GameControllerHighDive>();
        dive.viewControllerMountPoint = Make("Dive View Mount Point", mode, 0, 30, 0);
        GameObject ui = Make("High Dive UI", mode, 0, 0, 0);
        UIHighDive texts = ui.AddComponent<UIHighDive>();
        texts.outOfBounds = Text("Dive Out of Bounds", ui);
        texts.outOfBoundsBackground = Text("Dive Out of Bounds Background", ui);
        ui.SetActive(false);
        dive.ui = ui;
        mode.SetActive(false);
        return mode;
    }

    // The headset's camera and the plain one sit together on the view; OculusController keeps one of them active.
    static GameObject ViewController() {
        GameObject view = new GameObject("View Controller");
        OculusController oculus = view.AddComponent<OculusController>();
        oculus.oculusCamera = Make("Headset Camera", view, 0, 0, 0);
        oculus.oculusCamera.AddComponent<Camera>();
        oculus.standardCamera = Make("Plain Camera", view, 0, 0, 0);
        oculus.standardCamera.AddComponent<Camera>();
        return view;
    }

    static TextMesh MenuItemPrefab() {
        // The item is made as a root object and then pulled out of the level by Host.Prefab, so it
        // serves only as the original for copies.
        TextMesh item = new GameObject("Menu Item").AddComponent<TextMesh>();
        Host.Prefab(item.gameObject);
        return item;
    }

    /// <summary>
    /// The parent is set before the position. A null parent leaves the object at the root of the
    /// level.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y, float z) {
        GameObject o = new GameObject(name);
        o.transform.parent = parent == null ? null : parent.transform;
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static TextMesh Text(string name, GameObject parent) {
        return Make(name, parent, 0, 0, 0).AddComponent<TextMesh>();
    }

    /// <summary>
    /// Size is the full width on each axis, since BoxCollider.Contains compares each offset with
    /// half of it. The center stays zero, so the box is centred on the object.
    /// </summary>
    static void Box(GameObject o, string tag, bool isTrigger, Vector3 size) {
        o.tag = tag;
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.isTrigger = isTrigger;
        box.size = size;
    }
}
