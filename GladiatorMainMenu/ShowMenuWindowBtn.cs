/*
 * Opens its configured window prefab through MainMenuManager.Inst when clicked, so a manager must
 * have run Awake by then.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GladiatorMainMenu
{
    public class ShowMenuWindowBtn : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _windowPrefub;

        void Start()
        {
            GetComponent<Button>().onClick.AddListener(Show);
        }

        private void Show()
        {
            MainMenuManager.Inst.ShowWindow(_windowPrefub);
        }

        void Update()
        {

        }
    }
}
