/*
 * Plays the game-over effect. Start shrinks five circle objects to zero and makes the game-over
 * object transparent. Do runs Show, which grows each circle to 1.39 scale 0.2 s apart, fades in
 * the game-over object and holds 3 s. Hide then shrinks and fades everything, and the circles are
 * deactivated. yuan must hold at least five objects.
 */
using UnityEngine;
using System.Collections;


public class GameOverUIControl : MonoBehaviour
{
    public GameObject goGameOver;
    public GameObject[] yuan;

    Vector3 yuanScale;



    void Start()
    {
        yuanScale = Vector3.zero;

        for (int i = 0; i < 5; i++)
        {
            iTween.Init(yuan[i]);
            yuan[i].transform.localScale = yuanScale;
        }

        iTween.Init(goGameOver);
        iTween.ColorTo(goGameOver, iTween.Hash("a", 0, "time", 0.1f));

    }



    public void Do()
    {
        StartCoroutine(Show());
    }

    IEnumerator Show()
    {
        yuanScale.x = 1.39f;
        yuanScale.y = 1.39f;
        yuanScale.z = 1;

        for (int i = 0; i < 5; i++)
        {
            yuan[i].SetActive(true);
            iTween.ScaleTo(yuan[i], iTween.Hash("scale", yuanScale, "time", 0.5f));
            yield return new WaitForSeconds(0.2f);
        }

        iTween.ColorTo(goGameOver, iTween.Hash("a", 1, "time", 0.5f));

        yield return new WaitForSeconds(3f);

        Hide();

        // Hide has zeroed the shared yuanScale, so this loop and OnDestroy leave the circles at
        // zero scale, ready for the next Show.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 5; i++)
        {
            yuan[i].transform.localScale = yuanScale;
            yuan[i].SetActive(false);
        }
    }


    void OnDestroy()
    {
        for (int i = 0; i < 5; i++)
        {
            yuan[i].transform.localScale = yuanScale;
            yuan[i].SetActive(false);
        }

    }


    void Hide()
    {
        yuanScale.x = 0;
        yuanScale.y = 0;
        yuanScale.z = 0;


        iTween.ColorTo(goGameOver, iTween.Hash("a", 0, "time", 0.5f, "Complete", "DisableYuan"));

        for (int i = 0; i < 5; i++)
        {
            iTween.ScaleTo(yuan[i], iTween.Hash("scale", yuanScale, "time", 0.5f));
        }
    }
}
