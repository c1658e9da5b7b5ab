/*
 * Tracks whether an InAppsManager is enabled through its static start and end events. Only when
 * none is open does it spawn a checker prefab and grant the product through the manager.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppsGoldChecker : MonoBehaviour
{
    [SerializeField] private Transform _prefub;
    private bool _isOpened = false;

    private void Start()
    {
        InAppsManager.OnStartManager += OnShow;
        InAppsManager.OnEndManager += OnClose;
    }

    private void OnDestroy()
    {
        InAppsManager.OnStartManager -= OnShow;
        InAppsManager.OnEndManager -= OnClose;
    }
    private void OnShow()
    {
        _isOpened = true;
    }
    private void OnClose()
    {
        _isOpened = false;
    }

    /// <summary>
    /// Эмулятор панели чекера покупки.
    /// </summary>
    public void SpawnIapWindow(Product product)
    {
        // While a manager is enabled, nothing is spawned or granted.
        if (_isOpened == false)
        {
            Instantiate(_prefub);
            InAppsManager.Instance.OnCompletePurchased(product);
        }
    }
}
