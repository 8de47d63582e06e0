/*
 * Base for boss skills: Do records the manager and whether this skill advances the sequence,
 * Finish calls ToNext only then, and DefendBreak forwards to the manager.
 */
using UnityEngine;

public class BossSkill:MonoBehaviour
{
	protected BossSkillManager manager;
    private bool tonext;
	
    #region method
	public virtual void Do(BossSkillManager m, bool NeedToNext)
	{
        tonext = NeedToNext;
		manager=m;
	}

    public virtual void upAttack(float percent)
    {

    }

    protected void Finish()
    {
        if (tonext)
            manager.ToNext();
    }

    protected void DefendBreak()
    {
        manager.DefendBreak();
    }
    #endregion
}
