/*
 * Player-controlled hang glider body. Enabled, it waits for the "LaunchGlider" message, which
 * frees it from its mount and gives it a single launch push. While flying, mouse movement
 * accumulates into yaw and clamped pitch that set the rotation directly, and a steady forward
 * force is added every frame. Any collision or leaving the "Scene Bounds" trigger freezes the body
 * and marks the hang-glider state collided. Passing through a "Ring" trigger is reported to the
 * current course.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class HangGlider : MonoBehaviour {
    /// <summary>
    /// Gates steering and thrust in Update. It is set only by LaunchGlider and cleared when the
    /// glider crashes, leaves bounds or is given a new course.
    /// </summary>
    private bool isFlying = false;
    public GameObject gameControllerHangGlider;

    private Transform _myTransform;
    private float _x = 0.0f;
    private float _y = 0.0f;

    /// <summary>
    /// Multiplied by 0.02 in Update, so one unit of mouse axis turns 2.4 degrees.
    /// </summary>
    private float xSpeed = 120.0f;
    private float ySpeed = 120.0f;

    private GameObject curCourse;

    private float clampMaxY = 90;
    private float clampMinY = -90;

    public float launchForce = 5000.0f;
    public float playerForce = 25.0f;

    // Use this for initialization
	void Awake () {
        _myTransform = transform;
	}

	void Start () {
	}

	void Update () {
        if (isFlying) {
            // Example: a Mouse X reading of 0.5 adds 0.5 × 120 × 0.02 = 1.2 degrees of yaw.
            _x += Input.GetAxis ("Mouse X") * xSpeed * 0.02f;
            _y += Input.GetAxis ("Mouse Y") * ySpeed * 0.02f;

            // Pitch is held within ±90 degrees so the glider cannot loop over onto its back. Yaw
            // is left unbounded.
            if (_y > clampMaxY) {
                _y = clampMaxY;
            }

            if (_y < clampMinY) {
                _y = clampMinY;
            }

            RotateGlider();

            // The push is relative to the glider's current facing, so steering also redirects the
            // thrust. It is added once per rendered frame.
            _myTransform.rigidbody.AddRelativeForce(Vector3.forward * playerForce);
        }
	}

    /// <summary>
    /// Subscribing in OnEnable and removing in OnDisable keeps a disabled glider from reacting to
    /// launch messages.
    /// </summary>
    void OnEnable () {
        Messenger.AddListener("LaunchGlider", LaunchGlider);
    }

    void OnDisable () {
        Messenger.RemoveListener("LaunchGlider", LaunchGlider);
    }

    public void SetCurrentCourse(GameObject course) {
        // A new course starts perched: a glider still flying from the last ring stops here.
        FreezeMovement();
        isFlying = false;
        curCourse = course;
        curCourse.GetComponent<HangGliderCourse>().DisplayScore();
    }

	void LaunchGlider () {
        // Unparenting from the course mount point lets the rigidbody move freely in world space.
        transform.parent = null;

        rigidbody.isKinematic = false;

        rigidbody.AddRelativeForce(Vector3.forward * launchForce);

        // Steering starts from the current heading with level pitch, so the first RotateGlider
        // call keeps the direction and levels the nose.
        _x = transform.eulerAngles.y;
        _y = 0;

        isFlying = true;
    }

    void RotateGlider() {
        // Pitch is negated because a positive X rotation tips the nose down in Unity. Mouse up
        // therefore raises the nose.
        Quaternion r = Quaternion.Euler(-_y, _x, 0.0f);
        _myTransform.rotation = r;
    }

    void OnTriggerExit (Collider c) {
        if (c.tag == "Scene Bounds") {
            OutOfBounds();
        }
    }

    /// <summary>
    /// Any solid contact ends the flight, including terrain, not just obstacles.
    /// </summary>
    void OnCollisionEnter (Collision c) {
        FreezeMovement();
        GameControllerHangGlider.state = GameControllerHangGlider.State.collided;
        isFlying = false;
    }

    void OutOfBounds() {
        FreezeMovement();
        gameControllerHangGlider.GetComponent<GameControllerHangGlider>().ui.GetComponent<UIHangGlider>().DisplayOutOfBounds();
        gameControllerHangGlider.GetComponent<GameControllerHangGlider>().SetState(GameControllerHangGlider.State.collided);
        isFlying = false;
    }

    /// <summary>
    /// A kinematic body is no longer moved by forces or gravity. It stays where it stopped until
    /// the next launch.
    /// </summary>
    void FreezeMovement () {
        rigidbody.mass = 60;
        rigidbody.useGravity = false;

        rigidbody.isKinematic = true;

        rigidbody.freezeRotation = true;
    }

    void OnTriggerEnter (Collider c) {
        // Rings are triggers tagged "Ring". curCourse is set by SetCurrentCourse, which must run
        // before the glider flies.
        if (c.tag == "Ring") {
            curCourse.GetComponent<HangGliderCourse>().CollectRing(c.gameObject);
        }
    }
}
