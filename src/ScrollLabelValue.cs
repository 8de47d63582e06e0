/*
 * Counts a label's number from BaseValue to MaxValue by DValue each frame; set BaseValue first,
 * because setting MaxValue starts the count.
 */
using UnityEngine;

public class ScrollLabelValue : MonoBehaviour{

    private int _baseValue;
    public int BaseValue {
        get { return _baseValue; }
        set {
            _baseValue = value;
            CurValue = value;
        }
    }
    private int _maxValue;
    public int MaxValue {
        get { return _maxValue; }
        set {
            _maxValue = value;
            hasEffect = true;
        }
    }
    private int CurValue;
    public int DValue = 5;
    public bool hasEffect = false;

    private UILabel txtValue;

    void Awake() {
        txtValue = this.gameObject.GetComponent<UILabel>();
        // Shows 0 unless BaseValue was set before Awake.
        txtValue.text = CurValue.ToString();
    }

    void Update() {
        if (hasEffect) {
            // Direction is fixed by MaxValue against BaseValue; base 100, max 112 and step 5 show
            // 105, 110, 112.
            if (MaxValue > BaseValue) { 
                CurValue += DValue;
                CurValue = CurValue > MaxValue ? MaxValue : CurValue;
            } else { 
                CurValue -= DValue;
                CurValue = CurValue < MaxValue ? MaxValue : CurValue;
            }
            txtValue.text = CurValue.ToString();
        }
    }
}
