/*
 * Skill window for one general. SetGeneral passes the id to the tab controller and updates the
 * force label. When the window is enabled and Globe.allowSkillPrev is set, it turns on the map
 * content, skill camera and SkillPlayer, then starts the preview one second later. Disabling or
 * Close turns those objects off and clears the tab selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SkillWindow : MonoBehaviour {

    public SkillPlayer skillPlayer;
    public Camera SkillCamera;
	public GameObject mapContent;
    public SkillTitleController barController;
    public ScrollLabelValue txtForce;
    
    public bool isActive;
    /// <summary>
    /// Passed as needLoad to SkillPlayer, which selects its loading mode.
    /// </summary>
    public bool loadingSkill = false;
    PopupWindowEffect popWin;
    int mGeneralID;
    

	// Use this for initialization
    void Start()
    {
        popWin = gameObject.GetComponent<PopupWindowEffect>();
    }

    public void SetGeneral(int _generalID)
    {
        mGeneralID = _generalID;
        barController.SetGeneral(mGeneralID);
        txtForce.MaxValue = UserManager.CalculateGeneralForce(_generalID);
    }

    void OnEnable()
    {
        isActive = true;
        if (Globe.allowSkillPrev)
        {
            StartCoroutine(showSkillPlayer());
        }
    }

    /// <summary>
    /// The preview objects switch on at once, and the player gets the general after one second;
    /// mGeneralID is read after the wait, so it uses whatever id is set by then.
    /// </summary>
    IEnumerator showSkillPlayer()
    {
        mapContent.SetActive(true);
        SkillCamera.gameObject.SetActive(true);
        skillPlayer.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        skillPlayer.SetGeneral(mGeneralID,loadingSkill);
    }

    void OnDisable()
    {
        // If either reference is missing, the method returns early and isActive stays true.
        if (SkillCamera == null || skillPlayer == null)
        {
            return;
        }
        isActive = false;
        TweenAlpha.Begin(gameObject, 0, 0);
        SkillCamera.gameObject.SetActive(false);
        skillPlayer.gameObject.SetActive(false);
        mapContent.SetActive(false);
        barController.Clean();
    }
    /// <summary>
    /// 调用关闭动画，动画会执行OnDisable()方法。不要直接隐藏本物体
    /// </summary>
    public void Close()
    {
        if (popWin != null)
        {
            popWin.Close();
        }
        // Close hides the preview objects itself straight away without waiting for the animation,
        // and these lines still run when popWin is missing.
        SkillCamera.gameObject.SetActive(false);
        skillPlayer.gameObject.SetActive(false);
        mapContent.SetActive(false);
        barController.Clean();            
    }
}
