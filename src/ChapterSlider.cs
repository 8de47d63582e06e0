/*
 * Keeps a slider and a chapter index in step. SetChapterCount sets the range, and SetValue moves
 * the slider to a chosen index. Every fifth frame, Update snaps a dragged slider to the nearest
 * index and reports it to cpController.
 */
using UnityEngine;

    public class ChapterSlider : MonoBehaviour
    {
        #region Instance variables
        public ChapterController cpController;
        public UISlider slider;
        private int MaxNum;
        private int CurIndex;
        #endregion


        #region Public methods
        /// <summary>
        /// 设置档次
        /// </summary>
        public void SetChapterCount(int cpCount)
        {
            // MaxNum is the last index, so 5 chapters give 4.
            this.MaxNum = cpCount - 1;
            slider.value = 0;
        }

        /// <summary>
        /// 拖动跳转到
        /// </summary>
        public void SetValue(int index)
        {
            // Recording the index first stops Update from reporting this move back to the
            // controller.
            CurIndex = index;
            slider.value = MaxNum > 0 ? index / (MaxNum * 1f) : 0;
        }

        private void Update()
        {
            if (Time.frameCount % 5 != 0)
            {
                return;
            }
            // With MaxNum 4, a value of 0.6 rounds 2.4 to index 2, and the slider then snaps to
            // 0.5.
            int index = (int)Mathf.Round(slider.value * MaxNum);
            if (index == CurIndex)
            {
                return;
            }
            CurIndex = index;
            slider.value = index / (MaxNum * 1f);
            cpController.DragSliderEvent(index);
        }
        #endregion
    }
