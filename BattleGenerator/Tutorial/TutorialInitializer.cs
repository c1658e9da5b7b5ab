using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace BattleGenerator.Tutorial
{
    /// <summary>
    /// Runs the tutorial's steps one after another and holds the controls they reveal.
    /// </summary>
    public class TutorialInitializer : MonoBehaviour
    {
        public Button AttackButton;
        public Joystick BlockJoystick;
        [SerializeField]
        private TutorialStep[] _steps = new TutorialStep[0];
        private int _currentStep = -1;

        private void Start()
        {
            // A battle left through the pause menu is no longer current: the pause button here leads to the menu.
            StaticBattleGenerator.CurrentBattleParams = null;
            // The steps show these controls when they ask for them.
            AttackButton.gameObject.SetActive(false);
            BlockJoystick.gameObject.SetActive(false);
            StartNextStep();
        }

        public void OnStepCompleted(TutorialStep step)
        {
            if (_currentStep < _steps.Length && _steps[_currentStep] == step)
            {
                StartNextStep();
            }
        }

        private void StartNextStep()
        {
            _currentStep++;
            if (_currentStep < _steps.Length)
            {
                _steps[_currentStep].StartStep(this);
            }
            else
            {
                Debug.Log("Tutorial completed");
            }
        }
    }
}
