/*
 * Checks the Mathfx geometry helpers and ItemData's pixel counts on small hand-made inputs whose
 * answers can be worked out by hand.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The drawing helpers that the pictures' canvases rest on.
/// </summary>
public class RuleTests {
	[Fact]
	public void ItemDataCountsAreaAndPaintWithoutTransparentOrWhite() {
		Texture2D draw = new Texture2D(2, 2);
		ItemData item = new ItemData(new Color[] { new Color(0, 0, 0, 0), new Color(1, 0, 0, 0.1f), Color.white }, new Vector2(0, 0), 1, 3, 1, draw);
		Assert.Equal(2, item.Max);
		draw.SetPixels(new Color[] { new Color(1, 0, 0, 1), Color.white, new Color(0, 0, 0, 0), new Color(0, 0, 1, 0.5f) });
		Assert.Equal(2, item.getCurrent());
		Assert.Equal(2, item.getCurrent());
	}

	[Fact]
	public void NearestPointOnLineAndClampedOnSegment() {
		Vector3 a = new Vector3(0, 0, 0);
		Vector3 b = new Vector3(2, 0, 0);
		// NearestPoint projects onto the whole line, so (3,1) lands at (3,0), past b; the Strict
		// forms clamp the result to the segment's ends.
		Assert.Equal(new Vector3(3, 0, 0), Mathfx.NearestPoint(a, b, new Vector3(3, 1, 0)));
		Assert.Equal(new Vector3(2, 0, 0), Mathfx.NearestPointStrict(a, b, new Vector3(3, 1, 0)));
		Assert.Equal(new Vector3(0, 0, 0), Mathfx.NearestPointStrict(a, b, new Vector3(-1, 1, 0)));
		Assert.Equal(new Vector2(-1, 0), Mathfx.NearestPoint(new Vector2(0, 0), new Vector2(2, 0), new Vector2(-1, 4)));
		Assert.Equal(new Vector2(1, 0), Mathfx.NearestPointStrict(new Vector2(0, 0), new Vector2(2, 0), new Vector2(1, 5)));
		Assert.Equal(new Vector2(0, 0), Mathfx.NearestPointStrict(new Vector2(0, 0), new Vector2(2, 0), new Vector2(-1, 4)));
	}

	[Fact]
	public void GaussFalloffFallsFromCentreToRadius() {
		// Precision 4 rounds both values to four places, so at distance 20 any value under 0.00005
		// passes as 0.
		Assert.Equal(0.9428, Mathfx.GaussFalloff(0, 2), 4);
		Assert.Equal(0.0026, Mathfx.GaussFalloff(2, 2), 4);
		Assert.Equal(0, Mathfx.GaussFalloff(20, 2), 4);
	}
}
