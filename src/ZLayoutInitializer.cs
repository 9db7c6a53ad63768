/*
 * Computes the table layout once, on first use, as static numbers: column edges, row centres, the
 * camera centre and label positions on a grid of card-sized cells centred on the origin. The
 * static constructor passes cell indices through GetPos, then takes half-card offsets or midpoints
 * from the results.
 */
using UnityEngine;

public static class ZLayoutInitializer
{
    [Header("Data")]
    public static float PosXMostLeft;
    public static float PosXShopItemsLeft;
    public static float PosXShopItemsRight;
    public static float PosXShopRoomsLeft;
    public static float PosXShopRoomsRight;
    public static float PosXDeckLeft;
    public static float PosXMostRight;

    public static float PosYRow0;
    public static float PosYRow1;
    public static float PosYRow2;
    public static float PosYRow3;
    public static float PosYMostBottom;

    public static float CamPosX;
    public static float BirdEyePosY;
    public static float FullDeckPosY;

    public static Vector2 YourDeckNamePos;
    public static Vector2 ShopItemsNamePos;
    public static Vector2 YourItemsNamePos;


    /// <summary>
    /// These initializers run before the static constructor body, so the sizes are already set when
    /// it reads them.
    /// </summary>
    [Header("Layout Settings")]
    static float cardWidth = 0.6f;
    static float cardHeight = 0.84f;
    static float horizontalMargin = 0.252f;
    static float verticalMargin = 0.504f;
    static ZLayoutInitializer()
    {
        Vector2 tablePos = Vector2.zero;
        Vector2 cardSize = new Vector2(cardWidth, cardHeight);
        Vector2 spacing = new Vector2(horizontalMargin, verticalMargin);
        // Six columns and four rows. With a 0.6 by 0.84 card and gaps of 0.252 by 0.504, the grid
        // spans 4.86 by 4.872 units.
        Vector2 tableSize = new Vector2(1 + 4 + 1, 3 + 1);
        // Each edge sits half a card from a cell centre. The column 0 centre is -2.13, so the far
        // left is -2.43; the column 5 centre is 2.13, so the far right is 2.43.
        PosXMostLeft = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(0, 0)).x - cardSize.x /2;
        PosXShopItemsLeft = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(1, 0)).x - cardSize.x /2;
        PosXShopItemsRight = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(3, 0)).x + cardSize.x /2;
        PosXShopRoomsLeft = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(4, 0)).x - cardSize.x /2;
        PosXShopRoomsRight = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(4, 0)).x + cardSize.x /2;
        PosXDeckLeft = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(5, 0)).x - cardSize.x /2;
        PosXMostRight = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(5, 0)).x + cardSize.x /2;

        PosYRow0 = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(0, 0)).y;
        PosYRow1 = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(0, 1)).y;
        PosYRow2 = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(0, 2)).y;
        PosYRow3 = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(0, 3)).y;
        // The row centres are -2.016, -0.672, 0.672 and 2.016, so this value is 2.436, half a card
        // beyond row 3.
        PosYMostBottom = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(0, 3)).y + cardSize.y /2;

        // CamPosX comes out as 0, FullDeckPosY as -1.344 between rows 0 and 1, and BirdEyePosY as
        // 1.344 between rows 2 and 3.
        CamPosX = Mathf.Lerp(PosXMostLeft, PosXMostRight, 0.5f);
        FullDeckPosY = Mathf.Lerp(PosYRow0, PosYRow1, 0.5f);
        BirdEyePosY = Mathf.Lerp(PosYRow2, PosYRow3, 0.5f);

        YourDeckNamePos = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(0, 1));
        ShopItemsNamePos = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(0, 2));
        YourItemsNamePos = GetPos(tablePos, cardSize, spacing, tableSize, new Vector2(0, 3));
    }

    private static Vector2 GetPos(Vector2 tablePos, Vector2 cardSize, Vector2 spacing, Vector2 tableSize, Vector2 cellPos)
    {
        // The width is n cards plus n-1 gaps. The first centre sits half a card in from the edge,
        // and each next cell is one card plus one gap further on.
        float tableWidth = tableSize.x * cardSize.x + (tableSize.x - 1) * spacing.x;
        float tableHeight = tableSize.y * cardSize.y + (tableSize.y - 1) * spacing.y;

        float x0 = -tableWidth / 2 + cardSize.x / 2;
        float y0 = -tableHeight / 2 + cardSize.y / 2;

        float offsetX = cardSize.x + spacing.x;
        float offsetY = cardSize.y + spacing.y;

        float x = x0 + offsetX * cellPos.x;
        float y = y0 + offsetY * cellPos.y;
        return new Vector2(x, y) + tablePos;
    }
}
