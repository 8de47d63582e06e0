/*
 * Bullet whose path bends under a sideways force of fixed size. init sets the velocity from the
 * direction and aims the force at right angles to it, to the right unless Reserve turns it left;
 * FixedUpdate applies the force every physics step. Update turns the object along its velocity
 * and, when needChange is set, re-aims the force square to the current heading, at most 80 times
 * and once per 0.1 seconds.
 */
using UnityEngine;

public class CurveBullet : Bullet
{
    public bool Reserve;
    public float Coefficient;
    private Transform myTransform;
    private Vector3 angle;
    private Vector3 force;
    private float forceAngle;
    private float atan2;
    private float piDiv2;
    private float times;

    private float changeTime;

    public bool needChange;
    public bool noAngle;
    
    public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
    {
        // Zeroed so movement stays in the x-y plane.
        pDir.z = 0;
        base.init(pAtkValue, pCoefficient3, pAtkMin, pspeed, patk, pDB, pDir);
        rigidbody.velocity = pDir * speed;
        myTransform = this.transform;
        angle = myTransform.eulerAngles;
        piDiv2 = Mathf.PI / 2;

        times = 0;
        // Direction (1,0) gives angle 0 and forceAngle -π/2, so the force points down and the path
        // curves clockwise.
        if (!Reserve)
            forceAngle = Mathf.Atan2(initDir.y, initDir.x) - piDiv2;
        else
            forceAngle = Mathf.Atan2(initDir.y, initDir.x) + piDiv2;
        // Force magnitude is speed times Coefficient.
        force = new Vector3(speed * Coefficient * Mathf.Cos(forceAngle), speed * Coefficient * Mathf.Sin(forceAngle), 0);

        changeTime = Time.time;
    }
    private void Update()
    {
        if (!noAngle)
        {
            atan2 = Mathf.Atan2(rigidbody.velocity.y, rigidbody.velocity.x);
            // Converts the heading from radians to degrees for the z rotation.
            angle.z = atan2 * 57.29578f;
            myTransform.eulerAngles = angle;
        }
        // After 80 updates, about 8 seconds, the force keeps its last direction.
        if (needChange && times < 80 && Time.time - changeTime >= 0.1f)
        {
            if (!Reserve)
                forceAngle = atan2 - piDiv2;
            else
                forceAngle = atan2 + piDiv2;

            force = new Vector3(speed * Coefficient * Mathf.Cos(forceAngle), speed * Coefficient * Mathf.Sin(forceAngle), 0);

            times++;
            changeTime = Time.time;
        }

    }

    private void FixedUpdate()
    {
        // Applied each physics step, so the bend doesn't depend on frame rate.
        rigidbody.AddForce(force);
    }



    
}
