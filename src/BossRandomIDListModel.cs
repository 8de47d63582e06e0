/*
 * Holds a list of boss ids together with a start chapter id and a next chapter id.
 */
using System.Collections.Generic;

public class BossRandomIDListModel
{
    public int nStartChapterID;
    public int nNextChapterID;
    public List<int> listBossID;
}
