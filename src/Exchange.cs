/*
 * Static fields that keep their values across scene loads: the last chosen picture, the music and
 * effect switches (1 on, 0 off) and the key PanelHome XORs sound bundles with.
 */
using UnityEngine;

public class Exchange {

	public static UnityEngine.GameObject visibleGO;

	public static bool isShowProductIcon;

	public static bool isPlayMovie;

	public static bool isShowAll;

	public static string MapName = "map1";

	public static string CanvasName = "Canvas0";

	public static string CanvasDone = "Canvas0";

	public static int bgSound = 1;

	public static int effectSound = 1;

	public static string all2ToB = "Exchange";

	public static int maxCanvasMap = 22;
}
