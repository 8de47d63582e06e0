/*
 * Makes the boss regenerate after an HP threshold until its defense breaks. On crossing, it sets
 * InvincibleHP, plays a sound and sizes a colour buffer for bossAttr.mat. While active, Update
 * swings the _TintColor alpha of those materials between 0 and 1 and heals hpRecoverPS of max HP
 * per second while HP is below max. A hit reported during a defend break calls Finish, which
 * clears the flag and restores full alpha.
 */
using UnityEngine;

public class BossHpUpTillDBTrigger : BossHpTrigger
{
    public float hpRecoverPS;
    private int i;
    private int len;
    string strMatColorName;
    Color[] curColor;
    float alphaDelta;
    private bool alphaDown;
    public int soundIndex;
    void Start()
    {
        amount = new int[hpReach.Length];
        for (int i = amount.Length - 1; i >= 0; i--)
        {
            amount[i] = 1;
        }
        isTriggering = false;
        strMatColorName = "_TintColor";
        // alphaDelta 1 makes a full fade from 1 to 0, or back, take one second.
        alphaDelta = 1;
    }

    void Update()
    {
        if (isTriggering)
        {
            for (i = 0; i < len; i++)
            {
                curColor[i] = bossAttr.mat[i].GetColor(strMatColorName);
                // alphaDown is shared by all materials, so whichever material reaches a limit
                // first reverses the direction for the others.
                if (alphaDown)
                {
                    curColor[i].a -= alphaDelta * Time.deltaTime;
                    if (curColor[i].a <= 0)
                    {
                        curColor[i].a = 0f;
                        alphaDown = false;
                    }
                }
                else
                {
                    curColor[i].a += alphaDelta * Time.deltaTime;
                    if (curColor[i].a >= 1)
                    {
                        curColor[i].a = 1f;
                        alphaDown = true;
                    }
                }
                bossAttr.mat[i].SetColor(strMatColorName, curColor[i]);
            }
            if (bossAttr.hp < bossAttr.maxHP)
            {
                // For example, hpRecoverPS 0.02 heals 2% of max HP per second.
                bossAttr.AddjustHP(bossAttr.maxHP * hpRecoverPS * Time.deltaTime, 0f, null);
            }
        }
    }

    void Finish()
    {
        if (isTriggering)
        {
            bossAttr.InvincibleHP = false;
            isTriggering = false;
            for (i = 0; i < len; i++)
            {
                curColor[i] = bossAttr.mat[i].GetColor(strMatColorName);
                curColor[i].a = 1f;
                bossAttr.mat[i].SetColor(strMatColorName, curColor[i]);
            }
            curColor = null;
        }
    }

    protected override void TriggerHPReach(float hurtPoint)
    {
        bossAttr.InvincibleHP = true;
        bossAttr.PlayBossSound(soundIndex);
        len = bossAttr.mat.Length;
        i = 0;
        curColor = new Color[len];
        alphaDown = true;
    }


    protected override void Triggering(float hurtPoint)
    {
        // The phase ends only here, so it needs a hit reported while defendBreak is set.
        if (bossAttr.defendBreak)
        {
            Finish();
        }
    }
}
