/*
 * Power meter for the cannon. The "LockCannon" message starts a sweep that slides the marker from
 * minPower to maxPower over poweringDuration seconds and back over the same time. The value is
 * interpolated from the elapsed time. "FireCannon" stops the sweep, so GetPowerPercentage keeps
 * reporting the value at that moment. If the sweep completes a full up-and-down cycle unfired,
 * ResetPowering hides the marker and broadcasts "ResetSlider". Both stopping paths set the cannon
 * state back to targetting.
 */
using UnityEngine;

public class PowerSlider : MonoBehaviour {
	
	
	public GameObject maxPower;
	public GameObject minPower;
	
	private bool isSliding = false;
	private bool sliderIncreasing = true;
	
	private Transform _myTransform;
	
	private float poweringCounter;
	private float poweringDuration = 1.0f;
	private float powerPercentage;
	
	void Awake() {
		_myTransform = transform;
	}
	
	void Start() {
		ResetPowering();
	}
	
	void OnEnable() {
		Messenger.AddListener("LockCannon", BeginPowering);
		Messenger.AddListener("FireCannon", EndPowering);
	}
	
	void OnDisable() {
		Messenger.RemoveListener("LockCannon", BeginPowering);
		Messenger.RemoveListener("FireCannon", EndPowering);
	}
	
	void Update () {
		if (isSliding) {
			poweringCounter += Time.deltaTime;
			// Past the peak the sweep reverses. The position snapped here is overwritten by the
			// Lerp below in the same frame.
			if (poweringCounter > poweringDuration) {
				sliderIncreasing = false;
				_myTransform.position = maxPower.transform.position;
			}
			// After one full up-and-down cycle (2 s with the default 1 s duration), the sweep
			// resets instead of repeating.
			if (poweringCounter > poweringDuration * 2) {
				ResetPowering();
				return;
			}
			
			if (sliderIncreasing) {
				powerPercentage = (poweringCounter / poweringDuration);
			} else {
				// Example with duration 1: at 1.5 s the value is 1 − (0.5 / 1) = 0.5, halfway back
				// down.
				powerPercentage = (1.0f - ((poweringCounter - poweringDuration) / poweringDuration));
			}
			
			_myTransform.position = Vector3.Lerp(minPower.transform.position, maxPower.transform.position, powerPercentage);
		}
	}
	
	public void ResetPowering() {
		// The position is reset only when minPower is assigned. EndPowering, the hidden renderer
		// and the "ResetSlider" broadcast happen either way, unless the transform is missing.
		if (minPower != null) {
			if (_myTransform == null) {
				Debug.LogError("No power slider found");
				return;
			}
			_myTransform.position = minPower.transform.position;
		}
		EndPowering();
		// The marker stays hidden until BeginPowering shows it again.
		renderer.enabled = false;
		
		Messenger.Broadcast("ResetSlider");
	}
	
	void BeginPowering() {
		_myTransform.position = minPower.transform.position;
		poweringCounter = 0.0f;
		renderer.enabled = true;
		sliderIncreasing = true;
		isSliding = true;
	}
	
	void EndPowering() {
		isSliding = false;
		// Because ResetPowering also calls this, a timed-out sweep returns the cannon to
		// targetting as well.
		GameControllerCannon.state = GameControllerCannon.State.targetting;
	}
	
	public float GetPowerPercentage() {
		return powerPercentage;
	}
}
