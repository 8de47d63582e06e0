/*
 * Drives every BgMove layer each frame with a shared speed multiplier and animates a color effect
 * on mats[1]. SpeedUp raises the target speed to 5 and starts the color ramp. SpeedDown sets the
 * target back to 1 and runs the ramp in reverse. Update eases the current speed toward the target
 * and steps the ramp; state returns to 0 once a ramp ends. mats needs at least two entries.
 */
using UnityEngine;

public class BgMoveManager : MonoBehaviour
{
    float offsetSpeed;
    float curSpeed;
    public BgMove[] bgList;
    public Material[] mats;

    /// <summary>
    /// 反色的颜色
    /// </summary>
    public Color inverceColor = new Color(1,1,1,1);
    private Color paraColor;
    private float paraCoefficient;
    /// <summary>
    /// 0 means idle, 1 means ramping toward the inverse color, and -1 means ramping back to black.
    /// </summary>
    private int state;  // 0-静止; 1-变色; -1-回复

    // Use this for initialization
    void Start()
    {
        offsetSpeed = 1;
        curSpeed = offsetSpeed;

        paraCoefficient = 0;
        paraColor = new Color(0, 0, 0, 1);
        state = 0;

        mats[1].SetFloat("_Coefficient", paraCoefficient);
        mats[1].SetColor("_Color", paraColor);
    }

    public void SpeedUp()
    {
        state = 1;
        offsetSpeed = 5;
        foreach (BgMove bg in bgList)
        {
            // Assigns sharedMaterial, so every layer draws with the same mats[1] whose parameters
            // Update changes; SpeedDown does not switch the layers back.
            bg.renderer.sharedMaterial = mats[1];
        }
    }

    public void SpeedDown()
    {
        state = -1;
        offsetSpeed = 1;
    }

    public void reset()
    {
        SpeedDown();
    }

    // Update is called once per frame
    void Update()
    {
        if (curSpeed != offsetSpeed)
        {
            // Speed changes at 5 units per second, so going from 1 to 5 takes 0.8 s; the clamp
            // stops it overshooting the target.
            if (curSpeed < offsetSpeed)
            {
                curSpeed += Time.deltaTime * 5;
                if (curSpeed > offsetSpeed)
                {
                    curSpeed = offsetSpeed;
                }
            }
            else
            {
                curSpeed -= Time.deltaTime * 5;
                if (curSpeed < offsetSpeed)
                {
                    curSpeed = offsetSpeed;
                }
            }
        }

        if (state == 1)
        {
            // The coefficient rises by 1 per second and reaches 2 after 2 s. The color rises 5 per
            // second while its red channel is below 1.
            paraCoefficient += Time.deltaTime * 1;
            if (paraColor.r < 1)
            {
                paraColor.r += Time.deltaTime * 5;
                paraColor.g += Time.deltaTime * 5;
                paraColor.b += Time.deltaTime * 5;
            }

            if (paraCoefficient >= 2)
            {
                paraCoefficient = 2;
                // At the end, the color snaps to inverceColor.
                paraColor = inverceColor;

                state = 0;
            }

            mats[1].SetFloat("_Coefficient", paraCoefficient);
            mats[1].SetColor("_Color", paraColor);
        }
        else if (state == -1)
        {
            // The reverse ramp runs 5 times faster than the forward one, so a full 2 takes 0.4 s.
            paraCoefficient -= Time.deltaTime * 5;

            if (paraColor.r > 0)
            {
                paraColor.r -= Time.deltaTime * 5;
                paraColor.g -= Time.deltaTime * 5;
                paraColor.b -= Time.deltaTime * 5;
            }
            else
            {
                paraColor = new Color(0, 0, 0, 1);
            }

            if (paraCoefficient <= 0)
            {
                paraCoefficient = 0;
                paraColor = new Color(0, 0, 0, 1);

                state = 0;
            }

            mats[1].SetFloat("_Coefficient", paraCoefficient);
            mats[1].SetColor("_Color", paraColor);
        }

        foreach (BgMove bg in bgList)
        {
            if (bg.enabled)
            {
                bg.Do(curSpeed);
            }
        }
    }
}
