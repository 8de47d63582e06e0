/*
 * Bullet that steers vertically toward a target given by setParas. Each physics step it takes the
 * unit direction to the target; while the target lies ahead in +x it applies a y-only force of
 * that offset times speed and Coefficient, minus the current y velocity times Coefficient,
 * otherwise none. Update turns the object along its velocity.
 */
using UnityEngine;

public class CurveFollowBullet : Bullet
{
    public float Coefficient;
    private Transform myTransform;
    private Vector3 angle;
    private Vector3 force;
    private float forceAngle;
    
    private Transform destTransform;
    
    public override void init(float pAtkValue, float pCoefficient3, float pAtkMin, float pspeed, float patk, float pDB, Vector3 pDir)
    {
        pDir.z = 0;
        base.init(pAtkValue, pCoefficient3, pAtkMin, pspeed, patk, pDB, pDir);
        rigidbody.velocity = pDir * speed;
        myTransform = this.transform;
        angle = myTransform.eulerAngles;
    }

    public void setParas(Transform dest)
    {
        destTransform = dest;
    }

    private void setForce()
    {
        force = (destTransform.position - myTransform.position).normalized;
        // A target level with or behind the bullet in x stops the steering; the bullet keeps its
        // velocity.
        if (force.x <= 0)
        {
            force = Vector3.zero;
        }
        else
        {
            force.x = 0;
            force.z = 0;
            force.y *= speed * Coefficient;
            // Damps vertical speed: unit y 0.6, speed 5, Coefficient 2 and y velocity 1 give 6 - 2
            // = 4.
            force.y -= rigidbody.velocity.y * Coefficient;
        }
    }

    private void Update()
    {
        angle.z = Mathf.Atan2(rigidbody.velocity.y, rigidbody.velocity.x) * 57.29578f;
        myTransform.eulerAngles = angle;
    }

    private void FixedUpdate()
    {
        // Without a target the bullet flies straight.
        if (destTransform != null)
        {
            setForce();

            rigidbody.AddForce(force);
        }
    }
}
