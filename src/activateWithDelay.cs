/*
 * Counts elapsed frame time and, once it passes delay seconds, activates the target object again
 * on every later frame.
 */
using UnityEngine;

public class activateWithDelay : MonoBehaviour
{

    public GameObject activateThis;
    float delayTime = 0;
    public float delay = 2;

    public void Update()
    {

        delayTime += Time.deltaTime;
        if (delayTime > delay)
        {
            activateThis.gameObject.SetActive(true);
        }
    }
}
