/*
 * Shakes the main camera along one axis with a sine wave whose amplitude shrinks after every full
 * cycle. Shake resets the camera to its rest position, copies its arguments into the fields and
 * starts CameraShakes. The coroutine reads the shake count and starting distance once, and reads
 * the speed, axis and decay every frame.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{

    public float startingShakeDistance = 0.8f;
    public float decreasePercentage = 0.5f;
    public float shakeSpeed = 50;
    public int numberOfShakes = 5;

    Vector3 position;
    bool horizontal = false;

    public void Shake(float pstartingShakeDistance = 0.8f, float pdecreasePercentage = 0.5f, float pshakeSpeed = 50, int pnumberOfShakes = 5, bool phorizontal = true)
    {
        Camera.main.transform.localPosition = new Vector3(0, 0, -10);
        
        startingShakeDistance = pstartingShakeDistance;
        decreasePercentage = pdecreasePercentage;
        shakeSpeed = pshakeSpeed;
        numberOfShakes = pnumberOfShakes;
        horizontal = phorizontal;
        StartCoroutine(CameraShakes());

    }

    IEnumerator CameraShakes()
    {
        if (Camera.main == null)
        {
            yield break;
        }

        float hitTime = Time.time;
        Vector3 originalposition = Camera.main.transform.localPosition;
        position = originalposition;
        int shakes = numberOfShakes;
        float shakeDistance = startingShakeDistance;
        // This runs numberOfShakes + 1 cycles; with the defaults the amplitude goes 0.8, 0.4, 0.2
        // and so on for 6 cycles.
        while (shakes >= 0)
        {
            if (Camera.main == null)
            {
                yield break;
            }

            float timer = (Time.time - hitTime) * shakeSpeed;
            position = originalposition;
            if (horizontal)
            {
                position.x -= Mathf.Sin(timer) * shakeDistance;
            }
            else
            {
                position.y -= Mathf.Sin(timer) * shakeDistance;
            }
            Camera.main.transform.localPosition = position;
            // One cycle lasts 2π/shakeSpeed seconds, about 0.126 s at speed 50.
            if (timer >= Mathf.PI * 2)
            {
                hitTime = Time.time;
                shakeDistance *= decreasePercentage;
                shakes--;
            }
            yield return null;
        }
        Camera.main.transform.localPosition = originalposition;
    }
}
