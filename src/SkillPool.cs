using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
/// <summary>
/// Spawns attack previews through the "SkillPool" pool, which must exist before Awake runs.
/// </summary>
public class SkillPool : MonoBehaviour {
    SpawnPool spawnPool;
    PrefabPool refabPool;
    Transform lastSkill;
    public int GeneralID = -1;

    void Awake() {
        spawnPool = PoolManager.Pools["SkillPool"];
    }

    public void SetGeneral(int general) {
        // Selecting the same hero again does not reload the preview.
        if (general == GeneralID) {
            return;
        }
        GeneralID = general;
        if (lastSkill != null){
            Destroy(lastSkill.gameObject);
        }
        LoadSkill(1);
    }

    public void LoadSkill(int type) {
        // Type 4 has no preview and is ignored.
        if (type == 4){
            return;
        }
        // Coroutines cannot start on an inactive object, so loading is skipped while hidden.
        if (!gameObject.activeSelf) {
            return;
        }
        if (lastSkill != null){
            Destroy(lastSkill.gameObject);
        }
        initBullet(type);
        StartCoroutine(DelayInstan(type));
    }

    IEnumerator DelayInstan(int type)
    {
        // The spawn is delayed by half a second, so calls made quickly one after another can each
        // spawn a preview.
        yield return new WaitForSeconds(0.5f);
        Transform sourceTrans = refabPool.prefab;
        Vector3 tmp = sourceTrans.position;
        // z = -1 places the preview in front of the other content at that spot.
        tmp.z = -1;
        Transform tTransform = spawnPool.Spawn(GetPrefabName(type), tmp, Quaternion.identity);
        tTransform.parent = this.transform;
        lastSkill = tTransform;    
    }

    void OnDisable()
    {
        if (lastSkill != null)
        {
            Destroy(lastSkill.gameObject);
        }
    }

    private void initBullet(int type)
    {        
        string asset = GeneralManager.GetGeneralModel(GeneralID).asset;
        string pName = "ShowGeneral/" + asset + "/" + GetPrefabName(type);
        refabPool = new PrefabPool(Resources.Load<Transform>(pName));
        // Skips pool setup if the options already hold this prefab pool. Otherwise it is recreated
        // with limits: 5 instances, and despawned instances above 10 culled.
        if (spawnPool._perPrefabPoolOptions.Contains(refabPool))
        {
            return;
        }
        refabPool = new PrefabPool(Resources.Load<Transform>(pName));
        refabPool.preloadAmount = 1;
        refabPool.limitInstances = true;
        refabPool.limitFIFO = false;
        refabPool.limitAmount = 5;
        refabPool.cullDespawned = true;
        refabPool.cullAbove = 10;
        refabPool.cullDelay = 5;
        refabPool.cullMaxPerPass = 5;
        spawnPool._perPrefabPoolOptions.Add(refabPool);
        // Uses the option at the index equal to the pool count. This assumes options and created
        // pools stay in step.
        spawnPool.CreatePrefabPool(spawnPool._perPrefabPoolOptions[spawnPool.Count]);
    }

    private string GetPrefabName(int type) { 
        string asset = GeneralManager.GetGeneralModel(GeneralID).asset;
        string prefixName = string.Empty;
        if (type == 1)
        {
            prefixName = "MainBullet";
        }
        else if (type == 2)
        {
            prefixName =  "Wingman";
        }
        else if (type == 3) {
            prefixName =  "Skill";
        }
        return asset + prefixName;
    }
}
