/*
 * Turns an HP threshold into a heal phase. On crossing, the boss becomes Invincible, changes
 * sprite animation, pauses its skill manager, fades in an optional effect and swaps its box
 * collider to an alternate shape. During the phase, Update heals 1% of max HP per second, and
 * every hurtPoint passed through Trigger is added to a separate pool sized maxHPPercent of max HP.
 * The phase ends when HP is full or the pool falls to zero; Finish undoes each change and refills
 * the pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class BossHpRecoverTrigger : BossHpTrigger {
    public SpriteMultiAnimation anim2D;
    public string toAnimName;
    public string afterAnimName;
    public BossSkillManager bossSkillM;
    public GameObject effect;
    public BoxCollider boxcollider;
    public Vector3 colliderCenter;
    public Vector3 colliderSize;
    private Vector3 colliderOriginalCenter;
    private Vector3 colliderOriginalSize;


    private float hp;
    private float maxHP;
    public float maxHPPercent;

	// Use this for initialization
	void Start () {
        if (effect != null)
        {
            iTween.Init(effect);
            // The effect starts transparent and hidden, so the later fade to alpha 1 can be seen.
            Color col = effect.renderer.material.color;
            col.a = 0f;
            effect.renderer.material.color = col;
            effect.SetActive(false);
        }
        amount = new int[hpReach.Length];
        for (int i = amount.Length - 1; i >= 0; i--)
        {
            amount[i] = 1;
        }
        isTriggering = false;
        // An unset value of 0 falls back to 30%; for example, maxHP 1000 gives a 300-point pool.
        if (maxHPPercent == 0f)
        {
            maxHPPercent = 0.3f;
        }
        maxHP = bossAttr.maxHP * maxHPPercent;
        hp = maxHP;
        if (boxcollider != null)
        {
            // The original collider shape is captured once, so Finish can restore it after every
            // phase.
            colliderOriginalCenter = boxcollider.center;
            colliderOriginalSize = boxcollider.size;
        }
    }
	
	// Update is called once per frame
	void Update () {
	    if(isTriggering)
        {
            // At 1% of max HP per second, healing from 50% to full takes about 50 seconds unless
            // the pool runs out first.
            bossAttr.AddjustHP(bossAttr.maxHP * 0.01f * Time.deltaTime, 0f, null);
            if (bossAttr.hp >= bossAttr.maxHP)
            {
                Finish();
            }
        }
	}

    private void Finish()
    {
        // Finish can be reached from both Update and TriggerCheck; the guard means only the first
        // call undoes the phase.
        if (isTriggering)
        {
            bossAttr.Invincible = false;
            isTriggering = false;
            anim2D.ChangeAnim(afterAnimName);
            bossSkillM.Continue();
            if (effect != null)
            {
                iTween.ColorTo(effect, iTween.Hash("a", 0, "time", 0.2f));
                // The effect is deactivated after the same 0.2 seconds the fade takes.
                StartCoroutine(DisposeEffect());
            }
            if (boxcollider != null)
            {
                boxcollider.center = colliderOriginalCenter;
                boxcollider.size = colliderOriginalSize;
            }
            hp = maxHP;
        }
    }
    private IEnumerator DisposeEffect()
    {
        yield return new WaitForSeconds(0.2f);
        effect.SetActive(false);
    }
    protected override void TriggerHPReach(float hurtPoint)
    {
        bossAttr.Invincible = true;
        anim2D.ChangeAnim(toAnimName);
        bossSkillM.Pause();
        // The activeSelf check stops the fade-in and accumulate sound from replaying while the
        // effect is still shown.
        if (effect != null && !effect.activeSelf)
        {
            iTween.ColorTo(effect, iTween.Hash("a", 1, "time", 0.2f));
            effect.SetActive(true);
            GameController.GetMusic().PlayLayerSound((int)LayerAudio.BossAccumulate, 2);
        }
        if (boxcollider != null)
        {
            boxcollider.center = colliderCenter;
            boxcollider.size = colliderSize;
        }
        // The hit that started the phase already counts toward the pool.
        hp += hurtPoint;
    }


    protected override void Triggering(float hurtPoint)
    {
        hp += hurtPoint;
    }

    protected override void TriggerCheck()
    {
        // hp is reset to maxHP between phases, so this check only ends an active phase.
        if (hp <= 0)
        {
            Finish();
        }
    }
}
