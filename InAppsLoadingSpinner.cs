/*
 * Shows and rotates a spinner while a purchase is in progress, and hides it when InAppsManager
 * raises OnEndPurchase. Start needs InAppsManager.Instance to be set already, which the manager
 * does in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InAppsLoadingSpinner : MonoBehaviour
{
    [SerializeField] private Transform _spinner;
    private Coroutine _spinCoroutine;

    private void Start()
    {
        InAppsManager.Instance.OnEndPurchase += EndSpin;
    }
    private void OnDestroy()
    {
        InAppsManager.Instance.OnEndPurchase -= EndSpin;
    }

    /// <summary>
    /// Поиск данных о текущей покупке.
    /// </summary>
    public void StartSpin()
    {
        _spinner.gameObject.SetActive(true);
        // Stopping any running coroutine keeps a repeated StartSpin from stacking two rotations.
        if (_spinCoroutine != null)
        {
            StopCoroutine(_spinCoroutine);
        }
        _spinCoroutine = StartCoroutine(Spin());
    }
    /// <summary>
    /// Покупка завершена.
    /// </summary>
    public void EndSpin()
    {
        if (_spinCoroutine != null)
        {
            StopCoroutine(_spinCoroutine);
            _spinCoroutine = null;
        }
        _spinner.gameObject.SetActive(false);
    }
    private IEnumerator Spin()
    {
        while (true)
        {
            // Turns 30 degrees every 0.1 s, about 300 degrees per second, in discrete steps.
            _spinner.Rotate(Vector3.back, 30);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
