namespace AnimationOrTween
{
    /// <summary>
    /// Option to enable the tweened object before the tween starts playing.
    /// </summary>

    public enum EnableCondition
    {
        /// <summary>
        /// DoNothing is 0, the default when no condition is set.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
