/*
 * On click, stores the target scene name and opens the Loading scene.
 */
using UnityEngine;

public class ButtonReturn : MonoBehaviour
{
    public string returnScene;
	
	void OnClick()
    {
        Globe.loadName = returnScene;
        Application.LoadLevel("Loading");
	}
}
