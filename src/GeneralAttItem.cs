/*
 * Shows one attribute row. Start sets the row's localized name from genType. SetValue shows the
 * number and fills the bar as a fraction of Globe.General_Att_Max. Clean resets both to zero.
 */
using UnityEngine;
public class GeneralAttItem : MonoBehaviour
{
    public UIProgressBar progressBar;
    public UILabel txtAtt;
    public UILabel txtValue;
    string attName;
    public int genType = 0; // 1 hp   2 wakan     3 at   4  def     5  defb    6  sp

	void Start () 
    {
        switch (genType)
        {
            case 1: attName = TextManager.GetText(100006); break;
            case 2: attName = TextManager.GetText(100007); break;
            case 3: attName = TextManager.GetText(100008); break;
            case 4: attName = TextManager.GetText(100009); break;
            case 5: attName = TextManager.GetText(100010); break;
            case 6: attName = TextManager.GetText(100011); break;
        }
        txtAtt.text = attName;
	}

    public void SetValue(float value)
    {
        this.txtValue.text = value.ToString();
        // For example, a value of 300 against a maximum of 1000 fills the bar to 0.3.
        this.progressBar.value = value / Globe.General_Att_Max;
    }

    public void Clean()
    {
        this.txtValue.text = "0";
        this.progressBar.value = 0f;
        base.enabled = false;
    }
}
