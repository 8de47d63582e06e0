/*
 * Blinks a texture once GameController.ready is set. Alpha falls to 0 and rises back to 1 at
 * alphaRate per second, for times full cycles, and then the component disables itself. With
 * alphaRate 2 each cycle lasts one second.
 */
using UnityEngine;


public class DefendLineControl : MonoBehaviour
{

    public int times;
    public float alphaRate;
    public UITexture uiTexture;

    int currentTimes;
    bool alphaDown;


    void Start()
    {
        currentTimes = 0;
        alphaDown = true;
    }


    void Update()
    {
        if (!GameController.ready)
        {
            return;
        }

        if (currentTimes < times)
        {
            if (alphaDown)
            {
                uiTexture.alpha = uiTexture.alpha - alphaRate * Time.deltaTime;
                if (uiTexture.alpha <= 0)
                {
                    alphaDown = false;
                    uiTexture.alpha = 0;
                }
            }
            else
            {
                uiTexture.alpha = uiTexture.alpha + alphaRate * Time.deltaTime;
                if (uiTexture.alpha >= 1)
                {
                    alphaDown = true;
                    uiTexture.alpha = 1;
                    // A cycle counts only once alpha is back at 1, so the texture ends fully
                    // visible.
                    currentTimes++;
                }
            }
        }
        else
        {
            enabled = false;
        }

    }

}
