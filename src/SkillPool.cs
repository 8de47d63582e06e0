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
            spawnPool.Despawn(lastSkill);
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
            spawnPool.Despawn(lastSkill);
        }
        initBullet(type);
        // A preview still waiting to spawn is dropped for this one.
        StopAllCoroutines();
        StartCoroutine(DelayInstan(type));
    }

    IEnumerator DelayInstan(int type)
    {
        // The spawn is delayed by half a second; a later call stops an earlier one still waiting.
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
            spawnPool.Despawn(lastSkill);
        }
    }

    private void initBullet(int type)
    {        
        string asset = GeneralManager.GetGeneralModel(GeneralID).asset;
        string pName = "ShowGeneral/" + asset + "/" + GetPrefabName(type);
        refabPool = new PrefabPool(Resources.Load<Transform>(pName));
        // Skips pool setup if the options already hold a pool of this prefab. Otherwise it is
        // recreated with limits: 5 instances, and despawned instances above 10 culled.
        if (spawnPool._perPrefabPoolOptions.Exists(p => p.prefab == refabPool.prefab))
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
        spawnPool.CreatePrefabPool(refabPool);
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
