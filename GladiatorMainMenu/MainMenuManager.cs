/*
 * Shows one window at a time inside a container by instantiating prefabs, and keeps a static stack
 * of opened prefabs so the back button can return to earlier windows and a reloaded scene reopens
 * the last one. A null prefab, or going back with fewer than two entries, shows the default
 * window, clears the stack, hides back and shows settings. Buttons reach the manager through Inst,
 * which Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GladiatorMainMenu
{
    public class MainMenuManager : MonoBehaviour
    {
        /// <summary>
        /// Static so it outlives the scene; holds prefabs, not instances, with the current window
        /// on top.
        /// </summary>
        private static Stack<RectTransform> _windowPrefubsStack = new Stack<RectTransform>();

        [SerializeField]
        private RectTransform _defaultWindow;
        [SerializeField]
        private RectTransform _containerForWindow;
        [SerializeField]
        private GameObject _backButton;
        [SerializeField]
        private GameObject _settingButton;

        [SerializeField]
        private Text _titleText;

        private RectTransform _activeWindow;

        private static MainMenuManager _inst;

        public static Stack<RectTransform> WindowPrefubsStack
        {
            get { return _windowPrefubsStack; }
        }
        public static MainMenuManager Inst
        {
            get { return _inst; }
        }

        private void Awake()
        {
            _inst = this;
            _backButton.GetComponent<Button>().onClick.AddListener(ShowPrevWindow);
        }

        void Start()
        {
            if (_windowPrefubsStack.Count > 0)
            {
                // ShowWindow pushes the popped prefab back, so the stack keeps its size.
                ShowWindow(_windowPrefubsStack.Pop());
            }
            else
            {
                ShowWindow(null);
            }
        }

        void Update()
        {

        }

        private void ShowPrevWindow()
        {
            // With zero or one entry there is no earlier window, so back returns to the default
            // one.
            if (_windowPrefubsStack.Count < 2)
            {
                PlacePrefabToWindowContainer(_defaultWindow);
                _windowPrefubsStack.Clear();
                _backButton.SetActive(false);
                _settingButton.SetActive(true);
                return;
            }

            // The current prefab is dropped and the one below is shown but stays on the stack as
            // the new top, e.g. [A,B] pops B, shows A, count 1.
            _windowPrefubsStack.Pop();
            PlacePrefabToWindowContainer(_windowPrefubsStack.Peek());

            if (_windowPrefubsStack.Count == 0)
            {
                _windowPrefubsStack.Clear();
                _backButton.SetActive(false);
                _settingButton.SetActive(true);
            }
        }

        public void ShowWindow(RectTransform prefub)
        {
            if (prefub == null)
            {
                PlacePrefabToWindowContainer(_defaultWindow);
                _windowPrefubsStack.Clear();
                _backButton.SetActive(false);
                _settingButton.SetActive(true);
                return;
            }
            PlacePrefabToWindowContainer(prefub);
            _windowPrefubsStack.Push(prefub);

            _backButton.SetActive(true);
            _settingButton.SetActive(false);
        }

        private void PlacePrefabToWindowContainer(RectTransform prefub)
        {
            if (_activeWindow != null)
            {
                // Only one window instance lives at a time; the old one is destroyed before the
                // new one is created.
                Destroy(_activeWindow.gameObject);
            }

            _activeWindow = Instantiate(prefub, _containerForWindow, false);
            if (_titleText != null)
            {
                // The prefab's name is used as the localization key for the title.
                _titleText.text = XLocalization.Get(prefub.name);
            }
        }
    }
}
