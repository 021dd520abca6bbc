/*
 * Hang-glider HUD showing the ring count and an out-of-bounds message. Each text is written to a
 * TextMesh and its matching background copy.
 */
using UnityEngine;

public class UIHangGlider : MonoBehaviour {
    public TextMesh outOfBounds;
    public TextMesh outOfBoundsBackground;
    public TextMesh score;
    public TextMesh scoreBackground;

    public void DisplayScore (int collected, int total){
        // Example: 3 of 5 rings shows "Rings: 3/5".
        score.text = "Rings: " + collected + "/" + total;
        scoreBackground.text = "Rings: " + collected + "/" + total;
    }

    public void DisplayOutOfBounds () {
        outOfBounds.text = "Out of Bounds";
        outOfBoundsBackground.text = "Out of Bounds";
    }

    public void ClearUI() {
        // Clears both the score and the out-of-bounds texts. Nothing shows until DisplayScore or
        // DisplayOutOfBounds writes again.
        score.text = string.Empty;
        scoreBackground.text = string.Empty;

        outOfBounds.text = string.Empty;
        outOfBoundsBackground.text = string.Empty;
    }
}
