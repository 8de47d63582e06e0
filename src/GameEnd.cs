/*
 * Shows a biography popup for the general stored in Globe.Pass60GeneralID. Show plays a sound,
 * activates the object and fills the title, description and body image. The close button handler
 * registered in Start hides the popup again.
 */
using UnityEngine;

    /// <summary>
    /// 主武将传记
    /// </summary>
    public class GameEnd : MonoBehaviour
    {
        public UILabel txtTitle;
        public UILabel txtDesc;
        public UISprite spriteImg;
        public GameObject btnClose;
        void Start()
        {
            // Assigning onClick replaces any handler already on the button instead of adding to
            // it.
            UIEventListener.Get(btnClose).onClick = OnCloseClick;
        }

        public void Show()
        {
            GameController.GetMusic().PlayLayerSound(SoundLayerIndexEnum.Info,2);
            base.gameObject.SetActive(true);
            // Only IDs 0, 1, 3, 5 and 6 have text here; any other ID keeps the title and
            // description from before.
            if (Globe.Pass60GeneralID == 0)
            {
                txtTitle.text = TextManager.GetText(200314);
                txtDesc.text = TextManager.GetText(200315);
            }else if (Globe.Pass60GeneralID == 1)
            {
                txtTitle.text = TextManager.GetText(200310);
                txtDesc.text = TextManager.GetText(200311);
            }else if (Globe.Pass60GeneralID == 3)
            {
                txtTitle.text = TextManager.GetText(200312);
                txtDesc.text = TextManager.GetText(200313);
            }
            else if(Globe.Pass60GeneralID == 5)
            {
                txtTitle.text = TextManager.GetText(200316);
                txtDesc.text = TextManager.GetText(200317);
            }else if (Globe.Pass60GeneralID == 6)
            {
                txtTitle.text = TextManager.GetText(200318);
                txtDesc.text = TextManager.GetText(200319);
            }
            // The body image is set for every ID, from the asset GeneralManager returns for that
            // ID.
            var model = GeneralManager.GetGeneralAssset(Globe.Pass60GeneralID);
            spriteImg.spriteName = model.bodyImg;
        }

        public void OnCloseClick(GameObject obj)
        {
            this.gameObject.SetActive(false);
        }
    }
