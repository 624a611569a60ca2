using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Catmull-Rom curve through the SplineNode children, in child order. The parameter 0..1 runs
/// from the first node to the last, spread by the distance between nodes.
/// </summary>
public class Spline : MonoBehaviour
{
	public Vector3 GetPositionOnSpline(float param)
	{
		return PositionOn(Nodes(), param);
	}

	public Quaternion GetOrientationOnSpline(float param)
	{
		SplineNode[] n = Nodes();
		if (n.Length == 0)
			return transform.rotation;
		float u;
		int i = Segment(n, param, out u);
		return Quaternion.Slerp(n[i].Rotation, n[Mathf.Min(i + 1, n.Length - 1)].Rotation, u);
	}

	public float GetCustomValueOnSpline(float param)
	{
		SplineNode[] n = Nodes();
		if (n.Length == 0)
			return 0;
		float u;
		int i = Segment(n, param, out u);
		return Mathf.Lerp(n[i].customValue, n[Mathf.Min(i + 1, n.Length - 1)].customValue, u);
	}

	// Samples start..end every step, keeps the nearest, then looks again around it with a step a
	// fifth as long, iterations times.
	public float GetClosestPointParam(Vector3 point, int iterations, float start, float end, float step)
	{
		SplineNode[] n = Nodes();
		float min = start, max = end, best = start;
		for (int it = 0; it < iterations && step > 0; it++) {
			float bestDist = float.MaxValue;
			int count = (int)System.Math.Ceiling((end - start) / step);
			for (int k = 0; k <= count; k++) {
				float t = Mathf.Min(start + k * step, end);
				float d = (PositionOn(n, t) - point).sqrMagnitude;
				if (d < bestDist) {
					bestDist = d;
					best = t;
				}
			}
			start = Mathf.Max(best - step, min);
			end = Mathf.Min(best + step, max);
			step *= 0.2f;
		}
		return best;
	}

	// The node children in order, with their place and segment length filled in.
	SplineNode[] Nodes()
	{
		List<SplineNode> list = new List<SplineNode>();
		foreach (Transform child in transform) {
			SplineNode node = child.GetComponent<SplineNode>();
			if (node != null)
				list.Add(node);
		}
		double total = 0;
		for (int i = 0; i < list.Count; i++) {
			list[i].spline = this;
			list[i].length = i + 1 < list.Count ? Vector3.Distance(list[i].Position, list[i + 1].Position) : 0;
			list[i].posInSpline = total;
			total += list[i].length;
		}
		if (total > 0)
			foreach (SplineNode node in list)
				node.posInSpline /= total;
		return list.ToArray();
	}

	// Index of the segment holding param and the 0..1 place inside it.
	int Segment(SplineNode[] n, float param, out float u)
	{
		param = Mathf.Clamp(param, 0, 1);
		int i = 0;
		while (i < n.Length - 2 && param > n[i + 1].PosInSpline)
			i++;
		float span = i + 1 < n.Length ? n[i + 1].PosInSpline - n[i].PosInSpline : 0;
		u = span > 0 ? Mathf.Clamp((param - n[i].PosInSpline) / span, 0, 1) : 0;
		return i;
	}

	Vector3 PositionOn(SplineNode[] n, float param)
	{
		if (n.Length == 0)
			return transform.position;
		float u;
		int i = Segment(n, param, out u);
		Vector3 p0 = n[Mathf.Max(i - 1, 0)].Position, p1 = n[i].Position;
		Vector3 p2 = n[Mathf.Min(i + 1, n.Length - 1)].Position, p3 = n[Mathf.Min(i + 2, n.Length - 1)].Position;
		return ((p1 * 2f) + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (u * u) + (p1 * 3f - p0 - p2 * 3f + p3) * (u * u * u)) * 0.5f;
	}
}
