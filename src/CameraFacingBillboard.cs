/*
 * Each frame after movement, turns this object to face the main camera.
 */
using UnityEngine;



public class CameraFacingBillboard : MonoBehaviour
{

    void LateUpdate()
    {
        transform.LookAt(Camera.main.transform, transform.up);
    }
}
