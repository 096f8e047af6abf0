/*
 * Turns a list of points into consecutive overlapping triples, held in drawingPoints0 and read
 * back through GetDrawingPoints0, with no curve evaluation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BezierPath
{
	//control points
	private List<Vector3> controlPoints;
	
	public void SetControlPoints(List<Vector3> cp)
	{this.controlPoints=cp;}
	
	//control points with mirroring feature
	private List<Vector3> controlPointsMirror;
	
	//drawing points
	private List<Vector3> drawingPoints0 = new List<Vector3>();
	private List<Vector3> drawingPoints1 = new List<Vector3>();
	private List<Vector3> drawingPoints2 = new List<Vector3>(); //with mirroring
	
	public List<Vector3> GetDrawingPoints0()
	{return drawingPoints0;}
	
	/// <summary>
	/// With 3 points A, B, C and step 1: i=0 adds A, B, C; i=1 equals Count-2 and adds B, A, B;
	/// fewer than 2 points leave the lists empty.
	/// </summary>
	public void Interpolate (List<Vector3> points,float step)
	{
		// Results from any earlier call are cleared first, so each call replaces the output.
		drawingPoints0.Clear();
		drawingPoints1.Clear();
		drawingPoints2.Clear();
		
		if (points.Count < 2)
			return;
		
		for (float i = 0f; i < points.Count - 1; i += step) {
			
			if (i == points.Count - 2) {
				this.drawingPoints0.AddRange(this.GetSegmentDrawingPoints0(points [(int)i], points [0], points [1]));
			}
			
			if (i < points.Count - 2) {
				this.drawingPoints0.AddRange(this.GetSegmentDrawingPoints0(points [(int)i], points [(int)i + 1], points [(int)i + 2]));
			}
		}
	}
	
	List<Vector3> GetSegmentDrawingPoints0(Vector3 p0,Vector3 p1,Vector3 p2)
	{
		List<Vector3> segmentPoints = new List<Vector3>();
		segmentPoints.Add (p0); segmentPoints.Add (p1); segmentPoints.Add (p2); 
		return segmentPoints;
	}
}
