/*
 * Cannon event HUD. Each message is written twice, to a TextMesh and to its matching background
 * TextMesh, so both show the same text. The pointer object turns toward the current target each
 * frame. HideResults clears the distance and miss texts but leaves the total score.
 */
using UnityEngine;

public class UICannon : MonoBehaviour {
    public GameObject curTarget;

    public GameObject targetPointer;

    public TextMesh uiDistance;
    public TextMesh uiDistanceBackground;
    public TextMesh uiMissed;
    public TextMesh uiMissedBackground;
    public TextMesh uiScore;
    public TextMesh uiScoreBackground;
    
    void Start () {
        // This only logs the problem. Update still uses targetPointer once a target is set.
        if (targetPointer == null) {
            Debug.LogError("No target pointer found");
        }
	}
	
	void Update () {
        if (curTarget != null) {
            targetPointer.transform.LookAt(curTarget.transform);
        }
	}

    public void DisplayDistance(float dist, int points) {
        // "F1" formats to one decimal place, so 12.345 shows as "Distance: 12.3m" on the first of
        // two lines.
        uiDistance.text =  "Distance: " + dist.ToString("F1") + "m\nPoints this round: " + points;
        uiDistanceBackground.text = "Distance: " + dist.ToString("F1") + "m\nPoints this round: " + points;
    }

    public void UpdateScore(float score) {
        // The score is a float formatted with default ToString, so whole values show without
        // decimals.
        uiScore.text = "Total Score: " + score + " points";
        uiScoreBackground.text = "Total Score: " + score + " points";
    }

    public void DisplayMiss() {
        uiMissed.text = "You missed the target";
        uiMissedBackground.text = "You missed the target";
    }

    public void HideResults() {
        uiDistance.text = string.Empty;
        uiDistanceBackground.text = string.Empty;

        uiMissed.text = string.Empty;
        uiMissedBackground.text = string.Empty;
    }

    public void SetCurrentTarget(GameObject g) {
        curTarget = g;
    }
}
