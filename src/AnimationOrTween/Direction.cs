namespace AnimationOrTween
{
    /// <summary>
    /// Tweening direction.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// Signed so that Reverse and Forward are negatives of each other, with Toggle at 0.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
