/*
 * Floating text label: it stays still for stayTime seconds, then drifts upward at moveSpeed per
 * second. It fades linearly over the last fadeOutTime seconds and destroys itself at showTime.
 */
using UnityEngine;

public class FloatLabelManager : MonoBehaviour
{
    public float moveSpeed;//移动速度
    public float showTime;//生命期
    public float fadeOutTime;//淡出时间
    public float stayTime;//停留时间

    UILabel uiLabel;

    Transform tran;
    Vector3 pos;
    float time;

    void Start()
    {
        tran = transform;
        uiLabel = GetComponent<UILabel>();
        pos = new Vector3();
        time = 0;
    }
    void Update()
    {
        time += Time.deltaTime;
        if (time > stayTime)
        {
            pos.y = Time.deltaTime * moveSpeed;
            tran.Translate(pos);
            if (time >= showTime)
            {
                Destroy(gameObject);
            }
            else if (time >= showTime - fadeOutTime)
            {
                // With showTime 2 and fadeOutTime 0.5, alpha is 0.5 at 1.75 s.
                uiLabel.alpha = (showTime - time) / fadeOutTime;
            }
        }
    }
}
