/*
 * Holds the player's music and sound volume, skill preview flag and movement speed setting, and
 * saves them as four '&' separated fields.
 */
using System;
using System.Linq;

public class UserOptionModel
{
    // 背景音量，0~1，默认为1
    public float musicVolume = 1;

    // 音效音量，0~1，默认为1
    public float soundVolume = 1;

    // 是否打开技能预览 0关闭， 1打开
    public int skillPrevFlag = 1;

    // 骑士移动速度
    public int playerMoveSpeed = 1;

    public string GetString()
    {
        string[] values = new string[] { musicVolume.ToString(), soundVolume.ToString(), skillPrevFlag.ToString(), playerMoveSpeed.ToString() };
        return string.Join("&", values);
    }

    public void ParseString(string stringValue)
    {
        // An empty or null string keeps the defaults. Otherwise all four fields must be present,
        // or indexing throws.
        if (stringValue == string.Empty || stringValue == null)
            return;
        string[] values = stringValue.Split('&');
        musicVolume = float.Parse(values[0]);
        soundVolume = float.Parse(values[1]);
        skillPrevFlag = int.Parse(values[2]);
        playerMoveSpeed = int.Parse(values[3]);
    }
    /// <summary>
    /// 获取角色的移动速度实际值
    /// </summary>
    /// <returns></returns>
    public float GetMoveSpeedEnumValue()
    {
        // Maps the stored setting 0, 1 or 2 to speeds 10, 20 or 30. Any other value gets 20, the
        // same as the default setting 1.
        switch (playerMoveSpeed)
        { 
            case 0:
                return 10;
            case 1:
                return 20;
            case 2:
                return 30;
        }
        return 20;
    }
}
