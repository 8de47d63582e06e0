using UnityEngine;

public class GeneraController : MonoBehaviour
{
	public void LoadNextCenterGen(int direction)
	{
	}

	public void ReLoadGenerals(int n)
	{
	}
}
