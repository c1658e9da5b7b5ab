using UnityEngine;

namespace BattleGenerator.Tutorial
{
    /// <summary>
    /// One step of the tutorial: started by the initializer, updated each frame while it runs, and
    /// finished by StepCompleted, which starts the next step.
    /// </summary>
    public abstract class TutorialStep : MonoBehaviour
    {
        private TutorialInitializer _initializer;
        private bool _running;

        public void StartStep(TutorialInitializer initializer)
        {
            _initializer = initializer;
            _running = true;
            OnStepStart();
        }

        protected abstract void OnStepStart();

        protected abstract void OnStepFinished();

        /// <summary>
        /// Called each frame while the step runs; a step with nothing to watch leaves it as it is.
        /// </summary>
        protected virtual void OnStepUpdate(float deltaTime)
        {
        }

        private void Update()
        {
            if (_running)
            {
                OnStepUpdate(Time.deltaTime);
            }
        }

        /// <summary>
        /// Also reached by name (Invoke("StepCompleted")); a step completes once.
        /// </summary>
        protected void StepCompleted()
        {
            if (!_running)
            {
                return;
            }
            _running = false;
            OnStepFinished();
            _initializer.OnStepCompleted(this);
        }
    }
}
