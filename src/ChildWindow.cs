/*
 * Hosts the skill, attribute, equipment and explanation sub-windows for the general in
 * Globe.CurShowGeneralID. Show activates this object and asks the title bar list to select a tab,
 * which calls back into SwithWindow; it then refreshes the head and the force value. SwithWindow
 * hides the last shown window, activates one by type and remembers it in lastWindow.
 */
using UnityEngine;

public class ChildWindow : MonoBehaviour {
	
	public TitleBarList barController;
	public SkillWindow skillWindow;
	public EquipWindow equipWindow;
	public AttriWindow attriWindow;
	public ExplainWindow explainWindow;
	
	public HeroHeadSimple genHead;
	public MoneyMallController moneyMall;
	public ScrollLabelValue txtForce;
	 
	GameObject lastWindow;
	
	public void Show(int tag)
	{
		gameObject.SetActive(true);
		// SetTag selects the bar and calls SwithWindow, so the matching sub-window is shown before
		// the head and force are updated.
		barController.SetTag(tag);
		genHead.SetGeneral(Globe.CurShowGeneralID);
		
		txtForce.BaseValue = UserManager.CalculateGeneralForce(Globe.CurShowGeneralID);
	}
	
	// Use for CommandTag
	public void SwithWindow(int type)
	{
		// lastWindow is null before the first switch; an unknown type hides the previous window
		// and leaves lastWindow pointing at it.
		if(lastWindow != null)
			lastWindow.SetActive(false);
		
		switch(type)
		{
		case 1:
			SwithSkill();
			break;
		case 2:
			SwithAttri();
			break;
		case 3:
			SwithEquip();
			break;
		case 4:
			SwitchExplain();
			break;
		}
	}
	
	void SwithSkill()
	{
		skillWindow.SetGeneral(Globe.CurShowGeneralID);
		skillWindow.gameObject.SetActive(true);
		
		lastWindow = skillWindow.gameObject;
		
		if(moneyMall != null)
		{
			moneyMall.skillCamera = skillWindow.SkillCamera; // 武将技能界面购物是需要显示购物动画摄像机
		}
	}
	
	
	void SwithAttri()
	{
		attriWindow.gameObject.SetActive(true);
		
		lastWindow = attriWindow.gameObject;
		
		if(moneyMall != null)
		{
			moneyMall.skillCamera = null;
		}
	}
	
	void SwithEquip()
	{
		equipWindow.SetGeneral(Globe.CurShowGeneralID);
		equipWindow.gameObject.SetActive(true);
		
		lastWindow = equipWindow.gameObject;
		
		if(moneyMall != null)
		{
			moneyMall.skillCamera = null;
		}
	}
	
	/// <summary>
	/// Unlike the other cases, this leaves moneyMall.skillCamera as it was.
	/// </summary>
	void SwitchExplain()
	{
		explainWindow.SetGeneral(Globe.CurShowGeneralID);
		explainWindow.gameObject.SetActive(true);
		
		lastWindow = explainWindow.gameObject;
	}
}
