/*
 * Wraps one secondary canvas: its original pixel data, a point, a scale, its size, its texture and
 * two pixel counts. The constructor counts the original pixels whose alpha is not exactly 0 into
 * Max. getCurrent recounts the texture's pixels that are neither fully transparent nor exactly
 * white into Current, so the two counts can be compared.
 */
using UnityEngine;

public class ItemData {

	private Color[] check;					// 副canvas本来的数据

	private Vector2 p3;						// 该小圆坐标
	
	private int checkWidth;					// 副canvas宽度

	private int checkHeight;				// 副canvas高度

	private float scale = 1f;

	private Texture2D baseDraw;				// 副canvas的Texture2D

	private long max = 0;					// 副canvas非透明部分面积

	private long current = 0;				// 副canvas填充面积

	public ItemData(Color[] p_check, Vector2 p_p3, float p_scale, int p_checkWidth, int p_checkHeight, Texture2D p_baseDraw) {
		this.check = p_check;
		
		this.p3 = p_p3;
		
		this.scale = p_scale;
		
		this.checkWidth = p_checkWidth;
		
		this.checkHeight = p_checkHeight;
		
		this.baseDraw = p_baseDraw;
		
		// For example, four pixels with alphas 1, 0, 0.5 and 1 give Max = 3; only an alpha of
		// exactly 0 is skipped.
		for(long i = 1; i <= p_check.LongLength; i++) {
			if(!p_check[i-1].a.Equals(0)) {
				
				max ++;
				
			}
			
		}
	}
	
	public void Dispose() {
		this.check = null;
		
		this.baseDraw = null;
	}
	
	public Color[] Check {
		
		get { return check; }
		
	}
	
	public Vector2 P3 {
		
		get { return p3; }
		
	}
	
	public float SCALE {
		
		get { return scale; }
		
	}
	
	public int CheckWidth {
		
		get { return checkWidth; }
		
	}
	
	public int CheckHeight {
		
		get { return checkHeight; }
		
	}
	
	public Texture2D BaseDraw {
		
		get { return baseDraw; }
		
	}
	
	public long Max {
		
		get { return max; }
		
	}
	
	public long Current {
		
		get { return current; }
		
		set { this.current = value; }
		
	}
	
	/// <summary>
	/// Reads every pixel of the texture on each call and resets Current first, so a value set
	/// through the Current setter is overwritten.
	/// </summary>
	public long getCurrent() {
		
		current = 0;
		
		Color[] c = baseDraw.GetPixels();
		
		for(long i = 1; i <= c.LongLength; i++) {
			if(!c[i-1].a.Equals(0) && !c[i-1].Equals(Color.white)) {
				
				current ++;
				
			}
			
		}
		
		return current;
	}
	
}
