/*
 * Plays a preview of a general's attack types: 1 for main bullet, 2 for wingman, 3 for skill.
 * SetGeneral chooses between two modes. With needLoad, the three prefabs are loaded from Resources
 * by the general's asset name and instantiated under this object; otherwise objects already in
 * skillList are switched on by name. lastSkill holds the preview currently showing, and Clean
 * removes it in the way the current mode requires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillPlayer : MonoBehaviour {

    GameObject lastSkill;
    public List<GameObject> skillList;
    GameObject mainBullet;
    GameObject Wingman;
    GameObject skillObj;

    /// <summary>
    /// Asset name stored for the delayed loading coroutine.
    /// </summary>
    string asset = string.Empty;
    /// <summary>
    /// -1 means no general is set, and PlaySkill then does nothing.
    /// </summary>
    public int GeneralID = -1;
    bool needLoad = false;

	// Use this for initialization
	void Start () {
        foreach (GameObject skill in skillList) {
            skill.SetActive(false);
        }
	}

    public void SetGeneral(int general,bool _needLoad = false) {
        // Clean runs before needLoad changes, so the previous preview is removed the same way it
        // was created.
        Clean();
        GeneralID = general;
        needLoad = _needLoad;
        if (needLoad)
        {
            asset = GeneralManager.GetGeneralModel(GeneralID).asset;
            mainBullet = (GameObject)Resources.Load("ShowGeneral/" + asset + "/" + asset + "MainBullet");
            Wingman = null;
            skillObj = null;
            // The main bullet is loaded immediately so PlaySkill(1) can show it. Wingman and skill
            // follow from the coroutine at 0.2 second steps, and until they arrive PlaySkill(2) or
            // PlaySkill(3) finds null and shows nothing.
            StartCoroutine(DelayLoadSkill());            
        }
        PlaySkill(1);
    }

    IEnumerator DelayLoadSkill()
    {
        yield return new WaitForSeconds(0.2f);       
        Wingman = (GameObject)Resources.Load("ShowGeneral/" + asset + "/" + asset + "Wingman");
        yield return new WaitForSeconds(0.2f);
        skillObj = (GameObject)Resources.Load("ShowGeneral/" + asset + "/" + asset + "Skill");
    }

    public void PlaySkill(int type) {
        if (GeneralID == -1) return;
        if (needLoad)
        {
            PlayLoadedSkill(type);
        }
        else
        {
            PlayExistsSkill(type);
        }
    }

    private void PlayExistsSkill(int type)
    {
        // The previous object is hidden first; any type other than 1 to 3 leaves goName empty.
        if (lastSkill != null) lastSkill.SetActive(false);
        string asset = GeneralManager.GetGeneralModel(GeneralID).asset;
        string goName = string.Empty; 
        switch (type)
        {
            case 1:
                goName = asset + "MainBullet";
                break;
            case 2:
                goName = asset + "Wingman";
                break;
            case 3:
                goName = asset + "Skill";
                break;
        }
        // The first object whose name matches is shown. For example, asset "X" with type 2 looks
        // for "XWingman".
        foreach (GameObject obj in skillList)
        {
            if (obj.name == goName)
            {
                obj.SetActive(true);
                lastSkill = obj;
                break;
            }
        }
    }

    private void PlayLoadedSkill(int type)
    {        
        GameObject go = null;
        switch (type)
        {
            case 1:
                go = mainBullet;
                break;
            case 2:
                go = Wingman;
                break;
            case 3:
                go = skillObj;
                break;
        }
        // If the prefab is not loaded yet, the call returns and the current preview keeps showing.
        if (go == null)
        {
            return;
        }
        // The previous instance is destroyed, and the new one is parented here so it follows this
        // object.
        if (lastSkill != null) GameObject.Destroy(lastSkill);
        lastSkill = (GameObject)GameObject.Instantiate(go);
        lastSkill.transform.parent = this.transform;
    }

    private void Clean()
    {
        if (needLoad)
        {
            if (lastSkill != null) GameObject.Destroy(lastSkill);
        }
        else
        {
            if (lastSkill != null) lastSkill.SetActive(false);
        }
        lastSkill = null;
    }
}
