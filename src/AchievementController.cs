/*
 * Builds the achievement list screen and handles leaving it. Start loads the data, wires the
 * return button and plays the intro effect. It then creates one item per achievement in this
 * order: unclaimed-reward, completed, then in-progress. Items stack downward 165 units apart, and
 * the first four start off to the left before a coroutine slides them into place one by one. The
 * return button or Escape plays the outro effect, then loads the Loading scene, aiming at the
 * previous scene or at Menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementController : MonoBehaviour {
    public UILabel  lblTotalProgress;
    public GameObject itemPrefab;

    public Transform contentTransform;
    public float    duration = 0.2f;
    public AchieveUIEffect uieffect;

    public GameObject btnReturn;

    private List<AchievItem>   itemBuffers;
    private Dictionary<GameObject,Vector3> moveItems;  
    void Start() {

        DataManager.initData();

        UIEventListener.Get(btnReturn).onClick = OnReturnClick;

        itemBuffers = new List<AchievItem>();
        moveItems   = new Dictionary<GameObject, Vector3>();

        uieffect.PlayIn();
        InitData();

        StartCoroutine(DoMoveItem());
        
    }

    void Update()
    {
        // Escape is polled only on every fifth frame, so a very brief press can be missed.
        if (Time.frameCount % 5 == 0) EscChecker();
    }

    //处理当前界面数据
    void InitData() {

        // Progress counts completed plus unclaimed-reward achievements against the total number of
        // configured achievement IDs.
        lblTotalProgress.text = TextManager.GetText(100035) + (AchievementManager.showCompletedList.Count + AchievementManager.showNoGetRewardList.Count) +"/"+ GameConfig.dicAchievementID.Count;

        //填充Item
        foreach (int id in AchievementManager.showNoGetRewardList) {
            CreateItem(id);
        }

        foreach (int id in AchievementManager.showCompletedList) {
            CreateItem(id);
        }

        foreach (int id in AchievementManager.showDoingList) {
            CreateItem(id);
        }

    }


    AchievItem CreateItem(int id) {
        GameObject instance = (GameObject)Instantiate(itemPrefab);
        instance.transform.parent        = contentTransform;
        instance.transform.localScale    = Vector3.one;                                                             //项目缩放为本身大小

        // Only the first four items slide in. For example, the third item (Count 2) starts at x
        // -1088, y -330 and is recorded to move to x 0, y -330.
        if (itemBuffers.Count < 4) {
            Vector3 targetPosition = new Vector3(0f, itemBuffers.Count * -165,0f);
            instance.transform.localPosition = new Vector3(-1088,itemBuffers.Count * -165,0f);
            moveItems.Add(instance,targetPosition);
        } else {
            instance.transform.localPosition = new Vector3(0f, itemBuffers.Count * -165,0f);
        }

        AchievItem item = instance.GetComponent<AchievItem>();
        itemBuffers.Add(item);

        item.SetData(id);

        return item;
    }

    IEnumerator DoMoveItem() {
        // InitData ran before this coroutine started, so moveItems is already full. Each tween
        // lasts duration + 0.1 seconds but starts 0.15 seconds after the previous one, so the
        // tweens overlap.
        yield return new WaitForSeconds(duration);
        foreach (KeyValuePair<GameObject, Vector3> tmp in moveItems) {
            TweenPosition.Begin(tmp.Key,duration + 0.1f,tmp.Value).method = UITweener.Method.CircEaseOut;
            yield return new WaitForSeconds(0.15f);
        }
    }

    void OnReturnClick(GameObject obj) {
        LevelMusicManager mm = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
        mm.PlayLayerSound(SoundLayerIndexEnum.Clicked, 1);
        UIEffect.Callback callback = new UIEffect.Callback(()=>{ 
            // An empty lastScene means there is no scene to return to, so the fallback target is
            // Menu.
            if(Globe.lastScene!=string.Empty)
            {
                Globe.loadName=Globe.lastScene;
                Application.LoadLevel("Loading");
            }else
            {
                Globe.loadName="Menu";
                Application.LoadLevel("Loading");
            }
        } );

        uieffect.PlayOut(callback);
    }
    private void EscChecker()
    {
        if (Input.GetKey("escape"))
        {
            UIEffect.Callback callback = new UIEffect.Callback(() =>
            {
                if (Globe.lastScene != string.Empty)
                {
                    Globe.loadName = Globe.lastScene;
                    Application.LoadLevel("Loading");
                }
                else
                {
                    Globe.loadName = "Menu";
                    Application.LoadLevel("Loading");
                }
            });

            uieffect.PlayOut(callback);
            // Disabling the component stops Update, so holding Escape does not start the outro
            // again while it plays.
            enabled = false;
        }
    }
}
