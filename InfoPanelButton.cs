/*
 * Spawns the info panel prefab as a child of the scene object named mainWindow, looked up by name
 * on each call.
 */
using UnityEngine;

/// <summary>
/// Панель информации.
/// </summary>
public class InfoPanelButton : MonoBehaviour
{
    [SerializeField] private GameObject _infoPanelPrefab;

    public void ShowInfoPanel()
    {
        Transform mainWindow = GameObject.Find("mainWindow").transform;
        Instantiate(_infoPanelPrefab, mainWindow);
    }
}
