/*
 * Fades three screen sprites: a background darkening, a player-skill darkening that also shows a
 * skill effect, and a white flash for defend break. Show, Hide and ShowDefendbreak only set a
 * direction state (1 fade in, -1 fade out, 0 idle); Update moves each alpha by deltaAlpha per
 * second and clamps it to 0..1. The player layer ends its shown state by itself after
 * Globe.skillReadyTime seconds of real time.
 */
using UnityEngine;
using System.Collections;

public class SkillBlackScreen : MonoBehaviour {
	public SpriteRenderer blackBG;
	public SpriteRenderer blackBGPlayer;
	public SpriteRenderer whiteBG;
	public GameObject playerSkillEffect;
	public GameObject defendbreakEffect;
	public Sprite[] blackSprites;
	Color color;
	Color colorPlayer;
	Color colorWhite;
	public float deltaTimeScale;
	public float deltaAlpha;//<1
	int alphaStatePlayer;//-1减少，1增加，0等待
	int alphaState;
	int alphaWhiteState;
	// Use this for initialization
	float timeSkillReady;
	void Start () {
		color=blackBG.color;
		color.a=0;
		blackBG.color=color;
		colorPlayer=blackBGPlayer.color;
		colorPlayer.a=0;
		blackBGPlayer.color=colorPlayer;
		colorWhite=whiteBG.color;
		colorWhite.a=0;
		whiteBG.color=colorWhite;
		// deltaAlpha is an alpha change per second, so a zero setting becomes 1, a one-second
		// fade; 0.5 would take two seconds.
		if(deltaAlpha==0){
			deltaAlpha=1;
		}
		alphaStatePlayer=0;
		alphaState=0;
		playerSkillEffect.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if(alphaState==1){
			color.a+=deltaAlpha*Time.deltaTime;
			if(color.a>=1){
				color.a=1;
				alphaState=0;
			}
			blackBG.color=color;
		}
		else if(alphaState==-1){
			color.a-=deltaAlpha*Time.deltaTime;
			if(color.a<=0){
				color.a=0;
				alphaState=0;
			}
			blackBG.color=color;
		}
		if(alphaWhiteState==1){
			colorWhite.a+=deltaAlpha*Time.deltaTime;
			if(colorWhite.a>=1){
				colorWhite.a=1;
				alphaWhiteState=0;
			}
			whiteBG.color=colorWhite;
		}
		else if(alphaWhiteState==-1){
			colorWhite.a-=deltaAlpha*Time.deltaTime;
			if(colorWhite.a<=0){
				colorWhite.a=0;
				alphaWhiteState=0;
			}
			whiteBG.color=colorWhite;
		}
		if(alphaStatePlayer==1){
			// Once it reaches alpha 1, the player layer holds there until the timed window below
			// ends.
			if(colorPlayer.a<1){
				colorPlayer.a+=deltaAlpha*Time.deltaTime;
				if(colorPlayer.a>=1){
					colorPlayer.a=1;
				}
				blackBGPlayer.color=colorPlayer;
			}
			// Uses real time so the window holds even if the time scale changes; after
			// skillReadyTime the effect is hidden and the sprite reset at full alpha.
			if(Time.realtimeSinceStartup-timeSkillReady>=Globe.skillReadyTime){
				colorPlayer.a=1;
				blackBGPlayer.color=colorPlayer;
				playerSkillEffect.SetActive(false);
				alphaStatePlayer=0;
				blackBGPlayer.sprite=blackSprites[0];
			}
		}
		else if(alphaStatePlayer==-1){
			colorPlayer.a-=deltaAlpha*Time.deltaTime;
			if(colorPlayer.a<=0){
				colorPlayer.a=0;
				alphaStatePlayer=0;
			}
			blackBGPlayer.color=colorPlayer;
		}
	}

	public void Show(bool isPlayer=true){
		if(isPlayer){
			// A second Show while already fading in is ignored, so the timer is not restarted;
			// otherwise the skill sprite is swapped in and the fade continues from the current
			// alpha.
			if(alphaStatePlayer!=1){
				blackBGPlayer.sprite=blackSprites[1];
				alphaStatePlayer=1;
				blackBGPlayer.color=colorPlayer;
				playerSkillEffect.SetActive(true);
				timeSkillReady=Time.realtimeSinceStartup;
			}
		}
		else{
			if(alphaState!=1){
				alphaState=1;
				blackBG.color=color;
			}
		}
	}

	//环境背景不需要执行
	public void Hide(bool isPlayer=true){
		if(isPlayer){
			if(alphaStatePlayer!=-1){
				alphaStatePlayer=-1;
				blackBGPlayer.color=colorPlayer;
			}
		}
		else{
			if(alphaState!=-1){
				alphaState=-1;
				blackBG.color=color;
			}
		}
	}

	public void ShowDefendbreak(){
		alphaWhiteState=1;
		defendbreakEffect.SetActive(true);
		StartCoroutine(HideDefendbreak());
	}
	
	/// <summary>
	/// The white flash fades in for one second, then switches to fading out.
	/// </summary>
	IEnumerator HideDefendbreak()
	{
		yield return new WaitForSeconds(1);
		alphaWhiteState=-1;
	}
}
