using UnityEngine;

/// <summary>
/// Switches the view between the headset's camera and the plain camera; the choice holds across levels.
/// </summary>
public class OculusController : MonoBehaviour {
    public static bool oculusEnabled;

    public GameObject oculusCamera;
    public GameObject standardCamera;

	void Start () {
        ShowCamera();
	}

    public void toggleOculus() {
        oculusEnabled = !oculusEnabled;
        ShowCamera();
        Debug.Log("Oculus enabled = " + oculusEnabled);
    }

    // Only one camera is active at a time, so Camera.main follows the choice.
    void ShowCamera() {
        oculusCamera.SetActive(oculusEnabled);
        standardCamera.SetActive(!oculusEnabled);
    }
}
