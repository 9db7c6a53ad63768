/*
 * Holds shared colours as 0–255 channel values divided by 255; ItemColor's 85, 17, 0 matches the
 * #551100 tag used in item descriptions.
 */
using UnityEngine;

public static class ZColor
{
    public static Color TextWhite = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
    public static Color RoomColor = new Color(255f / 255f, 255f / 255f, 255f / 255f);

    public static Color ItemColor = new Color(85f / 255f, 17f / 255f, 0f / 255f);
    
    public static Color TextSemiTransparentWhite = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.25f);
    
    public static float FG = 0.9f;
    public static float BG = 0.1f;
}
