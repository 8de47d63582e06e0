/*
 * Moves the object along a named iTween path at a linear pace, then destroys it. Awake places the
 * object at the path's first point, or at a fixed spot if no path exists. Init must then be called
 * to start the movement. With a positive wait time, the move runs as a first segment, a pause,
 * then a second segment; otherwise the whole path runs once.
 */
using UnityEngine;
using System.Collections;

//使用itween插件，实现运动

public class PathTo : MonoBehaviour {
		//路径，时间，移动时等待时间
	public string pathName ;
	public float duration;
	public float waitTime;
	private int len;//数组长度

	//把自己放到初始位置
	void Awake () {
		//得到路径数组
		Vector3[] path = iTweenPath.GetPath (pathName);
		if(path == null){  //野蛮物体之类的，没路径
			transform.position = new Vector3(20,0,0);
		} else {
			transform.position = path [0];//把itween的起点作为自己的初始位置
		}
		
		//如果要暂停
		if(waitTime > 0 && path != null){
			// len is only set when pausing with a valid path.
			len = iTweenPath.GetPath(pathName).Length;
		}
	}
	
	public void Init () {
		if (waitTime > 0) {
						// iTween calls the oncomplete callbacks by method name, so renaming next
						// or dispose breaks the chain.
						iTween.MoveTo (gameObject, iTween.Hash ("path", iTweenPath.GetPathFromTo (pathName, 0, 2),
			                "time", duration, 
			                "easetype", iTween.EaseType.linear,"oncomplete","next"));//第一段运动完，触发执行next
				} else {
						iTween.MoveTo (gameObject, iTween.Hash ("path", iTweenPath.GetPath(pathName),
			                "time", duration, 
			                "easetype", iTween.EaseType.linear,"oncomplete","dispose"));//一次运动完然后结束，触发执行dispose
			}
	}
	//第一次运动结束了
	void next(){
		StartCoroutine (wait ());
	}
	
	IEnumerator wait(){
		yield return new WaitForSeconds (waitTime);
		// The range ends at the last index; for example, a path of 5 points gives 1 to 4.
		iTween.MoveTo (gameObject, iTween.Hash ("path", iTweenPath.GetPathFromTo (pathName, 1, len - 1),
		                                        "time", duration, 
		                                        "easetype", iTween.EaseType.linear,"oncomplete","dispose"));//运动完然后结束，触发执行dispose
		
	}
	
	void dispose(){
		Destroy (gameObject);
	}
}
