/*
 * Shows one achievement row in a list. SetData fills the icon and labels from the achievement
 * config, optionally draws a progress bar, then picks a status widget from the user's achievement
 * lists. Start wires the reward button, and a click claims the reward and re-runs the same status
 * check. SetData must run before any click, because the click handler reads the stored model.
 */
using UnityEngine;

public class AchievItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel lblName, lblDesc, lblReward, lblProgress;
    public UIProgressBar progressBar;
    public GameObject spriteDone, btnGetReward, btnUnDone;
    
    private AchievementModel model;
    
    void Start() 
    {
        UIEventListener.Get(btnGetReward).onClick = OnBtnGetRewardClick;
    }
    
    public void SetData(int achievID)
    {
        model = GameConfig.dicAchievementID[achievID];
        icon.spriteName = model.icon;
        lblName.text = model.name;
        lblDesc.text = model.description;
        lblReward.text = model.RewardDescription;
        
        // Current progress is clamped to the total, so the label and the bar never pass full.
        if (model.showProgress)  // 显示进度
        {
            progressBar.gameObject.SetActive(true);
            int curProgress = AchievementManager.GetDoingAchievementProgress(model.id);
            int totalProgress = GetTotalProgress(model.id);
            curProgress = curProgress > totalProgress ? totalProgress : curProgress;
            // Type 3 shows the current value divided by 100 as a float and the total
            // integer-divided by 100, so 250 and 1000 display as "2.5/10".
            if (model.type == 3)
            {
                lblProgress.text = (curProgress/100f) + "/" + (totalProgress/100);
            }
            else
            {
                lblProgress.text = curProgress + "/" + totalProgress;
            }
            
            progressBar.value = curProgress/(totalProgress*1f);
        }
        
        RefreshStatus();
    }
    
    void RefreshStatus()
    {
        spriteDone.SetActive(false);
        btnGetReward.SetActive(false);
        btnUnDone.SetActive(false);
        
        // The completed list is checked first, so an id in both lists shows the get-reward button
        // rather than the done sprite.
        if (UserData.AchievementCompletedList.Contains(model.id))  // 在完成列表中
        {
            btnGetReward.SetActive(true);
        }
        else if (UserData.AchievementGotRewardList.Contains(model.id))  // 在领取完成列表中
        {
            spriteDone.SetActive(true);
        }
        else  // 未完成
        {
            btnUnDone.SetActive(true);
        }
    }
    
    int GetTotalProgress(int achieveID)
    {
        AchievementModel model = GameConfig.dicAchievementID[achieveID];
        // With more than one para entry, the total is the number of value entries; otherwise it is
        // the first value.
        if (model.para.Length > 1) // 时间类型
        {
            return model.value.Length;
        }
        // 不是时间类型
        return model.value[0];
    }
    
    void OnBtnGetRewardClick(GameObject clickObj)
    {
        AchievementManager.GetReward(this.model.id);
        // Status is re-read from the user lists after claiming, so the buttons follow whatever
        // GetReward changed there.
        RefreshStatus();
    }
}
