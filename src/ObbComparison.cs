/*
 * Orders Vuforia word results in reading order by the centers of their bounding boxes: two words
 * on one line compare by x, otherwise by y.
 */
using UnityEngine;
using System.Collections.Generic;
using Vuforia;

public class ObbComparison: Comparer<WordResult>
{
	public override int Compare (WordResult x, WordResult y)
	{
		var xBox = x.Obb;
		var yBox = y.Obb;
		
		// Example: centers at y 5 and 6, with a half-extent of 3 on y's box, give midpoint 5.5,
		// inside 3 to 9, so x decides.
		var midpoint = (xBox.Center + yBox.Center) * 0.5f;
		
		var yMax = yBox.Center + yBox.HalfExtents;
		var yMin = yBox.Center - yBox.HalfExtents;
		
		// Same line split into left and right
		if (midpoint.y < yMax.y && midpoint.y > yMin.y)
			return CompareX (xBox, yBox);
		
		return CompareY (xBox, yBox);
	}
	
	private static int CompareX(OrientedBoundingBox box1, OrientedBoundingBox box2)
	{
		return box1.Center.x.CompareTo(box2.Center.x);
	}
	
	private static int CompareY(OrientedBoundingBox box1, OrientedBoundingBox box2)
	{
		return box1.Center.y.CompareTo(box2.Center.y);
	}
}
