/*
 * Activates the Objects array one object per frame and shows the running count in an on-screen
 * box.
 */
using UnityEngine;
using System.Collections;

public class SceneToActive : MonoBehaviour {
	public GameObject[] Objects;
	int load_index=0;
	// Use this for initialization
	void Start () {
		StartCoroutine(loadObject());
	}

	IEnumerator loadObject()
	{
		foreach(GameObject obj in Objects){
			obj.SetActive(true);
			load_index++;
			yield return 0;
		}
		yield return 0;
	}
	
	void OnGUI () {
		GUILayout.Box("当前加载的对象ID是： "+load_index);
	}
}
