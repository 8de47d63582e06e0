/*
 * Shows a general's attack previews through the PoolManager spawn pool named SkillPool instead of
 * instantiating them. LoadSkill despawns the current preview, ensures a prefab pool exists for the
 * requested prefab, and spawns it half a second later under this object. lastSkill tracks the
 * spawned preview, and SetGeneral, LoadSkill and OnDisable return it to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
public class SkillPool : MonoBehaviour {
    SpawnPool spawnPool;
    PrefabPool prefabPool;
    Transform lastSkill;
    public int GeneralID = -1;

    void Awake() {
        spawnPool = PoolManager.Pools["SkillPool"];
    }

    public void SetGeneral(int general) {
        // The same general again is ignored, so its preview is not restarted.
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
        // Type 4 is ignored, and nothing is loaded while this object is inactive.
        if (type == 4){
            return;
        }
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
        // The spawn uses the prefab's own position with z forced to -1.
        Transform sourceTrans = prefabPool.prefab;
        Vector3 position = sourceTrans.position;
        position.z = -1;
        Transform tTransform = spawnPool.Spawn(GetPrefabName(type), position, Quaternion.identity);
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

    /// <summary>
    /// The prefab path is "ShowGeneral/" + asset + "/" + asset plus the type suffix from
    /// GetPrefabName.
    /// </summary>
    private void initBullet(int type)
    {        
        string asset = GeneralManager.GetGeneralModel(GeneralID).asset;
        string pName = "ShowGeneral/" + asset + "/" + GetPrefabName(type);
        prefabPool = new PrefabPool(Resources.Load<Transform>(pName));
        // Skips pool setup if the options already hold a pool of this prefab. Otherwise it is
        // recreated with limits: 5 instances, and despawned instances above 10 culled.
        if (spawnPool._perPrefabPoolOptions.Exists(p => p.prefab == prefabPool.prefab))
        {
            return;
        }
        prefabPool = new PrefabPool(Resources.Load<Transform>(pName));
        prefabPool.preloadAmount = 1;
        prefabPool.limitInstances = true;
        prefabPool.limitFIFO = false;
        prefabPool.limitAmount = 5;
        prefabPool.cullDespawned = true;
        prefabPool.cullAbove = 10;
        prefabPool.cullDelay = 5;
        prefabPool.cullMaxPerPass = 5;
        spawnPool._perPrefabPoolOptions.Add(prefabPool);
        spawnPool.CreatePrefabPool(prefabPool);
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
        // Any type other than 1 to 3 returns the asset name alone.
        return asset + prefixName;
    }
}
