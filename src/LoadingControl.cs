/*
 * On start, instantiates a battle prefab, moves itself under it, and sets StoryControl.dialoguing.
 */
using UnityEngine;
using LitJson;

public class LoadingControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject prefab = (GameObject)Instantiate (Resources.Load ("Prefab/battle/ReadyToInstantiate"));
		transform.parent = prefab.transform;
		StoryControl.dialoguing = true;
	}

}
