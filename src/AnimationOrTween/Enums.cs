namespace AnimationOrTween
{
/// <summary>
/// Play direction.
/// </summary>

public enum Direction
{
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

/// <summary>
/// Possible actions regarding the enabling condition.
/// </summary>

public enum EnableCondition
{
	DoNothing = 0,
	EnableThenPlay = 1,
}

/// <summary>
/// Possible actions regarding the disabling condition.
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// Nonzero values equal the matching Direction, so they can be compared by number.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}
}
