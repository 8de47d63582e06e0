/*
 * Holds one magic slot and the magic in it. It saves them as slot&status, with the magic's own '|'
 * string appended when present.
 */
using System;
using System.Linq;

public class UserMagicSlotData
{
    public int slot;
    public int status;

    public UserMaigcData umd;

    public string GetString()
    {
        string[] values = null;
        if (umd != null)
        {
            values = new string[] { slot.ToString(), status.ToString(), umd.GetString() };
        }
        else
        {
            values = new string[] { slot.ToString(), status.ToString() };
        }

        return string.Join("&", values);
    }

    public void ParseString(string stringValue)
    {
        string[] values = stringValue.Split('&');

        slot = int.Parse(values[0]);
        status = int.Parse(values[1]);
        if (values.Length > 2)
        {
            umd = new UserMaigcData();
            umd.ParseString(values[2]);
        }

        // A slot holding magic is forced to status 1. Magic left from an earlier parse also
        // counts, because umd is not cleared when the third field is missing.
        if (umd != null)
        {
            status = 1;
        }
    }

}
