/*
 * Keeps the equipment slots of one general. It saves them as the general id followed by each
 * slot's '|' string, all joined with '&', and ParseString rebuilds the list from the same layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class UserEquipList
{
    public int generalID;
    public List<UserEquipModel> listEquip;

    /// <summary>
    /// Starts with four default entries whose equipID is 0, which hasEmptySlot treats as empty
    /// slots.
    /// </summary>
    public UserEquipList()
    {
        listEquip = new List<UserEquipModel>();
        for (int i = 0; i < 4; ++i)
        {
            listEquip.Add(new UserEquipModel());

        }
    }

    public string GetString()
    {
        if (listEquip == null)
        {
            return null;
        }

        // The array has room for the id plus four items, so a list longer than four throws here.
        string[] values = new string[5];
        values[0] = generalID.ToString();
        int i = 1;
        foreach (var item in listEquip)
        {
            values[i] = item.GetString();
            i++;
        }
        return string.Join("&", values);
    }

    public void ParseString(string strValue)
    {
        listEquip.Clear();
        string[] values = strValue.Split('&');
        if (values.Length == 0)
            return;

        generalID = int.Parse(values[0]);
        for (int i = 1; i < values.Length; i++)
        {
            string item = values[i];
            UserEquipModel uem = new UserEquipModel();
            uem.ParseString(item);
            listEquip.Add(uem);
        }
    }

    public bool hasEmptySlot()
    {
        foreach(var item in listEquip){
            if(item.equipID == 0)
                return true;
        }
        return false;
    }

}
