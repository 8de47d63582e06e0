/*
 * Drives one entry in a scrolling chapter list. SetChapterData shows the chapter's art, number,
 * and pass, elite, lock and web-award markers. RefreshItem scales, fades and layers the entry by
 * its distance from a center object, and PlayShine runs the icon's alpha effect with a callback.
 */
using UnityEngine;

    public class ChapterItem : MonoBehaviour
    {
        public int index;				//链表序号
        public int chapter;             //章节序号
        public UIPanel itemPanel;
        public UISprite imgSprite;
        public ChapterID idSprite;
        public UISprite passSprite;
        public UISprite chapterBoss;
        public UISprite spriteIsBoss;		//精英关卡

        public UISprite spriteLock;         //锁
        public GameObject webAwardObj;       //充值活动
        public ShineEffect iconEffect;

        /// <summary>
        /// 数据对象
        /// </summary>
        public UserChapterData data;

        public void RefreshItem(GameObject centerObj)
        {
            var dis = Vector3.Distance(centerObj.transform.localPosition, this.transform.localPosition);
            // Each full 80 units from the center removes 0.1 of scale, down to a minimum of 0.1:
            // at distance 170, Floor(2.125) = 2 gives a scale of 0.8.
            var scale = Mathf.Max(0.1f, 1 - Mathf.Floor(dis / 80) / 10);
            TweenScale.Begin(base.gameObject, .1f, new Vector3(scale, scale, 1));
            // Any entry below full size fades by a further 0.4, so the 0.8 entry gets alpha 0.4
            // and entries at scale 0.4 or less become fully transparent.
            if (scale != 1)
            {
                scale -= 0.4f;
                scale = Mathf.Max(0, scale);
            }
            TweenAlpha.Begin(base.gameObject, .1f, scale);
            // Nearer entries draw on top: distance 170 gives depth 7, and the band within 80 units
            // gives depth 9.
            this.itemPanel.depth = 9 - ((int)Mathf.Floor(dis / 80));
        }

        public void SetChapterData(UserChapterData data)
        {
            this.data = data;
            // Without data only the placeholder background is set; every other field keeps its
            // earlier value.
            if (data == null || data.model == null)
            {
                imgSprite.spriteName = "xgjm-zhanyi-di-1";
                return;
            }
            chapter = data.ID;
            imgSprite.spriteName = data.model.img;
            chapterBoss.spriteName = data.model.bossImg;
            chapterBoss.MakePixelPerfect();
            // The boss sprite is first sized to its native pixels, then doubled.
            chapterBoss.transform.localScale = new Vector3(2, 2, 1);
            idSprite.IDNum = data.ID;

            passSprite.enabled = data.isPass;
            this.spriteIsBoss.enabled = data.model.bigBoss == 1;
            this.spriteLock.enabled = data.isLock;
            // This debug flag hides the lock marker on every chapter, whatever isLock says.
            if (Globe.Chapter_Lock_Debug)
            {
                this.spriteLock.enabled = false;
            }
            this.webAwardObj.SetActive(data.model.WEBaward);
        }

        /// <summary>
        /// 最终刷新schle时播放闪烁动作
        /// </summary>
        public void PlayShine(UIEffect.Callback callback)
        {
            this.iconEffect.DoTweenAlpha(callback);
        }
    }
