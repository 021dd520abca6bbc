/*
 * High-dive HUD showing only an out-of-bounds message, written to a TextMesh and its matching
 * background copy and cleared from both by ClearUI.
 */
using UnityEngine;

public class UIHighDive : MonoBehaviour {
    public TextMesh outOfBounds;
    public TextMesh outOfBoundsBackground;

    public void DisplayOutOfBounds () {
        outOfBounds.text = "Out of Bounds";
        outOfBoundsBackground.text = "Out of Bounds";
    }

    public void ClearUI() {
        outOfBounds.text = string.Empty;
        outOfBoundsBackground.text = string.Empty;
    }
}
