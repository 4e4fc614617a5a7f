/*
 * One node of a singly linked path of positions.
 */
using UnityEngine ;

public class Point {
	public Vector3 position ;
	/// <summary>
	/// Null marks the end of the path; RepositionBodyParts stops there.
	/// </summary>
	public Point nextPoint ;

	public Point()
	{
	}
}
