/*
 * Picks the event to play and owns pausing. Start takes the globally selected event if there is
 * one, otherwise the inspector value. It then activates only the matching entry of gameModesArray.
 * Menu Toggle, while gameplay is enabled, disables gameplay and spawns the in-game menu on the
 * view controller. The menu's CloseMenu re-enables gameplay. Event controllers read and set the
 * gameplay flag through the accessors.
 */
using UnityEngine;

public class GameModeController : MonoBehaviour {
	
    public enum gameModeTypes {cannon, hangGlider, highDive};
    public GameModeController.gameModeTypes curGameMode;

	public bool gamePlayEnabled;

    /// <summary>
    /// Entries must follow gameModeTypes order: cannon at 0, hangGlider at 1, highDive at 2.
    /// DisplayCurGameMode indexes this array by the enum's value.
    /// </summary>
    public GameObject[] gameModesArray = new GameObject[3];

    public GameObject viewController;
    public GameObject menuInterfacePrefab;

    public bool singlePlayerGame = true;

	void Start () {
        if (GlobalSettingsController.selectedEventType != GlobalSettingsController.gameEventType.noSelection) {
                // The cast goes by numeric value, so GlobalSettingsController.gameEventType must
                // list its events in the same order as gameModeTypes. An event value of 1 becomes
                // hangGlider.
                curGameMode = (GameModeController.gameModeTypes)GlobalSettingsController.selectedEventType;
            } else {
                Debug.Log("No event selected. Using public value");
            }
        DisplayCurGameMode();
	}

	void Update () {
        if (Input.GetButtonDown("Menu Toggle") && gamePlayEnabled) {
            OpenInGameMenu();
        }
	}

    void DisplayCurGameMode() {
        Debug.Log("Game mode = " + curGameMode + " (" + (int)curGameMode + ")");
        // Every entry must be assigned, or SetActive throws on null.
        foreach (GameObject g in gameModesArray) {
            g.SetActive(false);
        }
        gameModesArray[(int)curGameMode].SetActive(true);
    }

    public GameObject GetViewController() {
        return viewController;
    }

	public bool GetGamePlayEnabled() {
		return gamePlayEnabled;
	}

	public void SetGamePlayEnabled(bool b) {
		gamePlayEnabled = b;

        // Enabling always restores normal time. Disabling freezes time only in single-player, so
        // physics and deltaTime-based motion stop while input polling in Update still drives the
        // menu.
        if (b) {
            Time.timeScale = 1.0f;
        } else {
            if (singlePlayerGame) {
                Time.timeScale = 0.0f;
            }
        }
	}

	void OpenInGameMenu() {
		SetGamePlayEnabled(false);

        // The menu is parented to the camera rig with its local transform zeroed. MoveMenuToOffset
        // then pushes it out along the rig's own axes so it floats in front of the view.
        GameObject go = (GameObject)Instantiate(menuInterfacePrefab);
        go.transform.parent = viewController.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.GetComponent<MenuInGameController>().MoveMenuToOffset();
    }
}
