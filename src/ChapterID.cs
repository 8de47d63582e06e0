/*
 * Draws a chapter id as two digit sprites. The name prefix depends on which
 * Globe.Chapter_Level_Section threshold the id falls below, and one-digit ids are padded with a
 * leading zero.
 */
using UnityEngine;

public class ChapterID : MonoBehaviour
{
    public UISprite num1;
    public UISprite num2;

    private int idNum;

    public int IDNum
    {
        get { return idNum; }
        set 
        { 
            idNum = value; 
            DrawSprite(); 
        }
    }

    void DrawSprite()
    {
        string strType = string.Empty;
        if (idNum < Globe.Chapter_Level_Section[0])
        {
            strType = "lv";
        }
        else if (idNum < Globe.Chapter_Level_Section[1])
        {
            strType = "lan";
        }
        else if (idNum < Globe.Chapter_Level_Section[2])
        {
            strType = "zi";
        }
        else
        {
            strType = "c";
        }

        // For example, id 7 under the first threshold gives "lv0" and "lv7", and id 23 between the
        // first and second thresholds gives "lan2" and "lan3".
        char[] arrNum = idNum.ToString().ToCharArray();
        if (arrNum.Length < 2)
        {
            num1.spriteName = strType + "0";
            num2.spriteName = strType + arrNum[0].ToString();
        }
        else
        {
            num1.spriteName = strType + arrNum[0].ToString();
            num2.spriteName = strType + arrNum[1].ToString();
        }
    }
}
