/*
 * Runs the hang-glider event as a sequence of courses. Awake takes the parent's GameModeController
 * and its shared view controller. Start mounts the camera rig, shows only the first course and
 * enables gameplay. The static state is advanced by the Fire button here and written directly by
 * HangGlider and HangGliderCourse. When the glider is perched, Fire launches it through the
 * "LaunchGlider" message. When it is collided or complete, Fire moves on to the next course, and
 * after the last course the Title scene loads.
 */
using UnityEngine;

public class GameControllerHangGlider : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared by every instance. HangGlider sets it to collided without holding a
    /// reference to this component.
    /// </summary>
    public static State state;
    public enum State {perched, flying, collided, complete};

    private GameObject gameController;
    private GameObject viewController;

    public GameObject viewControllerMountPoint;

    public GameObject hangGlider;

    /// <summary>
    /// Start and SelectNextCourse go by the array's actual Length, so the inspector may resize it.
    /// Every entry must be assigned, or SetActive throws.
    /// </summary>
    public GameObject[] courses = new GameObject[2];

    public GameObject ui;

    /// <summary>
    /// Index into courses. Once it passes the last index, SelectNextCourse ends the event instead
    /// of setting up a course.
    /// </summary>
    private int curCourse;

    private int courseRings;

	// Use this for initialization
	void Awake () {
        // The parent object must carry a GameModeController, because its GetComponent result is
        // used straight away without a null check.
        gameController = transform.parent.gameObject;
        viewController = gameController.GetComponent<GameModeController>().viewController;
	}

	void Start () {
        ui.SetActive(true);

        // Parenting and then zeroing the local position and rotation snaps the camera rig exactly
        // onto the mount point, so it moves with that point.
        viewController.transform.parent = viewControllerMountPoint.transform;
            viewController.transform.localPosition = Vector3.zero;
            viewController.transform.localEulerAngles = Vector3.zero;
        
        // Hide every course first so that only the one SetupCourse activates stays visible.
        for (int i = 0; i < courses.Length; i++) {
            HideCourse(i);
        }

        curCourse = 0;
        SetupCourse(curCourse);

        gameController.GetComponent<GameModeController>().SetGamePlayEnabled(true);
	}
	
	// Update is called once per frame
	void Update () {
        // Fire is ignored while gameplay is disabled, for example while the in-game menu is open.
        // It is also ignored in the flying state, which falls through to default.
        if (Input.GetButtonDown("Fire") && gameController.GetComponent<GameModeController>().GetGamePlayEnabled()) {
            switch (state) {
                case GameControllerHangGlider.State.perched :
                    // HangGlider listens for this message. Its LaunchGlider unparents the glider,
                    // makes it dynamic and pushes it forward.
                    Messenger.Broadcast("LaunchGlider");
                    state = GameControllerHangGlider.State.flying;
                    break;

                // Completing or crashing both advance to the next course. SetupCourse already
                // resets the state to perched unless the event has ended.
                case GameControllerHangGlider.State.complete :
                    SelectNextCourse();
                    state = GameControllerHangGlider.State.perched;
                    break;

                case GameControllerHangGlider.State.collided :
                    SelectNextCourse();
                    state = GameControllerHangGlider.State.perched;
                    break;
                default : break;
            }
        }
	}

    void HideCourse (int i) {
        courses[i].SetActive(false);
    }

    /// <summary>
    /// Activates the course, points the glider at it and clears the HUD. It then parks the glider
    /// on the course's mount point and sets perched, ready for the next launch.
    /// </summary>
    void SetupCourse(int i) {
        courses[i].SetActive(true);
        hangGlider.GetComponent<HangGlider>().SetCurrentCourse(courses[i]);
        
        ui.GetComponent<UIHangGlider>().ClearUI();

        Transform mountTrans = courses[i].GetComponent<HangGliderCourse>().GetMountPoint().transform;

        // Zeroing the local transform places the glider exactly at the mount point, facing along
        // it.
        hangGlider.transform.parent = mountTrans;
            hangGlider.transform.localPosition = Vector3.zero;
            hangGlider.transform.localEulerAngles = Vector3.zero;

        state = State.perched;
    }

    /// <summary>
    /// Example with two courses: from index 1 the index becomes 2, and 2 &gt; 1 calls EventOver
    /// instead of SetupCourse.
    /// </summary>
    public void SelectNextCourse() {
        HideCourse(curCourse);
        curCourse++;
        if (curCourse > courses.Length - 1) {
            EventOver();
        } else {
            SetupCourse(curCourse);
        }
    }

    public void SetState(State s) {
        state = s;
    }

    void EventOver() {
        // Leaves the event by loading the scene named "Title".
        Application.LoadLevel("Title");
    }
}
