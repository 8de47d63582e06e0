/*
 * Fills a chapter detail panel from a UserChapterData. SetData first calls Reset to hide the stars
 * and every info block. It then writes the name, description, stars, boss name and group, and
 * weapon-drop tier, picks exactly one info block through an if/else chain, and sets the force
 * labels. Each private Set helper turns on its block, sets the BoxCollider on chapterInfoClickObj
 * and fills labels and sprites from GameConfig and TextManager. curChooseModel and isWebAward keep
 * the result of the last SetData call, and ShowGuidePanel reads curChooseModel. RefreshForce later
 * updates only the current-force label.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Object = UnityEngine.Object;
    public class ChapterInfoController : MonoBehaviour {

        #region Instance variables
        public UILabel txtChapterDesc;            //关卡说明
        public UILabel chapterName;              //名称
        /// <summary>
        /// SetData indexes this list by chapter level, so it needs at least as many entries as the
        /// highest level.
        /// </summary>
        public List<GameObject> chapterStars;   //等级显示

        public UILabel lblBossGroup;              //关卡中Boss所属集团
        public UILabel lblBossName;               //关卡中Boss的名称

        public GameObject spriteWuqi;              //特殊武器
        public GameObject spriteFabao;

        public UISprite spriteWuqiIcon;            //其他武器
        public UILabel txtWuqiLabel;

        public GameObject rewardContent;          //奖励物品容器
        public UILabel lblReward;                 //奖励物品信息

        public GameObject unlockContent;          //到达该关卡解锁X武将
        public UILabel genName;                   //解锁武将名
        public UISprite genHead;                  //解锁武将头像

        public GameObject UnlockFunObj;
        public UISprite spriteIcon;               //解锁功能图标(扫荡、强运练兵等)
        public UILabel txtFunName;                //解锁功能名称

        public GameObject UnlockHuntBossObj;        //到达该关卡开启xx狩猎
        public UISprite spriteBossIcon;            //顶部图标
        public UILabel txtBossName;              //顶部文字
        public UISprite spriteBossName;            //顶部文字图片

        public GameObject WebAwardObj;				//通过该关卡解锁充值返利

        /// <summary>
        /// Set by SetData and read by ShowGuidePanel; it is null until SetData has run once.
        /// </summary>
        private ChapterModel curChooseModel;       //当前选中关卡
        public GuidePanel guidePanel;              //指引面板
        public UILabel lblTuijian;                 //推荐战力
        public UILabel lblDangqian;                //当前战力
        public GameObject chapterInfoClickObj;     //关卡信息点击区域
        /// <summary>
        /// Cleared on every SetData call and set true only when the web award block is the one
        /// chosen.
        /// </summary>
        public bool isWebAward;                    //是否充值返利关卡
        #endregion


        #region Public methods
        ///<summary>
        ///设置数据
        ///</summary>
        ///<param name="data">数据</param>
        public void SetData(UserChapterData data)
        {
            // Hiding everything first keeps the stars and block of a previously shown chapter from
            // staying visible next to the new ones.
            Reset();
            curChooseModel = data.model;
            this.chapterName.text = data.model.name;
            this.txtChapterDesc.text = data.model.desc;

            //按照等级,显示关卡星
            for (int i = 0; i < data.model.level; i++)
            {
                // A level of 3 turns on entries 0 to 2, and the rest stay hidden from Reset; a
                // level above the list count throws an index error.
                chapterStars[i].SetActive(true);
            }

            this.lblBossGroup.text = GetBossGroup(data.model.bossID);

            this.lblBossName.text = GetBossName(data.model.bossID);

            //武器掉落
            spriteWuqi.SetActive(data.model.wDrop == 1);
            // Thresholds are tested from the highest down, so an ID takes the highest section it
            // reaches: with sections 10, 20, 30 an ID of 25 gets the second icon and the purple
            // label. An ID below section 0 sets neither sprite nor color, so the values from the
            // previous chapter remain.
            if (data.ID >= Globe.Chapter_Level_Section[2])
            {
                spriteWuqiIcon.spriteName = "xgjm-d-wuqi-1";
                // Channels are written as 0–255 values divided by 255 because Color takes floats
                // from 0 to 1.
                this.txtWuqiLabel.color = new Color(237f / 255f, 173f / 255f, 0f / 255f);
            }
            else if (data.ID >= Globe.Chapter_Level_Section[1])
            {
                spriteWuqiIcon.spriteName = "xgjm-d-wuqi-2";
                this.txtWuqiLabel.color = new Color(155f / 255f, 49f / 255f, 255f / 255f);
            }
            else if (data.ID >= Globe.Chapter_Level_Section[0])
            {
                spriteWuqiIcon.spriteName = "xgjm-d-wuqi-3";
                this.txtWuqiLabel.color = new Color(0f / 255f, 163f / 255f, 249f / 255f);
            }


            isWebAward = false;
            // These IDs are the same set handled by GetFunName and the icon switch in
            // SetUnLockFunContent. Because this test comes first, such a chapter shows the
            // unlock-function block even if it also has a hunt boss or a web award.
            if (data.ID == 1 || data.ID == 4 || data.ID == 3 || data.ID == 6 || data.ID == 9 || data.ID == 7 || data.ID == 13 || data.ID == 11 || data.ID == 5)
            {             
                SetUnLockFunContent(data.model);
            }
            else if (data.model.TLMBoss != -1)
            {  
                // A TLMBoss of -1 skips this branch; any other value shows the hunt block ahead of
                // the web award and reward blocks.
                SetUnLockHuntConent(data.model);
            }
            else if (data.model.WEBaward)
            {
                this.WebAwardObj.SetActive(true);
                // The click area is enabled here directly, since the web award block has no helper
                // of its own.
                this.chapterInfoClickObj.GetComponent<BoxCollider>().enabled = true;
                isWebAward = true;
            }
            else
            {
                // The reward block is the fallback when no unlock, hunt or web award applies.
                SetRewardContent(data.model);
            }

            // Force figures appear only for a chapter that is unlocked and not yet passed;
            // otherwise the recommended label is hidden and the current-force text is not
            // rewritten.
            if (data.isLock == false && data.isPass == false)
            {
                this.lblTuijian.gameObject.SetActive(true);
                // The label is the localized prefix followed by the chapter model's force value.
                this.lblTuijian.text = TextManager.GetText(200113) + data.model.force;
                // Current force is recomputed from the main and vice general IDs; RefreshForce
                // repeats this line so the label can change without a full SetData.
                this.lblDangqian.text = TextManager.GetText(200114) + UserManager.CalculateForce(UserData.curGeneralsID, UserData.CurViceGeneralID);
            }
            else
            {
                this.lblTuijian.gameObject.SetActive(false);
            }
        }

        ///<summary>
        ///显示奖励物品
        ///</summary>
        private void SetRewardContent(ChapterModel data)
        {
            rewardContent.SetActive(true);
            // Only the unlock-function and web award blocks enable the info click area; every other
            // block disables it.
            this.chapterInfoClickObj.GetComponent<BoxCollider>().enabled = false;
            // award1 is indexed by Globe.CurrentGroup, so it needs an entry for every group value
            // that can be current.
            this.lblReward.text = data.award1[Globe.CurrentGroup];
        }

        ///<summary>
        ///解锁武将
        ///</summary>
        private void SetUnLockGenContent(ChapterModel data)
        {
            unlockContent.SetActive(true);
            this.chapterInfoClickObj.GetComponent<BoxCollider>().enabled = false;
            this.genName.text = GameConfig.dicGeneralsConf[data.characterID].name;

            if (data.characterID == 0)
            {
                this.genHead.spriteName = "t-zy";
            }
            else if (data.characterID == 1)
            {
                this.genHead.spriteName = "t-zf";
            }
        }

        ///<summary>
        ///解锁功能
        ///</summary>
        private void SetUnLockFunContent(ChapterModel data)
        {
            UnlockFunObj.SetActive(true);
            this.chapterInfoClickObj.GetComponent<BoxCollider>().enabled = true;
            // GetFunName returns an empty string for IDs it does not list; MakePixelPerfect then
            // resizes the label to its new content.
            this.txtFunName.text = GetFunName(data.ID);
            this.txtFunName.MakePixelPerfect();
            // The cases match the ID list in SetData; 1 and 13 share an icon, and an ID not listed
            // keeps the previous sprite.
            switch (data.ID)
            {
                case 1:
                    spriteIcon.spriteName = "ji-cheng";
                    break;
                case 4:
                    spriteIcon.spriteName = "nu-cheng";
                    break;
                case 3:
                    spriteIcon.spriteName = "wj-exchange";
                    break;
                case 6:
                    spriteIcon.spriteName = "jiacheng";
                    break;
                case 9:
                    spriteIcon.spriteName = "jue-cheng";
                    break;
                case 7:
                    spriteIcon.spriteName = "wq-yanyuetiandao";
                    break;
                case 13:
                    spriteIcon.spriteName = "ji-cheng";
                    break;
                case 11:
                    spriteIcon.spriteName = "xunbaomoshi";
                    break;
                case 5:
                    spriteIcon.spriteName = "shangjinmoshi";
                    break;
            }
        }

        ///<summary>
        ///开启狩猎
        ///</summary>
        private void SetUnLockHuntConent(ChapterModel data)
        {
            UnlockHuntBossObj.SetActive(true);

            this.chapterInfoClickObj.GetComponent<BoxCollider>().enabled = false;
            // These two bosses show a name image instead of text. Both branches switch the label
            // and the image in opposite ways, so exactly one of them is visible.
            if (data.TLMBoss == 100091 || data.TLMBoss == 100092)
            {
                this.txtBossName.gameObject.SetActive(false);
                this.spriteBossName.gameObject.SetActive(true);
                this.spriteBossName.spriteName = data.TLMBoss == 100091 ? "wj_zh" : "wj_zhm";
                this.spriteBossName.MakePixelPerfect();
            }
            else
            {
                this.spriteBossName.gameObject.SetActive(false);
                this.txtBossName.gameObject.SetActive(true);
                // All other bosses take their name from GameConfig.dicBoss, so TLMBoss must be a
                // key there.
                this.txtBossName.text = GameConfig.dicBoss[data.TLMBoss].name;
                this.txtBossName.MakePixelPerfect();
            }

            // Several TLMBoss values share one portrait; a value not listed leaves spriteBossIcon
            // with whatever sprite name it had before.
            switch (data.TLMBoss)
            {
                case 100011:
                case 100021:
                    spriteBossIcon.spriteName = "boss-zhangjiao";
                    break;

                case 100031:
                case 100032:
                    spriteBossIcon.spriteName = "boss-lvbu";
                    break;

                case 100041:
                    spriteBossIcon.spriteName = "boss-dongzhuo";
                    break;

                case 100051:
                case 100052:
                    spriteBossIcon.spriteName = "boss-yuanshao";
                    break;

                case 100061:
                case 100062:
                    spriteBossIcon.spriteName = "boss-caocao";
                    break;

                case 100071:
                case 100072:
                    spriteBossIcon.spriteName = "boss-liubei";
                    break;

                case 100081:
                case 100082:
                    spriteBossIcon.spriteName = "boss-ganning";
                    break;

                case 100091:
                case 100092:
                    spriteBossIcon.spriteName = "boss-zhanghe";
                    break;

                case 1000102:
                    spriteBossIcon.spriteName = "boss-sunquan";
                    break;
            }
        }

        ///<summary>
        ///重置
        ///</summary>
        public void Reset()
        {
            // Reset only hides; labels, sprites and the click collider keep their values until a
            // helper sets them again when its block is shown.
            foreach (GameObject obj in chapterStars)
            {
                obj.SetActive(false);
            }

            rewardContent.SetActive(false);
            unlockContent.SetActive(false);
            UnlockFunObj.SetActive(false);
            UnlockHuntBossObj.SetActive(false);
            WebAwardObj.SetActive(false);
        }

        /// <summary>
        /// 显示指引
        /// </summary>
        public void ShowGuidePanel()
        {
            // SetData must have run first, because curChooseModel is null until then.
            guidePanel.ShowGuide(curChooseModel.ID);
        }

        public void RefreshForce()
        {
            // Only the current-force text is updated, even while the recommended label is hidden.
            this.lblDangqian.text = TextManager.GetText(200114) + UserManager.CalculateForce(UserData.curGeneralsID, UserData.CurViceGeneralID);
        }
        #endregion


        #region Private methods

        ///<summary>
        ///获取boss名称
        ///</summary>
        private string GetBossName(int bossID)
        {
            return GameConfig.dicBoss[bossID].name;
        }

        ///<summary>
        ///获取boss所属集团
        ///</summary>
        private string GetBossGroup(int bossID)
        {
            BossModel model = GameConfig.dicBoss[bossID];
            // Groups 0 to 3 each map to their own text; any other group value falls back to the
            // same text as group 3.
            switch (model.group)
            {
                case 0: return TextManager.GetText(100031);
                case 1: return TextManager.GetText(100032);
                case 2: return TextManager.GetText(100033);
                case 3: return TextManager.GetText(100034);
                default: return TextManager.GetText(100034);
            }
        }

        /// <summary>
        /// Maps the unlock chapter IDs used in SetData to localized function names; any other ID
        /// yields string.Empty.
        /// </summary>
        private string GetFunName(int chapterID)
        {
            string name = string.Empty;
            switch (chapterID)
            {
                case 1:
                    name = TextManager.GetText(100101);
                    break;
                case 4:
                    name = TextManager.GetText(100102);
                    break;
                case 3:
                    name = TextManager.GetText(100103);
                    break;
                case 6:
                    name = TextManager.GetText(100104);
                    break;
                case 9:
                    name = TextManager.GetText(100105);
                    break;
                case 7:
                    name = TextManager.GetText(100106);
                    break;
                case 13:
                    name = TextManager.GetText(100107);
                    break;
                case 11:
                    name = TextManager.GetText(100108);
                    break;
                case 5:
                    name = TextManager.GetText(100109);
                    break;
            }
            return name;
        }
        #endregion
    }
