namespace AnimationOrTween
{
    /// <summary>
    /// Option to disable the tweened object after the tween has finished playing.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// Mirrors Direction: -1 pairs with Reverse and 1 with Forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
