using UnityEngine;

namespace DZTimeScale
{
    /// <summary>
    /// A time scale limit that is live while this component is enabled.
    /// </summary>
    public class TimeScaleLimitContainer : MonoBehaviour
    {
        [SerializeField]
        private float _scale = 0.1f;
        private TimeScaleLimit _limit;

        private void OnEnable()
        {
            _limit = new TimeScaleLimit(_scale);
            TimeScaleManager.Add(_limit);
        }

        private void OnDisable()
        {
            TimeScaleManager.Remove(_limit);
            _limit = null;
        }
    }
}
