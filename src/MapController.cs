/*
 * Activates the first listed map object whose name matches Globe.CurMapName, choosing a default
 * name when none is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapController : MonoBehaviour {
	public List<GameObject> mapList;

	void Start() {
		ShowMap();
	}

	/// <summary>
	/// 显示地图
	/// </summary>
	void ShowMap() {
		if(Globe.CurMapName == null || Globe.CurMapName == string.Empty) {
			Globe.CurMapName = "Hulaoguan";
		}
		foreach(GameObject obj in mapList) {
			if(obj.name == Globe.CurMapName) {
				obj.SetActive(true);
				break;
			}
		}
	}

	void LoadMap() {
	
	}
}
