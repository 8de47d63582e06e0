/*
 * Turns touch input into movement of the player on a 2D plane and into presses of the skill,
 * change and critical buttons, and drags a follower along the player's recorded trail. Init must
 * run once before anything else happens, because Update and FixedUpdate do nothing until it sets
 * ready. Update decides per frame whether a drag is active and stores the touch-to-player offset.
 * FixedUpdate then moves the player toward the finger and, if the GameController has a follower,
 * feeds it the shared paths list and dist total.
 */
using UnityEngine;

public class MovePlayer: MonoBehaviour {

    public Bundary bundary;
    public SkillControl skill;

    public TriggerPlayer triggerS;

    private Vector3 movement; // 人物移动方向
    
	public  bool isMouseDown; // 手指是否按下
    private float speed; // 人物速度
	
	public  Vector3 destPosition; // 主角目的地   
    private Vector3 downPositon; // 手指按下的屏幕位置
    private Vector3 offset; // 当前位置到目的地的位移

    private PlayerAttribute attr;
    private GUITexture buttonSkill;
    private GUITexture buttonChange;
	
	//增加暴击按钮
	private GUITexture buttonCritical;
    private ChangeGeneralControl changeControl;
    private GameController control;
    private Transform myTransform;
    private float speedPF;
    private float dist;
    private float dist2;
    private float curDist;
    private float vicespeed;

    private bool ready;

    private PauseControl pauseControl;

    /// <summary>
    /// Caches the transform so the per-frame methods do not look it up again.
    /// </summary>
    private void Awake()
    {
        isMouseDown = false;
        myTransform = transform;
    }

    /// <summary>
    /// Later calls return at once, so the scene lookups and the Defend-mode boundary change happen
    /// only on the first call.
    /// </summary>
    public void Init()
    {
        if (ready) return;
        attr = GetComponent<PlayerAttribute>();
        speed = attr.movespeed;

        buttonSkill = GameObject.Find("btnSkill").guiTexture;
        buttonChange = GameObject.Find("btnChange").guiTexture;
		
		//增加暴击按钮
		buttonCritical = GameObject.Find ("btnCritical").guiTexture;
        changeControl = buttonChange.GetComponent<ChangeGeneralControl>();
        control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        pauseControl = GameObject.FindWithTag("Pause").GetComponent<PauseControl>();

        dist2 = 2.5f;

        ready = true;

        // In Defend mode the right edge is pulled in to -6.1, so Move's clamp keeps the player
        // left of it.
        if (Globe.gamemode == GameModeEnum.Defend)
        {
            bundary.maxX = -6.1f;
        }
    }

	void Update () {


        // Before Init nothing reacts, including the pause and dialogue checks below.
        if (!ready) return;
        if (StoryControl.dialoguing)
        {
            // A dialogue drops any active drag, so FixedUpdate stops moving the player until a new
            // touch begins.
            isMouseDown = false;
            GameController.isMouseDown = isMouseDown;
            return;
        }

        // 如果游戏状态为停止，并且触屏了，就开始游戏
        if (pauseControl.CheckPausing())
        {
            // While paused, any touch resumes the game and is not used as input in the same frame.
            if(Input.touchCount > 0)
                pauseControl.StartOrPause();
            return;
        }

        if (Input.touchCount > 0)
        {
            // During a drag the first touch belongs to movement, so buttons react only to a second
            // touch as it ends.
            if (isMouseDown)
            {
                if (Input.touchCount > 1)
                {
                    if (Input.touches[1].phase == TouchPhase.Ended)
                    {
                        // The camera's pixelRect origin is subtracted so the test uses coordinates
                        // relative to the camera viewport rather than the whole screen.
                        if (buttonSkill.HitTest(new Vector3(Input.touches[1].position.x-Camera.main.pixelRect.x,Input.touches[1].position.y-Camera.main.pixelRect.y, 0)))
                        {
                            if (!StoryControl.dialoguing)
                            {
                                // A skill can be cast when none is active, or while one is active
                                // if that skill allows another.
                                if (!attr.isCastingSkill || (attr.isCastingSkill && attr.canCastAnother))
                                {
                                    skill.Cast();
                                }
                            }
                        }
                        else if (buttonChange.HitTest(new Vector3(Input.touches[1].position.x-Camera.main.pixelRect.x,Input.touches[1].position.y-Camera.main.pixelRect.y, 0)))
                        {
                            if (!StoryControl.dialoguing)
                            {
                                if (!attr.isCastingSkill || (attr.isCastingSkill && attr.canChange))
                                {
                                    changeControl.Click();
                                }
                            }
                        }
						//暴击按键点击事件
						else if(buttonCritical.HitTest(new Vector3(Input.touches[1].position.x-Camera.main.pixelRect.x,Input.touches[1].position.y-Camera.main.pixelRect.y, 0)) && !StoryControl.dialoguing)
						{
							triggerS.CriticalGet();
						}
                    }

                }
            }
            else
            {
                // Without a drag, a button reacts when the first touch begins. This branch does
                // not return, so the same touch still reaches the drag step below.
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    
                        if (buttonSkill.HitTest(new Vector3(Input.touches[0].position.x-Camera.main.pixelRect.x,Input.touches[0].position.y-Camera.main.pixelRect.y, 0)))
                        {
                            if (!StoryControl.dialoguing)
                            {
                                if (!attr.isCastingSkill || (attr.isCastingSkill && attr.canCastAnother))
                                {
                                    skill.Cast();
                                }
                            }
                        }
                        else if (buttonChange.HitTest(new Vector3(Input.touches[0].position.x-Camera.main.pixelRect.x,Input.touches[0].position.y-Camera.main.pixelRect.y, 0)))
                        {
                            if (!StoryControl.dialoguing)
                            {
                                if (!attr.isCastingSkill || (attr.isCastingSkill && attr.canChange))
                                {
                                    changeControl.Click();
                                }
                            }
                        }
						//暴击按键点击事件
						else if(buttonCritical.HitTest(new Vector3(Input.touches[0].position.x-Camera.main.pixelRect.x,Input.touches[0].position.y-Camera.main.pixelRect.y, 0)) && !StoryControl.dialoguing)
						{
							triggerS.CriticalGet();
						}

                }

            }

            if (!StoryControl.dialoguing)
            {
                // Starting or ending a drag is allowed only when no skill is active or the active
                // one permits movement.
                if (!attr.isCastingSkill || (attr.isCastingSkill && attr.canMove))
                {
                    // A new touch always starts a drag afresh, also after one whose end was missed.
                    if (!isMouseDown || Input.touches[0].phase == TouchPhase.Began)
                    {
                        if (Input.touches[0].phase == TouchPhase.Began)
                        {
                            // The finger's world point has z forced to 0, and the offset keeps the
                            // player at the same distance from the finger instead of snapping
                            // under it.
                            downPositon = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
                            downPositon.z = 0;
                            offset = downPositon - myTransform.position;
                            isMouseDown = true;
                            GameController.isMouseDown = isMouseDown;
                        }
                    }
                    else if (isMouseDown && (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled))
                    {
                        isMouseDown = false;
                        GameController.isMouseDown = isMouseDown;
                    }
                }		


            }

        }
        

	}

    /// <summary>
    /// Rebuilds the offset from the current finger and player positions, so a drag in progress
    /// continues from where the player now stands. When there is no touch, the last stored touch
    /// point is reused.
    /// </summary>
    public void reset()
    {
        if (isMouseDown)
        {
            if (Input.touchCount > 0)
            {
                downPositon = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
            }
            downPositon.z = 0;
            offset = downPositon - myTransform.position;
        }
    }

    void FixedUpdate()
    {
        if (!ready) return;
        // Movement runs in the fixed step so its speed is per physics tick, not per rendered
        // frame.
        if (isMouseDown)
        {
            Move();
        }

        if (control.curViceTransform != null)
        {
            ViceMove();
        }


    }


    /// <summary>
    /// Expects paths to hold at least one point. control.dist is the trail length from paths[0] to
    /// the newest point.
    /// </summary>
    void ViceMove()
    {
        // A point is appended only when the player has moved, so standing still does not add
        // zero-length segments.
        if (myTransform.position !=control.paths[control.paths.Count-1])
        {            
            control.dist += (control.paths[control.paths.Count-1] - myTransform.position).magnitude;
            control.paths.Add(myTransform.position);
        } 

        // The follower waits until the trail is longer than 2.5.
        if (control.dist>dist2)
        {
            // Speed grows with the square of the trail length. For example, a dist of 5 with a
            // fixedDeltaTime of 0.02 gives (5/2.5)^2 × 0.04 = 0.16 per step.
            vicespeed = Mathf.Pow(control.dist / dist2, 2) * Time.fixedDeltaTime * 2;
            movement = control.paths[0] - control.curViceTransform.position;
            movement.z = 0;
            curDist = movement.magnitude;
            // Trail points closer than this step's travel are consumed whole, and their length is
            // taken off both dist and the remaining travel. The follower's z is set to 0.1 at each
            // consumed point.
            while (curDist < vicespeed)
            {
                control.curViceTransform.position = new Vector3(control.paths[0].x, control.paths[0].y, 0.1f);
                control.paths.RemoveAt(0);
                control.dist -= curDist;
                vicespeed -= curDist;
                movement = control.paths[0] - control.curViceTransform.position;
                movement.z = 0;
                curDist = movement.magnitude;
                
            }
            // The follower then moves whatever distance is left toward the next point.
            control.curViceTransform.Translate(movement.normalized * vicespeed);
            control.dist -= vicespeed;
        }



        
    }

    void Move()
    {
        if (Input.touchCount > 0)
        {
            // Without a touch the last destination is kept, so the player finishes moving toward
            // it.
            destPosition = Camera.main.ScreenToWorldPoint(Input.touches[0].position) - offset;
        }
        destPosition = new Vector3(Mathf.Clamp(destPosition.x, bundary.minX, bundary.maxX), Mathf.Clamp(destPosition.y, bundary.minY, bundary.maxY), 0);
        movement = destPosition - myTransform.position;
        dist = movement.magnitude;
        speedPF = speed * Time.fixedDeltaTime;
        // With a speed of 5 and a fixedDeltaTime of 0.02 the step is 0.1. A target 0.08 away is
        // snapped to exactly, so the player does not overshoot and jitter.
        if (dist <= speedPF)
        {
            myTransform.position = destPosition;
        }
        else
        {
            myTransform.Translate(movement.normalized * speedPF);
        }

    }
}
