/*
 * Drives a repeating boss laser. Update counts up to readyTime, then shows laserReady and pulses
 * the Attack animator flag. Once skillTime is reached, it turns on the LineRenderer and starts
 * Laser, which switches everything off again after 5 seconds. While the beam is on, each frame
 * casts a ray of length 16 toward (-1, laserDir, 0); a hit on a rigidbody tagged Player spawns a
 * pooled hurt effect and subtracts laseratk from the current player's HP. A defend break cancels
 * the laser, and a game state of 0 freezes the component.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Boss0Shoot : MonoBehaviour {
    public GameObject bullet;
    public EnemyHurtEffect enemyHurt;
    public Animator anim;
    public GameObject laserReady;
    public BossAttribute attr;

    public float waitTime;
    public float skillTime;
    public float readyTime;
    public int laserDir;
    private float laseratk;
    private float curTime;
    private float curSkillTime;
    private bool Lasering;
    private bool AttackAnim;
    private Transform myTransform;
    private LineRenderer line;
    private Ray ray;
    private RaycastHit hit;
    private Vector3 hurtPosition;
    private GameController control;

	// Use this for initialization
	void Start () {
        curTime = 0;
        myTransform = transform;
        // Each hit deals a tenth of the boss attack, and it is applied on every frame the ray
        // touches the player.
        laseratk = attr.attack / 10f;
        line = GetComponent<LineRenderer>();
        line.enabled = false;
        laserReady.SetActive(false);
        Lasering = false;
        control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        AttackAnim = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (GameController.state == 0)//game over
        {
            return;
        }
        if (attr.defendBreak)//defend break
        {
            if (Lasering)
            {
                // Stopping the coroutines kills a pending Laser timer, so its reset steps are
                // repeated here by hand. curSkillTime keeps its value and resumes counting after
                // the break.
                StopAllCoroutines();
                laserReady.SetActive(false);
                AttackAnim = false;
                line.enabled = false;
                Lasering = false;
            }
            return;
        }
        curSkillTime += Time.deltaTime;
        if (curSkillTime >= readyTime)
        {
            if (!AttackAnim)
            {
                laserReady.SetActive(true);
                AttackAnim = true;
                if (anim != null)
                {
                    StartCoroutine(AttackAnimation());
                }
            }
            // The !Lasering test keeps a second Laser coroutine from starting. Zeroing
            // curSkillTime means the next ready/fire cycle is timed from the moment this beam
            // starts, not from when it ends.
            if (curSkillTime >= skillTime && !Lasering)
            {
                line.enabled = true;
                Lasering = true;
                StartCoroutine(Laser());
                curSkillTime = 0;
            }
        }
        else
        {
            curTime += Time.deltaTime;
            if (curTime >= waitTime)
            {
                curTime = 0;
            }
        }
        if (Lasering)
        {
            // The Ray constructor normalises the direction, so laserDir 0 aims straight along -x
            // and laserDir 1 or -1 tilts the beam 45 degrees up or down.
            ray = new Ray(myTransform.position, new Vector3(-1, laserDir, 0));
            line.SetPosition(0, ray.origin);

            if (Physics.Raycast(ray, out hit, 16) && hit.rigidbody != null && hit.rigidbody.tag == "Player")
            {
                hurtPosition = hit.point;
                // The hurt effect is always placed at depth -1, whatever depth the ray hit.
                hurtPosition.z = -1;
                PoolManager.Pools["Container"].Spawn(enemyHurt.transform, hurtPosition, enemyHurt.transform.rotation);
                control.curPlayerAttr.AddjustHP(-laseratk);
            }
            // The beam is always drawn at its full length of 16, even when it hits the player.
            line.SetPosition(1, ray.GetPoint(16));
        }
	}

    private IEnumerator AttackAnimation()
    {
        // Setting the bool and clearing it one frame later gives the Animator a one-frame pulse.
        anim.SetBool("Attack", true);
        yield return null;
        anim.SetBool("Attack", false);
    }
    private IEnumerator Laser()
    {
        // The beam's lifetime is fixed at 5 seconds, independent of skillTime and readyTime.
        yield return new WaitForSeconds(5f);
        laserReady.SetActive(false);
        AttackAnim = false;
        line.enabled = false;
        Lasering = false;
    }
}
