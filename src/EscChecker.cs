/*
 * While the escape key is held, each frame sets the target scene and loads the Loading scene.
 */
using UnityEngine;

public class EscChecker : MonoBehaviour
{
    public string escLoadName;
	
	void Update ()
    {
	    if (Input.GetKey("escape"))
        {
            Globe.loadName = escLoadName;
            Application.LoadLevel("Loading");
        }
	}
}
