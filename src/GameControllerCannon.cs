using UnityEngine;

public class GameControllerCannon : MonoBehaviour {
    /// <summary>
    /// Static, so the controller, the power slider and the projectile read and write one shared state.
    /// </summary>
    public static State state;
    public enum State {targetting, powering, flying, collided};

    private GameObject gameController;
    private GameObject viewController;

    public GameObject viewControllerMountPoint;

    public GameObject projectile;
    public GameObject cannonMountPoint;
    public GameObject powerSlider;

    public GameObject[] targets = new GameObject[2];

    public GameObject ui;

    private int curTarget;

    private int totalScore;

	// Use this for initialization
	void Awake () {
        gameController = transform.parent.gameObject;
        viewController = gameController.GetComponent<GameModeController>().viewController;
	}

	void Start () {
        ui.SetActive(true);

        // The player is the cannonball: the view rides on the projectile's mount point.
        viewController.transform.parent = viewControllerMountPoint.transform;
            viewController.transform.localPosition = Vector3.zero;
            viewController.transform.localEulerAngles = Vector3.zero;

        // All targets start hidden so only the one set up below is active.
        for (int i = 0; i < targets.Length; i++) {
            HideTarget(i);
        }

        curTarget = 0;
        SetupTarget(curTarget);

        gameController.GetComponent<GameModeController>().SetGamePlayEnabled(true);
	}
	
	// Update is called once per frame
	void Update () {
        // Fire locks the cannon, fires it with the gauge's power, or after a round moves to the next target.
        if (Input.GetButtonDown("Fire") && gameController.GetComponent<GameModeController>().GetGamePlayEnabled()) {
            switch (state) {
                case GameControllerCannon.State.targetting :
                    Messenger.Broadcast("LockCannon");
                    state = GameControllerCannon.State.powering;
                    break;

                case GameControllerCannon.State.powering :
                    projectile.GetComponent<Projectile>().SetCannonForce(powerSlider.GetComponent<PowerSlider>().GetPowerPercentage());
                    Messenger.Broadcast("FireCannon");
                    // Set after the broadcast, since ending the powering returns the state to targetting.
                    state = GameControllerCannon.State.flying;
                    break;

                case GameControllerCannon.State.collided :
                    SelectNextTarget();
                    break;
                default : break;
            }
        }
	}

    void HideTarget (int i) {
        targets[i].SetActive(false);
    }

    void SetupTarget(int i) {
        targets[i].SetActive(true);
        ui.GetComponent<UICannon>().SetCurrentTarget(targets[i]);
        ui.GetComponent<UICannon>().HideResults();

        MountProjectile();

        state = State.targetting;
    }

    // Parenting to the mount point and zeroing the pose puts the projectile back in the cannon.
    void MountProjectile() {
        projectile.transform.parent = cannonMountPoint.transform;
            projectile.transform.localPosition = Vector3.zero;
            projectile.transform.localEulerAngles = Vector3.zero;
    }

    public void SelectNextTarget() {
        // The projectile leaves a target it stuck to before that target is hidden.
        MountProjectile();
        HideTarget(curTarget);
        curTarget++;
        // Past the last target the event ends and the title scene loads.
        if (curTarget > targets.Length - 1) {
            EventOver();
        } else {
            SetupTarget(curTarget);
        }
    }

    /// <summary>
    /// Points fall with the distance: 100 less the whole metres, never below 0.
    /// </summary>
    public void ShowDistanceToTarget() {
        float dist = Vector3.Distance(projectile.transform.position, targets[curTarget].transform.position);
        int points = 100 - (int)dist;
        if (points < 0) {
            points = 0;
        }
        totalScore += points;

        ui.GetComponent<UICannon>().DisplayDistance(dist, points);
        ui.GetComponent<UICannon>().UpdateScore(totalScore);
    }

    public void ShowMissedTarget() {
        ui.GetComponent<UICannon>().DisplayMiss();
    }

    void EventOver() {
        SaveTopScore(GlobalSettingsController.GetScoreTodayKey());
        SaveTopScore(GlobalSettingsController.SCORE_ALL_TIME_KEY);
        Application.LoadLevel("Title");
    }

    // Keeps the total only where it beats the stored score.
    void SaveTopScore(string key) {
        if (totalScore > PlayerPrefs.GetInt(key, 0)) {
            PlayerPrefs.SetInt(key, totalScore);
        }
    }
}
