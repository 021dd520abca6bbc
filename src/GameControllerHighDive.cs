/*
 * Sets up the high-dive event. It shows the UI, mounts the shared view controller from the parent
 * GameModeController at this event's mount point and enables gameplay. Unlike the hang-glider
 * controller, Start does not show or hide any courses.
 */
using UnityEngine;

public class GameControllerHighDive : MonoBehaviour {
    public static State state;
    public enum State {perched, flying, collided, complete};

    private GameObject gameController;
    private GameObject viewController;

    public GameObject viewControllerMountPoint;

    public GameObject[] courses = new GameObject[2];

    public GameObject ui;

    private int curCourse;
    

	// Use this for initialization
	void Awake () {
        // The parent must carry a GameModeController, because its result is dereferenced without a
        // check.
        gameController = transform.parent.gameObject;
        viewController = gameController.GetComponent<GameModeController>().viewController;
	}

	void Start () {
        ui.SetActive(true);

        viewController.transform.parent = viewControllerMountPoint.transform;
            viewController.transform.localPosition = Vector3.zero;
            viewController.transform.localEulerAngles = Vector3.zero;
        
        gameController.GetComponent<GameModeController>().SetGamePlayEnabled(true);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
