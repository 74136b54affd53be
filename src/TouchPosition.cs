/*
 * Nine screen regions: three rows, plus left and right of each.
 */
using UnityEngine;

public enum TouchPosition
{
	Top, Middle, Bottom, TopLeft, TopRight, MiddleLeft, MiddleRight, BottomLeft, BottomRight

};
