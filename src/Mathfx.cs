/*
 * Static geometry helpers that project a point onto an endless line or a clamped segment in 2D and
 * 3D, plus a smooth distance falloff.
 */
using UnityEngine;

public class Mathfx {
	/// <summary>
	/// 求点到线的最近点，线是无限延伸的
	/// </summary>
	public static Vector3 NearestPoint(Vector3 lineStart, Vector3 lineEnd, Vector3 point) {
		
		Vector3 direction = Vector3.Normalize(lineEnd - lineStart);
		
		// The direction is unit length, so the divisor is 1 and dot is the signed distance along
		// the line; start (0,0), end (2,0) and point (1,3) give dot 1 and result (1,0).
		float dot = Vector3.Dot(point - lineStart, direction) / Vector3.Dot(direction, direction);
		
		return lineStart + dot * direction;

	}


	
	/// <summary>
	/// 求点到线的最近点，线是无限延伸的
	/// </summary>
	public static Vector2 NearestPoint(Vector2 lineStart, Vector2 lineEnd, Vector2 point) {
		
		Vector2 direction = Normalize(lineEnd - lineStart);
		
		float dot = Vector2.Dot(point - lineStart, direction) / Vector2.Dot(direction, direction);
		
		return lineStart + dot * direction;

	}



	
	/// <summary>
	/// 求点到线的最近点，线是有限长度的
	/// </summary>
	public static Vector3 NearestPointStrict(Vector3 lineStart, Vector3 lineEnd, Vector3 point) {
		
		Vector3 line = lineEnd - lineStart;
		
		Vector3 direction = Vector3.Normalize(line);
		
		float dot = Vector3.Dot(point - lineStart, direction) / Vector3.Dot(direction, direction);
		
		// Clamping to [0, length] keeps the result on the segment: point (5,1) against (0,0)-(2,0)
		// gives dot 5, which is clamped to 2, so the result is (2,0).
		return lineStart + Mathf.Clamp(dot, 0f, Vector3.Magnitude(line)) * direction;

	}


	
	
	/// <summary>
	/// 求点到线的最近点，线是有限长度的
	/// </summary>
	public static Vector2 NearestPointStrict(Vector2 lineStart, Vector2 lineEnd, Vector2 point) {
		
		Vector2 line = lineEnd - lineStart;
		
		Vector2 direction = Normalize(line);
		
		float dot = Vector2.Dot(point - lineStart, direction) / Vector2.Dot(direction, direction);
		
		return lineStart + Mathf.Clamp(dot, 0f, line.magnitude) * direction;

	}

	
	/// <summary>
	/// A zero-length input divides 0 by 0 and gives NaN components.
	/// </summary>
	public static Vector2 Normalize(Vector2 p) {
		float s = p.magnitude;
		return p / s;
	}

	
	public static float GaussFalloff(float distance, float inRadius) {
		
		// Returns 360 raised to -(distance/inRadius)^2.5 - 0.01, clamped to [0,1]: about 0.943 at
		// distance 0 and about 0.0026 when distance equals inRadius.
		return Mathf.Clamp01(Mathf.Pow(360, -Mathf.Pow(distance / inRadius, 2.5f) - 0.01f));

	}

}
