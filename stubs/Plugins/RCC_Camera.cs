// Stand-in for the vehicle-controller asset's camera (not the asset's code): it sits behind, in or
// above playerCar by mode and follows it in LateUpdate.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, TOP }

    public Transform playerCar;
    public CameraMode cameraMode = CameraMode.TPS;
    public float TPSHeight = 2, TPSDistance = 6;

    public void ResetCamera()
    {
        if (!playerCar) return;
        if (cameraMode == CameraMode.TPS)
            transform.position = playerCar.position + Vector3.up * TPSHeight - playerCar.forward * TPSDistance;
        else if (cameraMode == CameraMode.FPS)
            transform.position = playerCar.position + Vector3.up * 1.5f;
        else
            transform.position = playerCar.position + Vector3.up * 30;
        transform.LookAt(cameraMode == CameraMode.FPS ? playerCar.position + playerCar.forward * 10 : playerCar.position);
    }

    void LateUpdate()
    {
        ResetCamera();
    }
}
