/*
 * Static lookups that map game codes to display colors, each built from 0–255 RGB components
 * divided by 255.
 */
using UnityEngine;

public class ColorTools
{
    //装备
    public static Color GetEquipColor(int quality)
    {
        // Quality 1 to 4 gives green, blue, purple and orange; any other value falls back to the
        // quality 1 green.
        switch (quality)
        {
            case 1:
                return new Color(50.0f / 255.0f, 186.0f / 255.0f, 2.0f / 255.0f);
            case 2:
                return new Color(9.0f / 255.0f, 107.0f / 255.0f, 176.0f / 255.0f);
            case 3:
                return new Color(148.0f / 255.0f, 12.0f / 255.0f, 235.0f / 255.0f);
            case 4:
                return new Color(235.0f / 255.0f, 154.0f / 255.0f, 12.0f / 255.0f);
            default:
                return new Color(50.0f / 255.0f, 186.0f / 255.0f, 2.0f / 255.0f);
        }

    }
    //错误表示
    public static Color GetErrorColor()
    {
        // Pure red for errors, paired with the pure green of GetInfoColor.
        return new Color(1, 0, 0);
    }

    //正常表示
    public static Color GetInfoColor()
    {
        return new Color(0, 1, 0);
    }

    //get att name color
    public static Color GetAttNameColor(int type)
    {
        // Types 1 to 4 give red, sky blue, amber and lime; any other type gets brown-orange.
        switch (type)
        {
            case 1:
                return new Color(245.0f / 255.0f, 46.0f / 255.0f, 0.0f / 255.0f);
            case 2:
                return new Color(0.0f / 255.0f, 196.0f / 255.0f, 252.0f / 255.0f);
            case 3:
                return new Color(255.0f / 255.0f, 183.0f / 255.0f, 57.0f / 255.0f);
            case 4:
                return new Color(103.0f / 255.0f, 244.0f / 255.0f, 0.0f / 255.0f);
            default:
                return new Color(195.0f / 255.0f, 95.0f / 255.0f, 28.0f / 255.0f);
        }
    }
}
