/*
 * Shows or hides a pause overlay and freezes game time through Time.timeScale, ignoring requests
 * in the Dead state.
 */
using UnityEngine;

public class PauseControl : MonoBehaviour {
	
	public GUITexture blackbg;
	public GUIText pauseText;
	private bool isPausing;
	
	public bool CheckPausing()
	{
		return isPausing;
	}
	
	public void StartOrPause()
	{
		if(GameController.state == GameState.Dead)
			return;
		
		if(isPausing){
			blackbg.gameObject.SetActive(false);
			pauseText.gameObject.SetActive(false);
			isPausing = false;
			Time.timeScale = 1;
		}
		else{
			blackbg.gameObject.SetActive(true);
			pauseText.gameObject.SetActive(true);
			isPausing = true;
			// A timeScale of 0 halts scaled time until resumed.
			Time.timeScale = 0;
		}
			
	}

}
