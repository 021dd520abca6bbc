/*
 * Counts rings collected on one hang-glider course. The parent object is the hang-glider game
 * controller, whose UIHangGlider shows the "collected/total" count. Start takes the total from the
 * rings array. HangGlider reports each ring it flies through, and the course destroys it and
 * updates the count. Collecting the last ring moves the game controller straight on to the next
 * course.
 */
using UnityEngine;

public class HangGliderCourse : MonoBehaviour {
    private GameObject gameControllerHangGlider;

    public GameObject mountPoint;
    public GameObject[] rings;

    private int courseRings;
    private int ringsCollected;

	void Awake () {
        gameControllerHangGlider = transform.parent.gameObject;
        if (gameControllerHangGlider == null) {
            Debug.LogError("Game controller not found.");
        }

        if (mountPoint == null) {
            Debug.LogWarning("Mount point not found.");
        }
	}

	void Start () {
        ringsCollected = 0;
        // The total is the inspector array length at Start. Rings still present in the scene but
        // left out of the array never count towards completion.
        courseRings = rings.Length;
        Debug.Log("This course has " + courseRings + " rings");

        DisplayScore();
	}
	
	void Update () {
	}

    public GameObject GetMountPoint () {
        return mountPoint;
    }

    public void CollectRing(GameObject ring) {
        Debug.Log("Ring collected");
        ringsCollected++;
        // Destroy takes effect after the current frame, so the ring's trigger disappears from the
        // course.
        Destroy(ring);
        DisplayScore();
        // Example with 5 rings: the fifth call makes 5 >= 5 and completes the course.
        if (ringsCollected >= courseRings) {
            CompleteCourse();
        }
    }
    
    // Update the in-game UI with the current score
    public void DisplayScore() {
        gameControllerHangGlider.GetComponent<GameControllerHangGlider>().ui.GetComponent<UIHangGlider>().DisplayScore(ringsCollected, courseRings);
    }

    void CompleteCourse() {
        Debug.Log("Couse completed");
        // Completion switches course at once, without waiting for the Fire button used after a
        // crash.
        gameControllerHangGlider.GetComponent<GameControllerHangGlider>().SelectNextCourse();
    }
}
