/*
 * Returns to the main menu with its window stack rebuilt from _preloadedPanels. The stack is
 * cleared and each panel is pushed in array order, so the last element ends on top, and then scene
 * 0 loads.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
namespace BattleGenerator
{
    public class ResultBtnToMainMenu : MonoBehaviour, IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData)
        {
            GladiatorMainMenu.MainMenuManager.WindowPrefubsStack.Clear();
            foreach (var item in _preloadedPanels)
            {
                GladiatorMainMenu.MainMenuManager.WindowPrefubsStack.Push(item);
            }
            SceneManager.LoadScene(0);
        }

        [SerializeField]
        private RectTransform[] _preloadedPanels = new RectTransform[0];
    }
}
