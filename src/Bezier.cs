using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A smooth curve through every point (Catmull-Rom). With closeLine the last point joins the first.
/// </summary>
public class Bezier
{
    private Vector3[] points;
    private bool closeLine;
    // Each span between two points is walked in this many straight steps.
    private const int countStepsInSpan = 20;

    public Bezier(Vector3[] points, bool closeLine)
    {
        this.points = points;
        this.closeLine = closeLine;
    }

    /// <summary>
    /// Points along the curve, spacing units of length apart, starting at the first point. The
    /// rest of the curve shorter than spacing gets no point.
    /// </summary>
    public Vector3[] GetSmoothingPoints(float spacing)
    {
        List<Vector3> result = new List<Vector3>();
        result.Add(points[0]);

        int countSpans = closeLine ? points.Length : points.Length - 1;
        Vector3 previous = points[0];
        float passed = 0;
        for (int i = 0; i < countSpans; i++)
        {
            Vector3 p0 = GetPoint(i - 1);
            Vector3 p1 = GetPoint(i);
            Vector3 p2 = GetPoint(i + 1);
            Vector3 p3 = GetPoint(i + 2);
            for (int j = 1; j <= countStepsInSpan; j++)
            {
                Vector3 current = CatmullRom(p0, p1, p2, p3, (float)j / countStepsInSpan);
                float step = Vector3.Distance(previous, current);
                while (passed + step >= spacing)
                {
                    previous = Vector3.Lerp(previous, current, (spacing - passed) / step);
                    result.Add(previous);
                    step = Vector3.Distance(previous, current);
                    passed = 0;
                }
                passed += step;
                previous = current;
            }
        }
        return result.ToArray();
    }

    // Ends of an open line repeat the end point; a closed line wraps around.
    private Vector3 GetPoint(int index)
    {
        if (closeLine)
        {
            return points[(index % points.Length + points.Length) % points.Length];
        }
        return points[Mathf.Clamp(index, 0, points.Length - 1)];
    }

    private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t * t + (3 * p1 - p0 - 3 * p2 + p3) * t * t * t);
    }
}
