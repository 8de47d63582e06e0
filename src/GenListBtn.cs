/*
 * On press-down, plays a click sound through the object tagged AudioManager and asks the general
 * controller to load the next centred general in this button's direction.
 */
using UnityEngine;

public class GenListBtn : MonoBehaviour
{
    public int direction = 0;
    public GeneraController genController;

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            LevelMusicManager lmm = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<LevelMusicManager>();
            lmm.PlayLayerSound(SoundLayerIndexEnum.Clicked, 2);

            genController.LoadNextCenterGen(direction);
        }
    }
}
