/*
 * Once, in Awake, rescales GUITexture layouts authored for 1280×720 to the camera's pixel size and
 * copies the new size into any attached GUIAttribute.
 */
using UnityEngine;

public class DeviceDetection : MonoBehaviour
{
    public Camera mainC;
    public GUITexture[] textures;
    /// <summary>
    /// Sizes at 1280×720, matched to textures by index, so it needs at least as many entries.
    /// </summary>
    public Vector2[] size;
    
    void Awake()
    {
        if (mainC == null)
        {
            mainC = Camera.main;
        }

        for (int i = 0; i < textures.Length; i++)
        {
            GUITexture gt = textures[i];
            // On a 1920×1080 camera both factors are 1.5, so an inset x of 100 becomes 150 and a
            // 200×50 size becomes 300×75.
            gt.pixelInset = new Rect(
                (mainC.pixelWidth / 1280f) * gt.pixelInset.x,
                (mainC.pixelHeight / 720f) * gt.pixelInset.y,
                (mainC.pixelWidth / 1280f) * size[i].x,
                (mainC.pixelHeight / 720f) * size[i].y);

            GUIAttribute guiAttr = gt.GetComponent<GUIAttribute>();
            if (guiAttr != null)
            {
                if (gt.name == "characterDiVice" || gt.name == "characterHpVice" || gt.name == "characterImgVice" || gt.name == "characterhpBlackVice" || gt.name == "characterRedHpVice")
                {
                    // These named textures report a size 1/0.6 times their inset, so a width of
                    // 300 gives 500.
                    guiAttr.width = gt.pixelInset.width/0.6f;
                    guiAttr.height = gt.pixelInset.height/0.6f;
                }
                else
                {
                    guiAttr.width = gt.pixelInset.width;
                    guiAttr.height = gt.pixelInset.height;
                }
                
            }
        }

    }
}
