/// <summary>
/// Item display options: fade timing around collisions, visual effect, placement and random-move
/// axes.
/// </summary>
public enum FadeInOutStatus
{
	In,
	Out,
	InOut,
	In_OutAfterCollision,
	InAfterCollision,
	OutAfterCollision,
	InOutAfterCollision
}

public enum ItemEffect
{
	Pulsing,
	Fade,
	None
}

public enum Position
{
	Middle,
	Bottom,
	Bottom02
}

public enum RandomMoveCoordinates
{
	None,
	XY,
	XZ,
	YZ,
	XYZ
}
