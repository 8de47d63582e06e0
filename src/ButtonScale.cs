/*
 * Shrinks the object by scaleRate while pressed, and restores the scale captured in Awake on
 * release.
 */
using UnityEngine;

public class ButtonScale : MonoBehaviour
{
    public float scaleRate = 0.95f;

    float defaultScale = 1;
    

	void Awake () 
    {
        // Only x is read, so both x and y are set from it and z is set to 1.
        defaultScale = transform.localScale.x;
	}

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            transform.localScale = new Vector3(scaleRate * defaultScale, scaleRate * defaultScale, 1);
        }
        else
        {
            transform.localScale = new Vector3(defaultScale, defaultScale, 1);
        }
    }
	
}
