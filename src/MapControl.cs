/*
 * Keeps the map objects across scene loads and deactivates them all one second after Start. Maps
 * are then shown one at a time by index, and reset forwards to the current map's BgMoveManager.
 */
using UnityEngine;
using System.Collections;


public class MapControl : MonoBehaviour
{
    public GameObject[] maps;

    int curIndex;
    BgMoveManager mapManager;



    void Start()
    {
        GameObject.DontDestroyOnLoad(this.gameObject);
        StartCoroutine(readyToHide());
    }


    IEnumerator readyToHide()
    {
        yield return new WaitForSeconds(1f);


        int len = maps.Length;
        for (int i = 0; i < len; i++)
        {
            maps[i].SetActive(false);
        }
    }


    public void ShowMapByIndex(int index)
    {
        // curIndex starts at 0, so the first call hides map 0 before showing the requested one.
        Hide();

        curIndex = index;
        maps[curIndex].SetActive(true);
    }


    public void Hide()
    {
        maps[curIndex].SetActive(false);
    }

    public void reset()
    {
        mapManager = maps[curIndex].GetComponent<BgMoveManager>();
        mapManager.reset();
    }
}
