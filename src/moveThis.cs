/*
 * Moves the object each frame by its per-axis speeds, in units per second along its local axes.
 */
using UnityEngine;

public class moveThis : MonoBehaviour
{

    public float translationSpeedX = 0f;
    public float translationSpeedZ = 0f;
    public float translationSpeedY = 1f;

    public void Update()
    {
        transform.Translate(new Vector3(translationSpeedX, translationSpeedY, translationSpeedZ) * Time.deltaTime);
    }
}
