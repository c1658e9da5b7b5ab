/*
 * Closes the info panel by destroying it on any primary mouse button press.
 */
using UnityEngine;

public class InfoPanelBase : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Destroy(gameObject);
        }
    }
}
