/*
 * Positions the HUD once in Start by setting anchors as screen fractions with zero offsets, so
 * each element stretches to fill its anchor box. Health and budget rows are stacked at the top
 * left, each with an icon and a text field. Icon widths are converted from height fractions, so
 * icons stay square on the current aspect ratio. Console text and its background share one box,
 * and the side labels run from below the rows up to the top edge. The three text fields auto-size
 * to their rects, and the console text starts centred and invisible.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ZUIMover : MonoBehaviour
{
    [SerializeField] private float marginInFractionsOfScreenHeight = 0.01f; // 1% of height
    [SerializeField] private float fieldHeightInFractionsOfScreenHeight = 0.1f; // 10% of height

    [SerializeField] private GameObject healthIconHolder;
    [SerializeField] private GameObject healthTextHolder;
    [SerializeField] private GameObject budgetIconHolder;
    [SerializeField] private GameObject budgetTextHolder;

    [SerializeField] private GameObject consoleBG;
    [SerializeField] private GameObject consoleTextHolder;

    [SerializeField] private GameObject leftLabel;
    [SerializeField] private GameObject rightLabel;

    void Start()
    {
        // On a 16:9 screen the aspect ratio is about 1.778, so the 0.01 margin becomes 0.005625 of
        // the width and the 0.1 field becomes 0.05625. The icon then spans x 0.005625 to 0.061875,
        // and the text runs from there to 0.2.
        float marginInFractionsOfScreenWidth = ConvertToFractionsOfScreenWidth(marginInFractionsOfScreenHeight);
        float fieldWidthInFractionsOfScreenWidth = ConvertToFractionsOfScreenWidth(fieldHeightInFractionsOfScreenHeight);

        float btmIconLeftBorder = marginInFractionsOfScreenWidth;
        float btmIconRightBorder = btmIconLeftBorder + fieldWidthInFractionsOfScreenWidth;

        float btmTextLeftBorder = btmIconRightBorder;
        float btmTextRightBorder = 0.2f;

        // With the defaults, the top row spans y 0.89 to 0.99 and the bottom row 0.78 to 0.88.
        float topFieldsTopBorder = 1 - marginInFractionsOfScreenHeight;
        float topFieldsBottomBorder = topFieldsTopBorder - fieldHeightInFractionsOfScreenHeight;

        float bottomFieldsTopBorder = topFieldsBottomBorder - marginInFractionsOfScreenHeight;
        float bottomFieldsBottomBorder = bottomFieldsTopBorder - fieldHeightInFractionsOfScreenHeight;

        float consoleLeftBorder = 0.2f; // offset to the center
        float consoleRightBorder = 1 - consoleLeftBorder;
        float consoleTopBorder = 0.8f;
        float consoleBottomBorder = 0.9f;

        float leftLabelLeftBorder = 0;
        // Labels start one margin below the bottom row, at 0.77 with the defaults, and reach the
        // top edge.
        float leftLabelBottomBorder = bottomFieldsBottomBorder - marginInFractionsOfScreenHeight;
        float leftLabelRightBorder = 0.2f;
        int leftLabelTopBorder = 1;

        float rightLabelLeftBorder = 0.8f;
        float rightLabelBottomBorder = bottomFieldsBottomBorder - marginInFractionsOfScreenHeight;
        int rightLabelTopBorder = 1;
        int rightLabelRightBorder = 1;

        UpdateImageParams(healthIconHolder, btmIconLeftBorder, btmIconRightBorder, topFieldsBottomBorder, topFieldsTopBorder);
        UpdateImageParams(healthTextHolder, btmTextLeftBorder, btmTextRightBorder, topFieldsBottomBorder, topFieldsTopBorder);
        UpdateImageParams(budgetIconHolder, btmIconLeftBorder, btmIconRightBorder, bottomFieldsBottomBorder, bottomFieldsTopBorder);
        UpdateImageParams(budgetTextHolder, btmTextLeftBorder, btmTextRightBorder, bottomFieldsBottomBorder, bottomFieldsTopBorder);
        // The console box spans 0.2 to 0.8 of the width and 0.8 to 0.9 of the height.
        UpdateImageParams(consoleTextHolder, consoleLeftBorder, consoleRightBorder, consoleTopBorder, consoleBottomBorder);
        UpdateImageParams(consoleBG, consoleLeftBorder, consoleRightBorder, consoleTopBorder, consoleBottomBorder);
        UpdateImageParams(leftLabel, leftLabelLeftBorder, leftLabelRightBorder, leftLabelBottomBorder, leftLabelTopBorder);
        UpdateImageParams(rightLabel, rightLabelLeftBorder, rightLabelRightBorder, rightLabelBottomBorder, rightLabelTopBorder);

        SetUpTextComp(healthTextHolder);
        SetUpTextComp(budgetTextHolder);
        SetUpTextComp(consoleTextHolder);

        consoleTextHolder.GetComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.Center;
        // Alpha 0 leaves the console text invisible until something else raises it.
        consoleTextHolder.GetComponent<TextMeshProUGUI>().alpha = 0;
    }

    private void UpdateImageParams(GameObject holder, float xAnchorMin, float xAnchorMax, float yAnchorMin, float yAnchorMax)
    {
        RectTransform rect = holder.GetComponent<RectTransform>();
        rect.anchorMin = new Vector2(xAnchorMin, yAnchorMin);
        rect.anchorMax = new Vector2(xAnchorMax, yAnchorMax);
        rect.offsetMin = Vector2.zero;
        rect.offsetMax = Vector2.zero;
    }

    private float ConvertToFractionsOfScreenWidth(float fractionsOfScreenHeight)
    {
        // The factors of 100 cancel out; the 100f makes the division floating-point, giving width
        // / height.
        float aspectRatio = (Screen.width * 100f) / (Screen.height * 100f);
        return fractionsOfScreenHeight / aspectRatio;
    }

    private void SetUpTextComp(GameObject textHolder)
    {
        TextMeshProUGUI textComponent = textHolder.GetComponent<TextMeshProUGUI>();
        textComponent.enableAutoSizing = true;
        // Font size is bounded only by the rect: anywhere from 0 up to 65535.
        textComponent.fontSizeMin = 0;
        textComponent.fontSizeMax = ushort.MaxValue;
    }
}
