/*
 * Shows queued information messages in a banner. Start collapses the banner's height to zero.
 * ShowInfo polls InformationManager.GetInfo every 0.2 s and treats "-" as empty. Each message is
 * removed from the manager, its sound is played, and the banner opens over 0.1 s, holds and
 * collapses.
 */
using System;
using UnityEngine;
using System.Collections;

public class InformationControl : MonoBehaviour
{
    public UILabel label;
    public bool alternative;

    Vector3 tmpVec3;

    Transform myTransform;

    string description;

    float holdOnTime;

    void Start()
    {
        myTransform = transform;
        tmpVec3 = myTransform.localScale;
        tmpVec3.y = 0;
        myTransform.localScale = tmpVec3;
        StartCoroutine(ShowInfo());
    }


    IEnumerator ShowInfo()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            description = InformationManager.GetInfo();
            if (description != "-")
            {
                InformationManager.RemoveInfo(description);
                // Format is text|seconds|int|int; the last three fields give the hold time and the
                // two PlayLayerSound arguments and must parse.
                string[] des = description.Split('|');
                label.text = des[0];
                GameController.GetMusic().PlayLayerSound(Int32.Parse(des[2]), Int32.Parse(des[3]));
                tmpVec3.y = 1;
                TweenScale.Begin(this.gameObject, 0.1f, tmpVec3);
                holdOnTime = Single.Parse(des[1]);
                yield return new WaitForSeconds(holdOnTime);
                tmpVec3.y = 0;
                TweenScale.Begin(this.gameObject, 0.1f, tmpVec3);
            }
        }
    }
    
}
