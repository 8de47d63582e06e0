/*
 * Plays the frames loaded from the Hurt2 resources folder as a flipbook on this object's material,
 * one every 0.03 seconds, then returns itself to the Container pool.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyHurtEffect : MonoBehaviour 
{

    private Object[] textures;

    private int index = 0;
    private float curTime = 0f;
    private float changeTime;

    private Texture2D texture;

    void Start()
    {
        textures = Resources.LoadAll("Hurt2");
        transform.localScale = new Vector3(4.0f, 4.0f, 1.0f);
        index = 0;
        changeTime = 0.03f;
        curTime = 0f;
    }

    void Update()
    {
        curTime += Time.deltaTime;
        if (curTime >= changeTime)
        {
            // Resetting index lets a pooled copy replay; curTime is left past changeTime, so on
            // reuse the first frame shows at once.
            if (index >= textures.Length)
            {
                PoolManager.Pools["Container"].Despawn(transform);
                index = 0;
            }
            else
            {
                texture = (Texture2D)textures[index];
                renderer.material.mainTexture = texture;
                index++;
                curTime = 0f;
            }
        }
    }
}
