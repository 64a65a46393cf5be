/// <summary>
/// Text anchor points: nine upper, middle and lower positions plus three baseline alignments.
/// </summary>
public enum TextfxTextAnchor
{
	UpperLeft,
	UpperCenter,
	UpperRight,
	MiddleLeft,
	MiddleCenter,
	MiddleRight,
	LowerLeft,
	LowerCenter,
	LowerRight,
	BaselineCenter,
	BaselineLeft,
	BaselineRight
}
