using UnityEngine;

/// <summary>
/// Moves the menu camera between the start view and the character stats view.
/// </summary>
public class ArmoryMenuCameraController : MonoBehaviour
{
    [SerializeField]
    private Transform _startViewPoint;
    [SerializeField]
    private Transform _statsViewPoint;

    public static ArmoryMenuCameraController Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void OnCharStatMenu()
    {
        MoveTo(_statsViewPoint);
    }

    public void OnStartCamera()
    {
        MoveTo(_startViewPoint);
    }

    private void MoveTo(Transform point)
    {
        // Called from other objects' OnDestroy, when the scene is unloading this camera may be gone.
        if (this == null || point == null)
        {
            return;
        }
        transform.position = point.position;
        transform.rotation = point.rotation;
    }
}
