/*
 * Reveals the background panel by widening its clip rectangle outward from the centre on each
 * frame. Once the panel reaches full width, the description label fades in and lifts; DoDescEffect
 * reverses that label motion.
 */
using UnityEngine;

public class MenuPanelEffect : MonoBehaviour
{
    public UIPanel bgPanel;

    public UILabel lblDesc;

    private float panelWidth;
    private float panelX;

    public bool iconShow = false;

    private Vector3 lblPosition;

    public int k = 20;

    void Awake()
    {
        // Collapses the panel to zero width at x -640, so the reveal starts from nothing.
        bgPanel.SetRect(-640, 0, 0, 720);

        lblPosition = lblDesc.transform.localPosition;
        TweenAlpha.Begin(lblDesc.gameObject, 0f, 0f);
        lblPosition.y = -110f;
        TweenPosition.Begin(lblDesc.gameObject, 0f, lblPosition);
    }

    void Start()
    {
        panelX = -640;
        panelWidth = 0;
    }

    void Update()
    {
        if (panelX >= 0 || panelWidth >= 1280)
        {
            ShowIcon();
            return;
        }

        // Grows by k per side each frame. With k of 20, x reaches 0 and width 1280 after 32
        // frames, so the reveal speed depends on frame rate.
        panelX += k;
        panelWidth += 2 * k;

        bgPanel.SetRect(panelX, 0, panelWidth, 720);
    }

    void ShowIcon()
    {
        // Guard so the label tween starts only once, even though Update keeps calling this.
        if (iconShow)
        {
            return;
        }

        iconShow = true;
        TweenAlpha.Begin(lblDesc.gameObject, 0.2f, 1f);
        lblPosition.y = -95f;
        TweenPosition.Begin(lblDesc.gameObject, 0.2f, lblPosition);
    }

    public void DoDescEffect()
    {
        TweenAlpha.Begin(lblDesc.gameObject, 0.3f, 0f);
        lblPosition.y = -110f;
        TweenPosition.Begin(lblDesc.gameObject, 0.3f, lblPosition);
    }
}
