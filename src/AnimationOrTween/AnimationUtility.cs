namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the tweener after it's finished playing its animation.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values mirror Direction: 1 for forward and -1 for reverse, so a direction compares to
		/// them directly.
		/// </summary>
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	}

	/// <summary>
	/// What if the tweener is disabled when you activate it?
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// Direction to play the animation in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle is 0, the value of an unset field.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
