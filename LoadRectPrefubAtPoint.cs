/*
 * Creates a copy of the prefab as a child at this object's position and rotation each time it is
 * enabled, and destroys that copy when it is disabled.
 */
using UnityEngine;

public class LoadRectPrefubAtPoint : MonoBehaviour
{

    [SerializeField]
    RectTransform _prefub;
    
    private Transform _inst;

    private void OnEnable()
    {
        _inst = Instantiate(_prefub, transform.position, transform.rotation, transform);
    }

    private void OnDisable()
    {
        Destroy(_inst.gameObject);
    }
}
