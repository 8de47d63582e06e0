/*
 * Each GUI pass shows how many magic types are in use, out of five.
 */
using UnityEngine;

public class BtnMagic : MonoBehaviour
{
    public UILabel txtMagicAmount;

    void OnGUI()
    {
        txtMagicAmount.text = UserData.dicUseMagicByType.Count + "/5";
    }
}
