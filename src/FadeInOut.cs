/*
 * Fades a renderer's material alpha in on enable and out on demand or after a delay. Awake and
 * OnEnable set the starting alpha and phase. Update steps alpha by deltaAlpha per second and stops
 * at 0 or 1. GetColor and SetColor pass the color through one cached field.
 */
using UnityEngine;
using System.Collections;

public class FadeInOut : MonoBehaviour {
    private Color tmpColor;
    public float deltaAlpha;			//每秒改变值
    private int alphaState = 0;	//0 - 结束阶段 1-渐入 -1-渐出
    public bool noFadeIn = false;
    public float fadeOutTime = 0;  //渐出时间

    public bool isAdditive = false;

    void Awake()
    {
        // Zero is treated as 1, so a full fade takes one second; a value of 2 would take half a
        // second.
        if (deltaAlpha == 0)
        {
            deltaAlpha = 1;
        }
        GetColor();
        if (!noFadeIn)
        {
            tmpColor.a = 0;
            alphaState = 1;
            SetColor();
        }else
        {
            alphaState = 0;
        }

        if (fadeOutTime > 0)
        {
            StartCoroutine(TimeToFadeOut());
        }
    }

    void GetColor()
    {
        // Additive materials keep their color in the _TintColor shader property rather than the
        // main color.
        if (isAdditive)
        {
            tmpColor = this.renderer.material.GetColor("_TintColor");
        }
        else
        {
            tmpColor = this.renderer.material.color;
        }
    }
    void SetColor()
    {
        if (isAdditive){
            this.renderer.material.SetColor("_TintColor",tmpColor);
        }
        else
        {
            this.renderer.material.color = tmpColor;
        }
    }

    IEnumerator TimeToFadeOut()
    {
        yield return new WaitForSeconds(fadeOutTime);
        alphaState = -1;
    }

    void OnEnable()
    {
        GetColor();
        if (!noFadeIn){
            tmpColor.a = 0;
            alphaState = 1;
        }
        else
        {
            // Unlike Awake, re-enabling without fade-in forces full alpha instead of keeping the
            // material's alpha.
            tmpColor.a = 1;
            alphaState = 0;
        }
        SetColor();
        if (fadeOutTime > 0)
        {
            StartCoroutine(TimeToFadeOut());
        }
    }

	public void FadeOut(){
		// Starts from the current alpha, so it can reverse a fade-in midway.
		alphaState = -1;
	}
	
    void Update()
    {
        if (alphaState == 1){
            tmpColor.a += deltaAlpha * Time.deltaTime;
            if (tmpColor.a >= 1)
            {
                tmpColor.a = 1;
                alphaState = 0;
            }
            SetColor();
        }else if (alphaState == -1)
        {
            tmpColor.a -= deltaAlpha * Time.deltaTime;
            if(tmpColor.a <= 0)
            {
                tmpColor.a = 0;
                alphaState = 0;
            }
            SetColor();
        }
    }
}
