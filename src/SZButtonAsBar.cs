/*
 * Scrolls an NGUI scroll view while this widget is held down. OnPress records the press and
 * forwards it to the scroll view. While pressed, Update moves the view each frame by baseOffset
 * per second, using the scroll view's own rules for allowed axes, spring damping and bound limits.
 */
using UnityEngine;

public class SZButtonAsBar : UIWidgetContainer
{
    public Vector3 baseOffset = Vector3.zero;
    public UIScrollView scrollView;
    private bool pressed = false;

    void Update()
    {
        if (pressed) { 
            // RealTime.deltaTime ignores time scale; a baseOffset of (0,300,0) moves about 5 units
            // per frame at 60 fps.
            Vector3 mDragMomentum = baseOffset*RealTime.deltaTime;
            Transform mTrans = scrollView.transform;

            if (mDragMomentum.x != 0f || mDragMomentum.y != 0f || mDragMomentum.z != 0f) {
                // Axes are masked in the scroll view's local space, then converted back to world
                // space for MoveAbsolute.
                mDragMomentum = mTrans.InverseTransformDirection(mDragMomentum);

                if (scrollView.movement == UIScrollView.Movement.Horizontal) {
                    mDragMomentum.y = 0f;
                    mDragMomentum.z = 0f;
                }
                else if (scrollView.movement == UIScrollView.Movement.Vertical) {
                    mDragMomentum.x = 0f;
                    mDragMomentum.z = 0f;
                }
                else if (scrollView.movement == UIScrollView.Movement.Unrestricted) {
                    mDragMomentum.z = 0f;
                }
                else {
                    mDragMomentum.Scale(scrollView.customMovement);
                }
                mDragMomentum = mTrans.TransformDirection(mDragMomentum);
            } 
            // Apply the momentum
		    if (!scrollView.iOSDragEmulation || scrollView.dragEffect != UIScrollView.DragEffect.MomentumAndSpring)
            {
				scrollView.MoveAbsolute(mDragMomentum);
			} else {
				Vector3 constraint = scrollView.panel.CalculateConstrainOffset(scrollView.bounds.min, scrollView.bounds.max);

                // When outside its bounds the view moves at half speed, like a spring-damped drag.
                if (constraint.magnitude > 1f)
                {
					scrollView.MoveAbsolute(mDragMomentum * 0.5f);
				} else {
					scrollView.MoveAbsolute(mDragMomentum);
				}
			}

            // Restrict the scroll view to its bounds
            if (scrollView.restrictWithinPanel && scrollView.panel.clipping != UIDrawCall.Clipping.None &&
				scrollView.dragEffect != UIScrollView.DragEffect.MomentumAndSpring)
            {
                scrollView.RestrictWithinBounds(true, scrollView.canMoveHorizontally, scrollView.canMoveVertically);
            }
            
        }   

    }

    public void OnPress(bool isPressed) { 
        pressed = isPressed;
        scrollView.Press(pressed);
    }

    void OnDisable() { 
        // Without this, a widget disabled while held would resume scrolling when re-enabled.
        pressed = false;
    }
}
