/*
 * Moves the boss within the rectangle Pos. By default it takes a velocity from a random
 * unit-sphere point scaled by speed, bounces off each edge by flipping that axis, and picks a new
 * velocity every changeTime seconds. moveLine instead drifts along -x at speed units per second
 * with no bounds. noMove leaves Update idle while iTween glides the boss to toPos over 5 seconds.
 * All movement pauses during a defend break.
 */
using UnityEngine;

public class BossMove : MonoBehaviour {
    public float speed;
    public float changeTime;
    public Bundary Pos;
    private Transform myTransform;
    private BossAttribute attr;
    float posX;
    float posY;
    Vector3 dest;
    float lastTime;
    public bool noMove;
    public Vector2 toPos;
    public bool moveLine;
	// Use this for initialization
	void Start () {
        attr = GetComponent<BossAttribute>();
        myTransform = transform;
        if (changeTime == 0)//系统初始化错误
        {
            changeTime = 5f;
        }
        dest = new Vector3();
        if (moveLine)
        {
            // An infinite changeTime means reset never replaces the straight-line velocity.
            changeTime = float.MaxValue;
            dest.x = -1f;
        }
        else
        {
            reset();
        }
        if (noMove)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", toPos.x, "y", toPos.y, "time", 5, "easeType", iTween.EaseType.linear));
        }
	}

    void reset()
    {
        // Only x and y of the sphere point are used, so planar speed ranges from 0 to speed; for
        // example, (0.6, 0, 0.8) moves at 0.6 times speed.
        Vector3 rand = Random.onUnitSphere;//somewhat slow
        // An axis whose min equals its max gets zero velocity, so the boss never moves along it.
        if (Pos.minX != Pos.maxX)
        {
            posX = rand.x;
        }
        else
        {
            posX = 0f;
        }
        if (Pos.minY != Pos.maxY)
        {
            posY = rand.y;
        }
        else
        {
            posY = 0f;
        }
        dest.x = posX;
        dest.y = posY;
        dest = dest * speed;
        lastTime = Time.time;
    }
	
	// Update is called once per frame
	void Update () {
        if (!noMove && !attr.defendBreak)
        {
            if (moveLine)
            {
                myTransform.Translate(dest * Time.deltaTime * speed);
            }
            else
            {
                myTransform.Translate(dest * Time.deltaTime);
                // Abs, rather than negation, keeps the velocity pointing back inside even if the
                // boss stays past an edge for several frames.
                if (myTransform.position.y <= Pos.minY)
                {
                    dest.y = Mathf.Abs(dest.y);
                }
                else if (myTransform.position.y >= Pos.maxY)
                {
                    dest.y = -Mathf.Abs(dest.y);
                }
                if (myTransform.position.x <= Pos.minX)
                {
                    dest.x = Mathf.Abs(dest.x);
                }
                else if (myTransform.position.x >= Pos.maxX)
                {
                    dest.x = -Mathf.Abs(dest.x);
                }
                if (Time.time - lastTime >= changeTime)
                {
                    reset();
                }
            }
        }
	}
}
