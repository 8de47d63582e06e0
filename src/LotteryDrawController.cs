using UnityEngine;

public class LotteryDrawController : MonoBehaviour
{
	public delegate void OpenPopupWindowDelegate(string sign);
}
