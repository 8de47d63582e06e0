/*
 * Plays the chapter intro banner at battle start and reports a mission name to TalkingGameSDK.
 * init branches on Globe.gamemode. Chapter mode puts the name, divider line and star icons in
 * their start poses, fades them in and starts Show. Boss mode begins fade-outs, and Boss and
 * Defend modes set the name from the text table. Show waits for GameController.ready, slides in
 * the name and one star per chapter level while the line grows, then fades everything out.
 */
using UnityEngine;
using System.Collections;


public class AboutChapterControl : MonoBehaviour
{

    public UILabel chapterName;

    public Transform chapterLine;
    public Transform[] chapterStar;


    Vector3 originalName;
    Vector3 originalStar;
    Vector3 originalLineScale;

    Vector3 destName;
    Vector3 destStar;
    Vector3 destLineScale;

    /// <summary>
    /// Star count used by the fade loops; it is assigned from chapterStar.Length only in the
    /// Chapter branch of init.
    /// </summary>
    int len;

    [System.NonSerialized]
    public string strChapterName;

    public void init()
    {
        if (Globe.gamemode == GameModeEnum.Boss)
        {
            TweenAlpha.Begin(chapterLine.gameObject, 0.5f, 0);
            TweenAlpha.Begin(chapterName.gameObject, 0.5f, 0);

            for (int i = 0; i < len; i++)
                TweenAlpha.Begin(chapterStar[i].gameObject, 0.5f, 0);

            strChapterName = TextManager.GetText(200001);
        }
        else if (Globe.gamemode == GameModeEnum.Chapter)
        {
            originalName = new Vector3(-1100, 140, 0);
            destName = new Vector3(-35, 140, 0);

            originalLineScale = new Vector3(0, 1, 1);
            destLineScale = new Vector3(1, 1, 1);

            originalStar = new Vector3(650, 45.6f, 0);
            destStar = new Vector3(-200, 45.6f, 0);

            TweenAlpha.Begin(chapterLine.gameObject, 0.5f, 1);
            TweenAlpha.Begin(chapterName.gameObject, 0.5f, 1);

            for (int i = 0; i < len; i++)
                TweenAlpha.Begin(chapterStar[i].gameObject, 0.5f, 1);

            chapterName.transform.localPosition = originalName;
            chapterLine.localScale = originalLineScale;

            len = chapterStar.Length;
            for (int i = 0; i < len; i++)
                chapterStar[i].localPosition = originalStar;


            ChapterModel curM = ChapterManager.GetChapterModel(Globe.CurChooseChapter);
            chapterName.text = curM.name;
            // The chapter name followed by its ID forms the mission name passed to MissionBegin
            // below.
            strChapterName = curM.name + curM.ID;
            StartCoroutine(Show(curM.level));
        }
        else if (Globe.gamemode == GameModeEnum.Defend)
        {
            strChapterName = TextManager.GetText(200002);
        }

     
        TalkingGameSDK.getInstance().MissionBegin(strChapterName);
      
    }

    IEnumerator Show(int starLevel)
    {

        float lineTime = 1f;
        float time;

        // Spreads the stars over the 1 s line animation, and each star slides for half its slot:
        // with starLevel 3, time is 0.5 and waitTime 0.25.
        if (starLevel > 1)
            time = lineTime / (starLevel - 1);
        else
            time = lineTime;


        float waitTime = time * 0.5f;


        while (!GameController.ready)
        {
            yield return new WaitForSeconds(0.1f);
        }


        yield return new WaitForSeconds(0.5f);


        TweenPosition.Begin(chapterName.gameObject, 0.3f, destName);
        // The first star's target is chosen so the last star always lands at x 250. For starLevel
        // 3 the targets are -200 + 7*50 = 150, then 200 and 250. chapterStar needs at least
        // starLevel entries.
        destStar.x = -200 + (10 - starLevel) * 50;
        TweenPosition.Begin(chapterStar[0].gameObject, waitTime, destStar);
        yield return new WaitForSeconds(waitTime);


        TweenScale.Begin(chapterLine.gameObject, lineTime, destLineScale);

        for (int i = 1; i < starLevel; i++)
        {
            destStar.x += 50;
            TweenPosition.Begin(chapterStar[i].gameObject, waitTime, destStar);
            yield return new WaitForSeconds(waitTime);
        }


        // With a single star no waits follow the line's 1 s scale, so that second is added to the
        // 2 s hold before the fade.
        if (starLevel > 1)
            yield return new WaitForSeconds(2f);
        else
            yield return new WaitForSeconds(lineTime + 2);


        TweenAlpha.Begin(chapterLine.gameObject, 0.5f, 0);
        TweenAlpha.Begin(chapterName.gameObject, 0.5f, 0);
        for (int i = 0; i < len; i++)
            TweenAlpha.Begin(chapterStar[i].gameObject, 0.5f, 0);
    }
}
