/*
 * Loads the scene at build index 0 when the pointer is released over this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
namespace BattleGenerator
{
    public class ResultBtnNext : MonoBehaviour, IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData)
        {
            SceneManager.LoadScene(0);
        }
    }
}
