/*
 * Preloads the prefab list one item per frame, waiting before each until the loading control's
 * canLoadNext is true and raising its curMax by a fixed step after each. With needDestroy set,
 * each prefab is spawned from the "Container" pool and then despawned in a second pass, so the
 * progress is split over twice as many steps.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Prestrain : MonoBehaviour {
	public GameObject[] prefab;
	public float percent;
	public ReadyToInstantiate loadingcontrol;
	float deltaProgress;
	public bool needDestroy=false;
	Transform[] spawnedItems=null;
	// Use this for initialization
	void Start () {
			int len=prefab.Length;
			if(needDestroy){
				spawnedItems=new Transform[len];
				// Both passes add deltaProgress, so the total is percent: for example percent 0.4
				// with four prefabs gives 0.05 per step, eight steps in all.
				deltaProgress=percent/(len*2);
			}
			else{
				deltaProgress=percent/len;
			}
			StartCoroutine(loaditem());
	}
	
	public void init(ReadyToInstantiate control)
	{
		this.loadingcontrol=control;
	}

	IEnumerator loaditem()
	{
		int len=prefab.Length;
		for(int i=0;i<len;i++)
	   {
		// Each load waits for the control's flag, so the control sets the pace of loading.
		while(!loadingcontrol.canLoadNext){
			yield return 0;
		}
		if(needDestroy){
			spawnedItems[i]=PoolManager.Pools["Container"].Spawn(prefab[i].transform);
		}
		else{
			Instantiate(prefab[i]);
		}
		loadingcontrol.curMax+=deltaProgress;
		yield return 0;   
	}
		if(needDestroy){
		for(int i=0;i<len;i++)
		{
			PoolManager.Pools["Container"].Despawn(spawnedItems[i]);
			loadingcontrol.curMax+=deltaProgress;
			yield return 0;
		}
		}
		yield return new WaitForSeconds(0.1f);
	}


}
