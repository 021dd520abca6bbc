/*
 * Turns its object every frame to face curTarget. With no target set, it keeps its last
 * orientation.
 */
using UnityEngine;

public class TargettingPointer : MonoBehaviour {
    public GameObject curTarget;

    private Transform _myTransform; // Cached transform

    void Start () {
        _myTransform = transform;
	}

	void Update () {
        if (curTarget != null) {
            _myTransform.LookAt(curTarget.transform);
        }
	}

    public void setCurTarget(GameObject tar) {
        curTarget = tar;
    }
}
