/*
 * Moves a dropped item: it drifts in a random direction and bounces off the play-area edges until
 * its lifetime ends, and some items are later pulled toward the current player. init must run
 * first, because it sets the direction, lifetime and pull mode. Update handles bouncing and
 * expiry, and FixedUpdate handles the pull.
 */
using UnityEngine;

public class BuffMove : MonoBehaviour {

    public int itemID = 0;
    public int quality = 0;

    private Vector3 dir;
    private Transform myTransform;
    private float curTime;
    private float disposeTime;
    private bool canDestory = false;

    public float speed = 0;
    private bool canInhale = false;
    private GameController control;
    private Vector3 dis;
    private float movement;
    private float inhaleTime;
    private bool inhaleReady = false;
    private float forceAdd = 0;

    void Awake()
    {
        myTransform = transform;
    }

    public void init(int pItemID, int pQuality) {
        itemID = pItemID;
        quality = pQuality;
        // The lookup is kept for later init calls on the same object and needs an object tagged
        // GameController.
        if (control == null) {
            control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        }
        dir = UnityEngine.Random.onUnitSphere;
        // Dropping z leaves a random XY direction of length at most 1, so the starting speed
        // varies.
        dir.z = 0;
        // && binds tighter than ||, so items 1 and 3 are always pulled, and items 50 and 51 only
        // in Defend mode.
        if (itemID == 1 || itemID == 3 || Globe.gamemode == GameModeEnum.Defend && (itemID == 50 || itemID == 51)) {
            canInhale = true;
            canDestory = false;
            disposeTime = 6;
            inhaleReady = false;
            forceAdd = 1;
            // High drag lets the initial scatter die out before the pull starts.
            rigidbody.drag = 3;
        } else {
            canDestory = false;
            canInhale = false;
            disposeTime = 10;
            // Items that are not pulled always start moving left.
            dir.x = -Mathf.Abs(dir.x);
        }
        rigidbody.velocity = dir * speed;
        curTime = Time.time;
        if (canInhale) {
            inhaleTime = Time.time;
        }
    }

    void Update()
    {
        if (!canDestory) {
            // At ±8.45 on x or ±4.5 on y, that component is turned back inward and the velocity is
            // reapplied.
            if (myTransform.position.x <= -8.45f) {
                dir.x = Mathf.Abs(dir.x);
                rigidbody.velocity = dir * speed;
            } else if (myTransform.position.x >= 8.45f) {
                dir.x = -Mathf.Abs(dir.x);
                rigidbody.velocity = dir * speed;
            }
            if (myTransform.position.y <= -4.5f) {
                dir.y = Mathf.Abs(dir.y);
                rigidbody.velocity = dir * speed;
            } else if (myTransform.position.y >= 4.5f) {
                dir.y = -Mathf.Abs(dir.y);
                rigidbody.velocity = dir * speed;
            }
            // Once the lifetime passes (6 s when pulled, 10 s otherwise), bouncing stops.
            if (Time.time - curTime >= disposeTime) {
                canDestory = true;
            }
        }
    }

    void FixedUpdate() {
        if (canInhale) {
            // For the first 1.5 s after init the item only drifts.
            if (Time.time - inhaleTime <= 1.5f) {
                return;
            } else if (!inhaleReady) {
                rigidbody.velocity = Vector3.zero;
                rigidbody.drag = 0;
                inhaleReady = true;
            }
            if (control.curPlayerTransform == null)
            {
                // Returning here also stops forceAdd from growing while there is no player.
                return;
            }
            dis = control.curPlayerTransform.position - myTransform.position;
            dis.z = 0;
            movement = dis.magnitude;
            // Within 0.5 units the item is placed on the player but keeps its own z.
            if (movement < 0.5f) {
                rigidbody.velocity = Vector3.zero;
                dis = control.curPlayerTransform.position;
                dis.z = myTransform.position.z;
                rigidbody.position = dis;
            }
            else {
                dis = dis.normalized;
                rigidbody.velocity = dis.normalized * 10 * forceAdd;
            }
            // Speed is 10 × forceAdd, and forceAdd grows by 10 per second, so after 1 s of pulling
            // the item moves at about 110 units per second.
            forceAdd += 10*Time.fixedDeltaTime;
        }
    }
}
