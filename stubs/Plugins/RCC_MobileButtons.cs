// Stand-in for the vehicle-controller asset's touch buttons (not the asset's code): the cars they drive.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    public RCC_CarControllerV3[] carControllers = new RCC_CarControllerV3[1];
}
