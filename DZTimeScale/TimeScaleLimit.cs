namespace DZTimeScale
{
    /// <summary>
    /// A cap on the game's time scale while it is added to the TimeScaleManager.
    /// </summary>
    public class TimeScaleLimit
    {
        public TimeScaleLimit(float scale)
        {
            Scale = scale;
        }

        public float Scale { get; }
    }
}
