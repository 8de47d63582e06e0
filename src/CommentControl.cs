/*
 * Shows battle comment bubbles from InformationManager one at a time. ShowInfo polls GetComment
 * every second and treats "-" as no comment. For a real comment it waits 2 s, sets the text,
 * colours the speaker's name and moves the bubble to one of two positions. It then plays a sound,
 * fades the bubble in, holds it 2 s and fades it out.
 */
using System;
using UnityEngine;
using System.Collections;

public class CommentControl : MonoBehaviour
{
    public UILabel lblComment;
    public UILabel lblName;
    public UISprite bg;
    public UIAtlas boss;
    public UIAtlas general;

    Vector3 tmpVec3;

    Transform myTransform;

    string description;

    string[] split;

    Vector3 playerPos;
    Vector3 bossPos;

    void Start()
    {
        myTransform = transform;

        playerPos = new Vector3(3.8f, 442.78f, 0);
        bossPos = new Vector3(534f, 442.78f, 0);

        StartCoroutine(ShowInfo());
    }



    IEnumerator ShowInfo()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            description = InformationManager.GetComment();
            if (description != "-")
            {
                yield return new WaitForSeconds(2f);

                // Expects text|number|name, wrapped in NGUI colour tags. A number above 50 gives
                // the red name and bossPos; anything else gives the orange name and playerPos. A
                // missing field or a non-integer number throws.
                split = description.Split('|');
                lblComment.text = "[ffffff]" + split[0] + "[-]";
                if (Int32.Parse(split[1]) > 50)
                {
                    lblName.text = "[c41800]" + split[2] + "[-]";
                    myTransform.localPosition = bossPos;
                }
                else
                {
                    lblName.text = "[ffb800]" + split[2] + "[-]";
                    myTransform.localPosition = playerPos;
                }
                GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.InfoNormal, 1);

                TweenAlpha.Begin(lblComment.gameObject, 0.2f, 1f);
                TweenAlpha.Begin(lblName.gameObject, 0.2f, 1f);
                TweenAlpha.Begin(bg.gameObject, 0.2f, 1f);

                yield return new WaitForSeconds(2f);

  
                TweenAlpha.Begin(lblComment.gameObject, 0.2f, 0f);
                TweenAlpha.Begin(lblName.gameObject, 0.2f, 0f);
                TweenAlpha.Begin(bg.gameObject, 0.2f, 0f);
            }
        }
    }
    
}
