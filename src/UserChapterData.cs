/*
 * Stores one chapter's player progress as ID|passed battle ids joined with '-'|isPass|isLock.
 * After parsing, it looks the chapter configuration up again through ChapterManager.
 */
using System;
using System.Linq;

public class UserChapterData
{
    public int ID;
    public bool isPass;
    public bool isLock = true;
    public string[] passBattleIDs = new string[4];
    public ChapterModel model;

    public string GetString()
    {
        // Null entries in passBattleIDs join as empty text, so a new record writes something like
        // 3|---|False|True.
        string[] values = new string[] { ID.ToString(), string.Join("-", passBattleIDs), isPass.ToString(),isLock.ToString() };
        return string.Join("|", values);
    }

    public void ParseString(string stringValue)
    {
        string[] values = stringValue.Split('|');
        if (values == null || values.Length == 0)
            return;

        ID = int.Parse(values[0]);
        string passId = values[1];
        passBattleIDs = passId.Split('-');
        isPass = bool.Parse(values[2]);
        // Strings with only three fields get isLock true. A passed chapter is always unlocked, so
        // 5|1-2--|True parses with isLock false.
        if (values.Length > 3)
        {
            isLock = bool.Parse(values[3]);
        }
        else
        {
            isLock = true;
        }
        if (isPass)
        {
            isLock = false;
        }
        model = ChapterManager.GetChapterModel(ID);
    }
}
