/*
 * Flickers each light object on its own timer: it stays off for a random time up to maxRateTime,
 * then on for a random time up to maxHoldTime, measured from the moment it last switched. All
 * lights start off, each timing from Start.
 */
using UnityEngine;

public class GanningLightingControl : MonoBehaviour 
{

    public GameObject[] lights;
    public float maxRateTime;
    public float maxHoldTime;

    private float[] lastTime;
    private float[] holdTime;
    private float[] rateTime;
    private bool[] isActive;
    private int len;
    
	// Use this for initialization
    private void Start() 
    {
        len = lights.Length;
        lastTime = new float[len];
        holdTime = new float[len];
        rateTime = new float[len];
        isActive = new bool[len];

        for (int i = 0; i < len; i++)
        {
            lights[i].SetActive(false);
            isActive[i] = false;
            // Float draws between 0 and the maximum, picked anew on each switch.
            rateTime[i] = Random.Range(0, maxRateTime);
            holdTime[i] = Random.Range(0, maxHoldTime);
            lastTime[i] = Time.time;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        for (int i = 0; i < len; i++)
        {
            if (isActive[i])
            {
                // Checked only while the light is on; the off timer is used otherwise.
                if (Time.time - lastTime[i] >= holdTime[i])
                {
                    lights[i].SetActive(false);
                    isActive[i] = false;
                    holdTime[i] = Random.Range(0, maxHoldTime);
                    lastTime[i] = Time.time;

                }
            }
            else
            {
                // A draw of 0 switches the light the next frame, so each light changes at most
                // once per frame.
                if (Time.time - lastTime[i] >= rateTime[i])
                {
                    lights[i].SetActive(true);
                    isActive[i] = true;
                    rateTime[i] = Random.Range(0, maxRateTime);
                    lastTime[i] = Time.time;
                }
            }
        }
	}
}
