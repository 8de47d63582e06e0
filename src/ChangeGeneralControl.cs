/*
 * Drives the switch-character button. It stays dark and unclickable until the game state allows a
 * swap and 0.5 s have passed since changeTime, then it turns white. Boss1 allows a swap, Normal
 * needs control.playerAmount of 2, and Boss2 darkens the button once. Click calls
 * GameController.ChangePlayer and restarts the timer.
 */
using UnityEngine;


public class ChangeGeneralControl : MonoBehaviour
{
    public GUITexture textureBtn;

    Color oldColor;
    float changeTime;
    bool canClick;

    GameController control;
    bool noChange;

    void Start()
    {
        control = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        oldColor = new Color(0.2f, 0.2f, 0.2f);
        textureBtn.color = oldColor;
        // Setting the timer 2 s ahead means the first enable comes 2.5 s after Start.
        changeTime = Time.time + 2f;
        canClick = false;
        noChange = false;
    }

    void Update()
    {
        if (GameController.state == GameStateEnum.Boss1)
        {
            if (!canClick && (Time.time - changeTime > 0.5f))
            {
                textureBtn.color = Color.white;
                canClick = true;
            }
        }
        else if (GameController.state == GameStateEnum.Boss2)
        {
            if (!noChange)
            {
                noChange = true;
                textureBtn.color = oldColor;
            }
        }
        else if (GameController.state == GameStateEnum.Normal)
        {
            if (control.playerAmount == 2 && !canClick && (Time.time - changeTime > 0.5f))
            {
                textureBtn.color = Color.white;
                canClick = true;
            }
        }

    }

    public void Click()
    {
        if (canClick)
        {
            textureBtn.color = oldColor;
            canClick = false;
            control.ChangePlayer();

            changeTime = Time.time;
        }
    }
}
