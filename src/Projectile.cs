/*
 * The player projectile fired by the cannon. It stays frozen and kinematic until the "FireCannon"
 * message. It then leaves its parent, turns on gravity and receives a single push of cannonForce,
 * which SetCannonForce must have set from the power percentage beforehand. In flight, the mouse
 * steers yaw and clamped pitch and a small forward force is added each frame. A collision or
 * leaving "Scene Bounds" freezes it, sets the cannon state to collided and has the cannon
 * controller show the distance to the target. Striking a "Target"-tagged object also sticks the
 * projectile to it.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class Projectile : MonoBehaviour {
    private bool isFlying;

    private Transform _myTransform;
    private float _x = 0.0f;
    private float _y = 0.0f;
    public float _mouseInitialX = 0.0f;
    public float _mouseInitialY = 0.0f;

    /// <summary>
    /// Stays 0 until SetCannonForce runs, in which case firing applies no launch push.
    /// </summary>
    private float cannonForce = 0;
    public float maxCannonForce = 250000.0f;
    public float minCannonForce = 150000.0f;

    public GameObject cannonGameController;
    public float playerForce = 250.0f;

    /// <summary>
    /// Multiplied by 0.02 in Update, so yaw turns 5 degrees and pitch 2.4 degrees per unit of mouse
    /// axis.
    /// </summary>
    float xSpeed = 250.0f;
    float ySpeed = 120.0f;

    private float clampMaxY = 90.0f;
    private float clampMinY = -90.0f;

	// Use this for initialization
	void Awake() {
        _myTransform = transform;
    }

	void Start () {
        // Frozen from the start, so the projectile stays put on the cannon until it is fired.
        FreezeProjectile();
	}
    
    void Update() {
        if (isFlying) {
            _x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            _y += Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

            if (_y > clampMaxY) {
                _y = clampMaxY;
            }
            if (_y < clampMinY) {
                _y = clampMinY;
            }

            RotateCamera();

            _myTransform.rigidbody.AddRelativeForce(Vector3.forward * playerForce);
        }
    }

    void OnEnable() {
        Messenger.AddListener("FireCannon", FireCannon);
    }

    void OnDisable() {
        Messenger.RemoveListener("FireCannon", FireCannon);
    }

    public void SetCurrentTarget(GameObject target) {
        
    }



    void FireCannon() {
        transform.parent = null;

        rigidbody.isKinematic = false;
        rigidbody.useGravity = true;
        rigidbody.AddRelativeForce(Vector3.forward * cannonForce);

        // Mouse steering starts from the launch heading and pitch so the first frame does not snap
        // the rotation.
        _x = transform.eulerAngles.y;
        // eulerAngles.x runs 0–360. Shifting by 180, taking modulo 360 and subtracting 180 maps it
        // to −180…180, and the sign is flipped to match the −_y used by RotateCamera. Example: 350
        // gives (530 % 360) − 180 = −10, so _y = 10, which is nose up.
        _y = -((transform.eulerAngles.x + 180.0f) % 360.0f - 180.0f);

        isFlying = true;
    }


    public void SetCannonForce(float percentage) {
        // Linear map from the percentage onto the force range. 0 gives 150000, 1 gives 250000, and
        // 0.5 gives 100000 × 0.5 + 150000 = 200000.
        cannonForce = ((maxCannonForce - minCannonForce) * percentage) + minCannonForce;
    }

    


    void FreezeProjectile() {
        rigidbody.mass = 60;
        rigidbody.useGravity = false;

        // A kinematic body ignores forces and gravity, so the projectile stays where it stopped.
        rigidbody.isKinematic = true;

        rigidbody.freezeRotation = true;
    }


    void RotateCamera() {
        // Pitch is negated because a positive X rotation tips the nose down in Unity.
        Quaternion r = Quaternion.Euler(-_y, _x, 0.0f);
        _myTransform.rotation = r;
    }

    void OnTriggerExit(Collider c) {
        if (c.tag == "Scene Bounds") {
            MissedTarget();
        }    
    }

    void OnCollisionEnter(Collision c) {
        FreezeProjectile();
        GameControllerCannon.state = GameControllerCannon.State.collided;
        isFlying = false;
        // Checked after freezing, so the body is already kinematic when it is reparented to the
        // target.
        if (c.gameObject.tag == "Target") {
            AttachToTarget(c.gameObject);
        }

        cannonGameController.GetComponent<GameControllerCannon>().ShowDistanceToTarget();
    }

    void AttachToTarget(GameObject target) {
        _myTransform.parent = target.transform;
        // After reparenting, localPosition is in the target's space. Local x and y keep the impact
        // point while z is set to 1.5.
        _myTransform.localPosition = new Vector3(_myTransform.localPosition.x, _myTransform.localPosition.y, 1.5f);
    }

    void MissedTarget() {
        FreezeProjectile();
        // A miss shows both the miss message and the distance.
        cannonGameController.GetComponent<GameControllerCannon>().ShowMissedTarget();
        cannonGameController.GetComponent<GameControllerCannon>().ShowDistanceToTarget();
        GameControllerCannon.state = GameControllerCannon.State.collided;
        isFlying = false;
    }
}
