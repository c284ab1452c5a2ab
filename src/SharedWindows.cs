/*
 * Static fields sharing window and arrow objects across scripts.
 */
using UnityEngine;

public static class SharedWindows {
public static GameObject wndCong1;
public static GameObject wndCong2;
public static GameObject wndSorry;
public static GameObject IcoArrow;
}
