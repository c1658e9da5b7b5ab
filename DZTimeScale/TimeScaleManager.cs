using System.Collections.Generic;
using UnityEngine;

namespace DZTimeScale
{
    /// <summary>
    /// Keeps the live limits; Time.timeScale is the lowest of them, 1 with none.
    /// </summary>
    public static class TimeScaleManager
    {
        private static readonly List<TimeScaleLimit> _limits = new List<TimeScaleLimit>();

        public static void Add(TimeScaleLimit limit)
        {
            if (limit != null && !_limits.Contains(limit))
            {
                _limits.Add(limit);
                Apply();
            }
        }

        public static void Remove(TimeScaleLimit limit)
        {
            // Null or an unknown limit changes nothing.
            if (_limits.Remove(limit))
            {
                Apply();
            }
        }

        private static void Apply()
        {
            float scale = 1f;
            foreach (TimeScaleLimit limit in _limits)
            {
                scale = Mathf.Min(scale, limit.Scale);
            }
            Time.timeScale = scale;
        }
    }
}
