/*
 * Shows one general attribute as a localized name, a numeric value and a progress bar filled
 * relative to the shared maximum in Globe.General_Att_Max.
 */
using UnityEngine;

public class AttriItem : MonoBehaviour
{
	public UIProgressBar progressBar;
	public UILabel txtAtt;
	public UILabel txtValue;
	
	string attName;
	
	public int genType = 0;
	
	void Start()
	{
		// genType must be set to 1–5 before Start; any other value leaves attName null and the
		// label receives null.
		switch(genType)
		{
		case 1:
			attName = TextManager.GetText(100006);
			break;
		case 2:
			attName = TextManager.GetText(100007);
			break;
		case 3:
			attName = TextManager.GetText(100008);
			break;
		case 4:
			attName = TextManager.GetText(100009);
			break;
		case 5:
			attName = TextManager.GetText(100010);
			break;
		}
		
		txtAtt.text = attName;
	}
	
	public void SetValue(float value)
	{
		txtValue.text = value.ToString();
		// The bar receives the value divided by the shared maximum: with a maximum of 200, a value
		// of 50 gives 0.25.
		progressBar.value = value/Globe.General_Att_Max;		
	}
	
	public void Clean()
	{
		txtValue.text = "0";
		progressBar.value = 0;
		
		this.enabled = false;
	}
}
