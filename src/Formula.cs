/*
 * Stat formulas for HP, speed, attack rate, defence, armour break, damage and combat power,
 * several built on the shared AttributeEffect curve. Also holds a minutes:seconds formatter and an
 * MD5 hex digest helper.
 */
using UnityEngine;
using System.Security.Cryptography;

public class Formula {

    /// <summary>
    /// 生命值加成
    /// </summary>
    public static float CalculateHP(float health, float himprove)
    {
        return health * himprove;
    }
    /// <summary>
    /// 属性效果
    /// </summary>
    public static float AttributeEffect(float attribute)
    {
        // Rises from 0.802 at 0 to 2.001 at 1000 and levels off toward 3.2; the denominator is
        // zero at -1000.
        return (16 * attribute + 4010) / (5 * attribute + 5000);
    }
    /// <summary>
    /// 智力攻击频率
    /// </summary>
    public static float CalWakanAPS(float wakanBasic, float wakan)
    {
        // A wakan of 1000 gives a 1.3 multiplier.
        return wakanBasic * (wakan * 0.0003f + 1);
    }

    /// <summary>
    /// 移动速度
    /// </summary>
    public static float CalMoveSpeed(float speedBasic, float speed)
    {
        return speedBasic * AttributeEffect(speed);
    }

    /// <summary>
    /// 攻击频率
    /// </summary>
    public static float CalBulletRate(float bulletRate, float speed)
    {
        // Dividing means more speed lowers the value: rate 1 at speed 1000 gives about 0.5.
        return bulletRate / AttributeEffect(speed);
    }
    /// <summary>
    /// 防御效果
    /// </summary>
    public static float CalDefend(float defend)
    {
        // A defence of 5000 gives 0.5.
        return defend * 0.0001f;
    }
    /// <summary>
    /// 破防效果
    /// </summary>
    public static float CalDefendBreak(float dbBasic, float db, float speed, int bulletnum, float bulletrate)
    {
        float a = db * 0.001f;
        // The divisor bulletnum/bulletrate scales the result by bulletrate/bulletnum, so a
        // bulletnum of 0 divides by zero; with db 1000, speed 0, bulletnum 2 and bulletrate 0.5 it
        // is (0.5 + 0.2005 + 0.2) / 4, or 0.225 × dbBasic.
        return dbBasic * (a / 2 + AttributeEffect(speed) / 4 + bulletnum / 10f) / (1 / bulletrate * bulletnum);
    }
    /// <summary>
    /// 基础攻击伤害值
    /// </summary>
    public static float CalAtkValue(float attack, float coefficient1, float coefficient2)
    {
        return attack * coefficient1 + coefficient2;
    }
    /// <summary>
    /// 基础伤害值上下限
    /// </summary>
    public static float CalAtkMin(float attack, float coefficient1, float coefficient2, float coefficient3)
    {
        return (attack * coefficient1 + coefficient2 + coefficient3) * 0.1f;
    }
    /// <summary>
    /// 防御、减伤影响
    /// </summary>
    public static float CalAtkReduceByDefend(float defendEffect, float passiveReduce)
    {
        // Not clamped, so when defence plus reduction exceeds 1 the factor goes negative.
        return 1 - defendEffect - passiveReduce;
    }
    /// <summary>
    /// 战力计算公式
    /// </summary>
    public static float CalGenGrowthValue(float attTotal, float fourSkillLevelSum)
    {
        return attTotal / 12000f + fourSkillLevelSum / 80f;
    }

    public static string IntToMinus_Second(int nSeconds)
    {
        int nMinutes;
        int nSecond;
        string szTime;
        string szMinutes;
        string szSeond;

        // Expects a non-negative count; 125 gives "02:05", and minutes do not wrap, so 3725 gives
        // "62:05".
        nMinutes = nSeconds / 60;
        nSecond = nSeconds % 60;

        szMinutes = nMinutes >= 10 ? nMinutes.ToString() : "0"+ nMinutes.ToString();
        szSeond = nSecond >= 10 ? nSecond.ToString() : "0" + nSecond.ToString();
        szTime = szMinutes + ":" + szSeond; 
        return szTime;
    }

    public static string MD5Encrypt(string strText)
    {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] result = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(strText));
        // Uppercase hex byte pairs joined by hyphens, hashed from the platform-default encoding of
        // the text.
        return System.BitConverter.ToString(result);
    }
}
