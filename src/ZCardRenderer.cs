/*
 * Builds a card's visual hierarchy at runtime from its ZCardData, using world-space UI canvases
 * sized in card units. Initialize picks one of three layouts by the runtime type of the data:
 * egress cards get a back, a face and a stardog canvas, while room and item cards get a back, a
 * face, a hidden third side, price and action labels, and a tooltip. Every part is a child
 * GameObject built by the Create* helpers, which all go through CreateACanvas and CreateAnImage.
 * Sprites are placed with margins from GetSpriteMargins so they keep their aspect ratio.
 * Initialize must run before the label and face builders, because it sets the name color and the
 * sprite fields they read.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class ZCardRenderer : MonoBehaviour
{
    /// <summary>
    /// Set by Initialize only on the room and item path; CreateAFace reads nameColor and
    /// CreateALabel reads labelSprite, so these fields must be assigned before those builders are
    /// called.
    /// </summary>
    Color nameColor;
    Sprite frameSprite;
    Sprite labelSprite;
    Sprite backSprite;
    /// <summary>
    /// Static, so the value is shared by every card renderer; it is used as the z offset of the
    /// back canvas, the third side and the stardog canvas.
    /// </summary>
    public static float cardThickness = 0.02f;

    [SerializeField]
    ZCardData cardData;
    public ZCardData CardData {
        set { cardData = value; }
        get { return cardData; }
    }

    // Тут куча хардкода.
    // Это цвета и спрайты)
    // У колоды объекта и колоды комнат разные разметки.

    public void Initialize()
    {
        // Canvas sorting orders for the three card kinds; egress cards reuse the room order for
        // their back and face, and use the higher value only for the stardog canvas.
        int itemSortingOrder = 0;
        int roomSortingOrder = 10;
        int egressSortingOrder = 20;

        // Выход - это карта исхода.
        if (cardData is ZEgressData egressData)
        {
            var mask = Resources.Load<Sprite>("My/Sprites/CardShape");
            CreateABack(0.01f, roomSortingOrder, "Back", 180, mask, egressData.back1, "");
            CreateAnEgressFace(0.01f, roomSortingOrder, "Face", 0, 0, mask, egressData.illustration);
            CreateAStardogCanvas(egressSortingOrder, "StardogCanvas", cardThickness + 0.005f, 0, egressData.stardog1);
            return;
        }

        int sortingOrder = 0;
        Sprite art = null;
        string cardName;
        // For a room, the art comes from a ZRoomInstance component on this same GameObject, not
        // from the data, so that component must already be attached or the access throws.
        if (cardData is ZRoomData roomData) {
            cardName = roomData.roundName;
            art = GetComponent<ZRoomInstance>().illustration;
            nameColor = ZColor.RoomColor;
            frameSprite = Resources.Load<Sprite>("My/Sprites/RoomFrame");
            labelSprite = Resources.Load<Sprite>("My/Sprites/RoomLabel");
            backSprite = Resources.Load<Sprite>("My/Sprites/Back");
            sortingOrder = roomSortingOrder;
        } else {
            cardName = cardData.shopName;
            art = cardData.illustration;
            nameColor = ZColor.ItemColor;
            frameSprite = Resources.Load<Sprite>("My/Sprites/ItemFrame");
            labelSprite = Resources.Load<Sprite>("My/Sprites/ItemLabel");
            // Items reuse their frame sprite as the card back.
            backSprite = frameSprite;
            sortingOrder = itemSortingOrder;
        }
        // Every room or item card needs art; a missing sprite stops initialization before any
        // child objects are created.
        if (art == null) {
            throw new Exception("!!!!ZCardData can't be null.");
        }

        var maskOrig = Resources.Load<Sprite>("My/Sprites/CardShape");

        // The back holder sits at the card origin, and its canvas is pushed to cardThickness and
        // turned 180 degrees, so it faces away from the front face.
        CreateABack(0.01f, sortingOrder, "Back", 180, maskOrig, backSprite, "");
        CreateAFace(-0.01f, sortingOrder, "Face", 0, 0, maskOrig, art, frameSprite, cardName);
        // The third side sits at cardThickness, faces the same way as the back, and starts
        // inactive; it always uses cardData.illustration, even for rooms, whose front face uses
        // the instance art.
        CreateAFace(0.01f, sortingOrder, "ThirdSide", cardThickness, 180, maskOrig, cardData.illustration, frameSprite, cardName).SetActive(false);
        CreateALabel(0.01f, sortingOrder, "Price", 0, cardData.price);
        CreateALabel(0.01f, sortingOrder, "Action", 0, 0);
        // The tooltip builder leaves its CanvasGroup at 0.8 alpha, and this call sets it to 0, so
        // the tooltip starts invisible.
        CreateATooltip("Tooltip", 0, cardData.shopName, cardData.description).GetComponent<CanvasGroup>().alpha = 0;
    }


    /// <summary>
    /// Builds a masked back canvas: the CardShape mask clips a background and the back sprite, and
    /// the sprite is inset by aspect-preserving margins inside the full card area.
    /// </summary>
    GameObject CreateABack(float quadZ, int sortingOrder, string holderName, int yRotation, Sprite mask, Sprite sprite, string cardName)
    {
        var holder = new GameObject(holderName);
        holder.transform.SetParent(transform);
        holder.transform.localPosition = Vector3.zero;
        holder.transform.localRotation = Quaternion.Euler(Vector3.zero);
        holder.transform.localScale = Vector3.one;

        var canvas = CreateACanvas(holder.transform, 0.6f, 0.84f);
        canvas.name = holderName;
        canvas.transform.localPosition = new Vector3(0, 0, cardThickness);
        canvas.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        canvas.GetComponent<Canvas>().sortingOrder = sortingOrder;

        var maskObj = CreateAnImage("Mask", canvas.transform, 1, 0, 0, 0, 0, 0);
        maskObj.GetComponent<Image>().sprite = mask;
        maskObj.AddComponent<Mask>();

        // Assigning a tag that is not defined in the project's tag list throws in Unity, so
        // "Blocking" must exist there.
        CreateAnImage("Background", maskObj.transform, 1, 0, 0, 0, 0, 0).GetComponent<Image>().tag = "Blocking";

        // Sprite margins.
        Vector2 margins = GetSpriteMargins(1, 1, sprite, 600f / 840f);
        
        // The margins are anchor fractions on each side, so the sprite stays centred. For example,
        // a square sprite on the 600:840 card gets a vertical margin of about 0.143 top and
        // bottom.
        var frameObj = CreateAnImage("Art", maskObj.transform, 1, 1, margins.x, margins.x, margins.y * 1, margins.y * 1);
        var frameImage = frameObj.GetComponent<Image>();
        frameImage.sprite = sprite;

        return holder;
    }

    /// <summary>
    /// Same masked structure as the back, but the sprite fills the whole mask without margins. The
    /// holder is offset by z, and the canvas is turned by yRotation.
    /// </summary>
    GameObject CreateAnEgressFace(float quadZ, int sortingOrder, string holderName, float z, int yRotation, Sprite mask, Sprite frame)
    {
        var holder = new GameObject(holderName);
        holder.transform.SetParent(transform);
        holder.transform.localPosition = new Vector3(0, 0, z);
        holder.transform.localRotation = Quaternion.Euler(Vector3.zero);
        holder.transform.localScale = Vector3.one;

        var canvas = CreateACanvas(holder.transform, 0.6f, 0.84f);
        canvas.name = holderName;
        canvas.transform.localPosition = new Vector3(0, 0, 0);
        canvas.transform.localRotation = Quaternion.Euler(new Vector3(0, yRotation, 0));

        canvas.AddComponent<ZFaceAnimator>();

        canvas.GetComponent<Canvas>().sortingOrder = sortingOrder;

        var maskObj = CreateAnImage("Mask", canvas.transform, 1, 0, 0, 0, 0, 0);
        maskObj.GetComponent<Image>().sprite = mask;
        maskObj.AddComponent<Mask>();

        CreateAnImage("Background", maskObj.transform, 1, 0, 0, 0, 0, 0).GetComponent<Image>().tag = "Blocking";
        var frameObj = CreateAnImage("Frame", maskObj.transform, 1, 1, 0, 0, 0, 0);
        var frameImage = frameObj.GetComponent<Image>();
        frameImage.sprite = frame;

        return holder;
    }

    /// <summary>
    /// Parents a canvas directly to the card, with no holder and no mask, and places it just in
    /// front of cardThickness. The stardog art fits the lower 80 percent of the card, because the
    /// top inset is 0.2 plus the vertical margin.
    /// </summary>
    GameObject CreateAStardogCanvas(int sortingOrder, string holderName, float z, int yRotation, Sprite stardog)
    {
        GameObject canvas = CreateACanvas(transform, 0.6f, 0.84f);
        canvas.name = holderName;
        canvas.transform.localPosition = new Vector3(0, 0, z);
        canvas.transform.localRotation = Quaternion.Euler(new Vector3(0, yRotation, 0));

        canvas.AddComponent<ZFaceAnimator>();

        canvas.GetComponent<Canvas>().sortingOrder = sortingOrder;

        // Sprite margins.
        Vector2 margins = GetSpriteMargins(1, 1, stardog, 600f / 840f);
        
        var artObj = CreateAnImage("Art", canvas.transform, 1, 1, margins.x, margins.x, margins.y * 1, 0.2f + margins.y * 1);
        artObj.GetComponent<Image>().tag = "Blocking";
        var artImage = artObj.GetComponent<Image>();
        artImage.sprite = stardog;

        return canvas;
    }

    /// <summary>
    /// Builds a front-style face. An invisible quad provides a hit surface, and a masked canvas
    /// holds the frame, the art in the lower 80 percent and the name in the top 20 percent.
    /// </summary>
    GameObject CreateAFace(float quadZ, int sortingOrder, string holderName, float z, int yRotation, Sprite mask, Sprite art, Sprite frame, string cardName)
    {
        var holder = new GameObject(holderName);
        holder.transform.SetParent(transform);
        holder.transform.localPosition = new Vector3(0, 0, z);
        holder.transform.localRotation = Quaternion.Euler(Vector3.zero);
        holder.transform.localScale = Vector3.one;

        var quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
        quad.transform.parent = holder.transform;
        quad.transform.localPosition = new Vector3(0, 0, quadZ);
        quad.transform.localRotation = Quaternion.Euler(Vector3.zero);
        quad.transform.localScale = new Vector3(0.6f, 0.84f, 1);
        // Only the MeshRenderer is removed, so the collider that CreatePrimitive adds to the quad
        // stays and the hover and click receivers can still be hit. Unity's Destroy takes effect
        // at the end of the frame, not at once.
        UnityEngine.Object.Destroy(quad.GetComponent<MeshRenderer>());
        quad.AddComponent<ZHoverReceiver>();
        quad.AddComponent<ZClickReceiver>();
        
        var canvas = CreateACanvas(holder.transform, 0.6f, 0.84f);
        canvas.name = holderName;
        canvas.transform.localPosition = new Vector3(0, 0, 0);
        canvas.transform.localRotation = Quaternion.Euler(new Vector3(0, yRotation, 0));

        canvas.AddComponent<ZFaceAnimator>();

        canvas.GetComponent<Canvas>().sortingOrder = sortingOrder;

        var maskObj = CreateAnImage("Mask", canvas.transform, 1, 0, 0, 0, 0, 0);
        maskObj.GetComponent<Image>().sprite = mask;
        maskObj.AddComponent<Mask>();
        CreateAnImage("Background", maskObj.transform, 1, 0, 0, 0, 0, 0);
        var frameObj = CreateAnImage("Frame", maskObj.transform, 1, 1, 0, 0, 0, 0);
        var frameImage = frameObj.GetComponent<Image>();
        frameImage.sprite = frame;

        // Sprite margins.
        Vector2 margins = GetSpriteMargins(1, 0.8f, art, 600f / 840f);
        
        var artObj = CreateAnImage("Art", maskObj.transform, 1, 1, margins.x, margins.x, margins.y * 1, 0.2f + margins.y * 1);
        var artImage = artObj.GetComponent<Image>();
        artImage.sprite = art;

        // name.
        GameObject textObj = new GameObject("Text");
        textObj.transform.SetParent(maskObj.transform);
        TextMeshProUGUI nameTmp = textObj.AddComponent<TextMeshProUGUI>();
        nameTmp.rectTransform.anchoredPosition3D = Vector3.zero;
        nameTmp.rectTransform.localPosition = new Vector3(0, 0, 0);
        nameTmp.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        nameTmp.rectTransform.localScale = new Vector3(1, 1, 1);
        nameTmp.text = cardName;
        nameTmp.color = nameColor;
        nameTmp.alignment = TextAlignmentOptions.Center;
        // Auto-sizing with a minimum of 0 and a maximum of ushort.MaxValue lets TextMeshPro scale
        // the name to whatever fits the strip.
        nameTmp.enableAutoSizing = true;
        nameTmp.fontSizeMin = 0;
        nameTmp.fontSizeMax = ushort.MaxValue;
        TMP_FontAsset font = Resources.Load<TMP_FontAsset>("My/Fonts/OldNewspaperTypes");
        nameTmp.font = font;
        RectTransform rt = textObj.GetComponent<RectTransform>();
        // Anchors from 0.8 to 1 in height with zero offsets make the text fill exactly the top
        // fifth of the mask.
        rt.anchorMin = new Vector2(0, 0.8f);
        rt.anchorMax = new Vector2(1, 1);
        rt.pivot = new Vector2(0.5f, 0.5f);
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;

        return holder;
    }

    GameObject CreateALabel(float quadZ, int sortingOrder, string holderName, int yRotation, int price) {
        // Layout constants in label units. With them, pixel = 1/15 ≈ 0.0667 of the width, vPixel =
        // 1/42 ≈ 0.0238 of the height, and pixel2 = 1/33.6 ≈ 0.0298. These feed the small insets
        // below.
        float cardWidth = 1.25f;
        float cardHeight = 3.5f;
        float cardLongWidth = 2.8f;
        float pixel = 1f / (cardWidth * 12);
        float vPixel = 1f / (cardHeight * 12);
        float pixel2 = 1f / (cardLongWidth * 12);

        var holder = new GameObject(holderName);
        holder.transform.SetParent(transform);
        holder.transform.localPosition = Vector3.zero;
        holder.transform.localRotation = Quaternion.Euler(Vector3.zero);
        holder.transform.localScale = Vector3.one;

        var quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
        quad.name = "Quad"; // Потенциально для анимации пригодится компонент, скрывающий Quad.
        quad.transform.SetParent(holder.transform);
        quad.transform.localPosition = new Vector3(0, 0, quadZ);
        float scaleFactorR = 0.24f;
        // With a scale factor of 0.24, the click quad is 0.3 by 0.84, the same height as the card.
        quad.transform.localScale = new Vector3(scaleFactorR * cardWidth, scaleFactorR * cardHeight, 1);
        quad.transform.localRotation = Quaternion.Euler(0f, yRotation, 0f);
        UnityEngine.Object.Destroy(quad.GetComponent<MeshRenderer>());
        quad.AddComponent<ZClickReceiver>();

        // The label canvas is 0.3 by 0.672. Price is shifted up by 0.084 and Action down by 0.084;
        // any other name stays centred.
        var canvas = CreateACanvas(holder.transform, 0.3f, 0.672f);
        if (holderName == "Price") {
            canvas.transform.localPosition = new Vector3(0, 0.084f, 0); // Может, оно и не нужно.
        } else if (holderName == "Action") {
            canvas.transform.localPosition = new Vector3(0, -0.084f, 0);     
        }
        canvas.GetComponent<Canvas>().sortingOrder = sortingOrder;

        // Mask.
        float maskBottom = 0;
        float maskTop = 0;
        float labelBottom = 0;
        float labelTop = 0;
        // Price masks the top 25 percent of its canvas and Action the bottom 25 percent. The label
        // is anchored outside the mask: for Price its y anchors run from -4 to 0, and for Action
        // from 1 to 5. So the label starts fully clipped and shows only after something moves it
        // into the mask area.
        if (holderName == "Price") {
            maskBottom = 0.75f;
            maskTop = 0;
            labelBottom = -4;
            labelTop = 1;
        } else if (holderName == "Action") {
            maskBottom = 0;
            maskTop = 0.75f;
            labelBottom = 1;
            labelTop = -4;
        }
        var mask = CreateAnImage("Mask", canvas.transform, 1, 1, 0, 0, maskBottom, maskTop);
        var maskComponent = mask.AddComponent<Mask>();
        // The mask graphic is hidden, so the mask only clips and draws nothing itself.
        maskComponent.showMaskGraphic = false;

        // Label frame.
        var labelObj = CreateAnImage("Label", mask.transform, 0, 0, 0, 0, labelBottom, labelTop);
        labelObj.AddComponent<ZLabelAnimator>();

        // The label frame fills the whole label, tinted to 0.75 grey.
        var labelFrameObj = CreateAnImage("Frame", labelObj.transform, 1, 0.75f, 0, 0, 0, 0);
        var labelFrameImage = labelFrameObj.GetComponent<Image>();
        labelFrameImage.sprite = labelSprite;

        // Budget -> Icon.
        GameObject textContainer = null; // Если Button, то это BackgroundImage. Если Price, то это BackgroundImage.

        if (holderName == "Price") {
            // Icon size traced for a square icon: 0.2 - 3 × 0.0298 ≈ 0.111 in pixel2 units.
            // Converting to pixel units gives 0.111 × 33.6 / 15 ≈ 0.248 of the label width, which
            // is then scaled by the icon's aspect ratio.
            float textWidthForMargins = 0.2f - pixel2 * 3; // Uniform
            float convertedTextWidthToHeight = textWidthForMargins / pixel2 * pixel;
            var priceIcon = Resources.Load<Sprite>("My/Sprites/Icons/CoinTheBudgetIcon");
            float priceIconWidth = priceIcon.rect.width;
            float priceIconHeight = priceIcon.rect.height;
            float priceIconAspectRatio = priceIconWidth / priceIconHeight;
            float priceIconWidthInLabel = convertedTextWidthToHeight * priceIconAspectRatio;
            // The right inset is chosen so that the icon's width is exactly priceIconWidthInLabel
            // after a two-pixel left inset. Vertically the icon sits in the top quarter of the
            // label, with one vPixel below and two above.
            var priceIconObj = CreateAnImage("BudgetIcon", labelObj.transform, 1, 1, pixel * 2, 1 - pixel*2 - priceIconWidthInLabel, 0.75f + vPixel, vPixel * 2);
            var priceIconImage = priceIconObj.GetComponent<Image>();
            priceIconImage.sprite = priceIcon;

            // The text container is drawn black with zero alpha, so it is invisible. It starts
            // just right of the icon and has the same vertical band.
            textContainer = CreateAnImage("TextContainer", labelObj.transform, 0, 0, pixel * 2 + priceIconWidthInLabel, pixel*2, 0.75f + vPixel, vPixel * 2);            
        }
        if (holderName == "Action") {
            // The Action text sits in the bottom quarter of the label, which is the end of the
            // label that faces its mask, since this label is anchored above it.
            textContainer = CreateAnImage("Text Container", labelObj.transform, 0, 0, pixel * 2, pixel*2, vPixel * 2, 0.75f + vPixel);
        }

        // Any holder name other than "Price" or "Action" leaves no container and throws here.
        if (textContainer == null) {
            throw new Exception();
        }

        var textObj = new GameObject();
        textObj.name = "Text";
        textObj.transform.SetParent(textContainer.transform);
        TextMeshProUGUI text = textObj.AddComponent<TextMeshProUGUI>();
        text.rectTransform.anchoredPosition3D = Vector3.zero;
        text.rectTransform.localPosition = new Vector3(0, 0, 0);
        text.rectTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        text.rectTransform.localScale = new Vector3(1, 1, 1);
        text.color = ZColor.TextWhite;
        text.alignment = TextAlignmentOptions.Center;
        if (holderName == "Price") {
            text.text = price.ToString();

            // Это ZPriceLabelOfCard.
            textObj.AddComponent<ZPriceLabelOfCard>();
        }
        if (holderName == "Action") {
            // The fixed action text is uppercased at runtime before display.
            text.text = "Купить".ToUpper(); // ЗаГлавные.
        }

        text.enableAutoSizing = true;
        text.fontSizeMin = 0;
        text.fontSizeMax = ushort.MaxValue;
        TMP_FontAsset font = Resources.Load<TMP_FontAsset>("My/Fonts/OldNewspaperTypes");
        text.font = font;
        RectTransform rt = textObj.GetComponent<RectTransform>();
        // The text stretches over its whole container, so auto-sizing is bounded by the
        // container's insets.
        rt.anchorMin = new Vector2(0, 0);
        rt.anchorMax = new Vector2(1, 1f);
        rt.pivot = new Vector2(0.5f, 0.5f);
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;

        return holder;
    }

    /// <summary>
    /// Builds the hover tooltip as a separate canvas on the TooltipLayer, with a black background,
    /// the name in the top 20 percent and the description below it. NameToLayer returns -1 if that
    /// layer does not exist, so it must be defined in the project.
    /// </summary>
    GameObject CreateATooltip(string holderName, int yRotation, string cardName, string description) {
        var canvas = CreateACanvas(transform, 0.6f, 0.84f);
        canvas.name = holderName;
        var canvasGroupComponent = canvas.AddComponent<CanvasGroup>();
        canvas.AddComponent<ZTooltipAnimator>();
        // Initialize then sets this group to 0.
        canvasGroupComponent.alpha = 0.8f; // In Scene view need value below 1.
        var tooltipLayer = LayerMask.NameToLayer("TooltipLayer");
        canvas.layer = tooltipLayer;

        var backgroundObj = CreateAnImage("Background", canvas.transform, 1, 0, 0, 0, 0, 0);
        backgroundObj.layer = tooltipLayer;

        // Each child is put on the tooltip layer itself, because a new GameObject does not take
        // its parent's layer.
        GameObject nameObj = new GameObject { layer = tooltipLayer };
        nameObj.name = "Name";
        nameObj.transform.SetParent(canvas.transform);
        TextMeshProUGUI nameTmp = nameObj.AddComponent<TextMeshProUGUI>();
        nameTmp.rectTransform.anchoredPosition3D = Vector3.zero;
        nameTmp.rectTransform.localRotation = Quaternion.Euler(0, 0, 0);
        nameTmp.rectTransform.localScale = new Vector3(1, 1, 1);
        nameTmp.text = cardName;
        nameTmp.color = ZColor.TextWhite;
        nameTmp.alignment = TextAlignmentOptions.Center;
        nameTmp.enableAutoSizing = true;
        nameTmp.fontSizeMin = 0;
        nameTmp.fontSizeMax = ushort.MaxValue;
        TMP_FontAsset font = Resources.Load<TMP_FontAsset>("My/Fonts/OldNewspaperTypes");
        nameTmp.font = font;
        RectTransform nameRt = nameObj.GetComponent<RectTransform>();
        nameRt.anchorMin = new Vector2(0, 0.8f);
        nameRt.anchorMax = new Vector2(1, 1);
        nameRt.pivot = new Vector2(0.5f, 0.5f);
        nameRt.offsetMin = Vector2.zero;
        nameRt.offsetMax = Vector2.zero;

        GameObject descObj = new GameObject { layer = tooltipLayer };
        descObj.name = "Desc";
        descObj.transform.SetParent(canvas.transform);
        TextMeshProUGUI descTmp = descObj.AddComponent<TextMeshProUGUI>();
        descTmp.rectTransform.anchoredPosition3D = Vector3.zero;
        descTmp.rectTransform.localRotation = Quaternion.Euler(0, 0, 0);
        descTmp.rectTransform.localScale = new Vector3(1, 1, 1);
        descTmp.text = description;
        descTmp.color = ZColor.TextWhite;
        descTmp.alignment = TextAlignmentOptions.Center;
        descTmp.enableAutoSizing = true;
        descTmp.fontSizeMin = 0;
        descTmp.fontSizeMax = ushort.MaxValue;
        // The font asset loaded for the name is reused here instead of loading it again.
        descTmp.font = font;
        RectTransform descRt = descObj.GetComponent<RectTransform>();
        descRt.anchorMin = new Vector2(0, 0);
        descRt.anchorMax = new Vector2(1, 0.8f);
        descRt.pivot = new Vector2(0.5f, 0.5f);
        descRt.offsetMin = Vector2.zero;
        descRt.offsetMax = Vector2.zero;

        return canvas;
    }

    /// <summary>
    /// Makes a world-space canvas that is width × 25 by height × 25 UI units and scaled by 1/25.
    /// Its world size therefore equals the given width and height; for example, 0.6 by 0.84 gives
    /// 15 by 21 units at 0.04 scale.
    /// </summary>
    GameObject CreateACanvas(Transform parent, float width, float height) {
        var canvasObj = new GameObject("Canvas");
        canvasObj.transform.SetParent(parent);
        Canvas canvas = canvasObj.AddComponent<Canvas>();
        canvasObj.AddComponent<CanvasScaler>();
        canvasObj.AddComponent<GraphicRaycaster>();

        canvas.renderMode = RenderMode.WorldSpace;

        RectTransform canvasRt = canvasObj.GetComponent<RectTransform>();
        float standardScaleFactor = 25;
        canvasRt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width * standardScaleFactor);
        canvasRt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height * standardScaleFactor);
        canvasObj.transform.localPosition = Vector3.zero;
        canvasObj.transform.localRotation = Quaternion.identity;
        canvasObj.transform.localScale = new Vector3(1 / standardScaleFactor, 1 / standardScaleFactor, 1);

        return canvasObj;
    }

    /// <summary>
    /// Creates an Image whose edges are inset by fractions of the parent. Anchors span (left,
    /// bottom) to (1 - right, 1 - top), and zero offsets make the rect match them exactly. The
    /// brightness sets all three colour channels, so 0 gives black and 1 gives white.
    /// </summary>
    GameObject CreateAnImage(string objectName, Transform parent, float alpha, float brightness, float left, float right, float bottom, float top) {
        GameObject obj = new GameObject(objectName);
        obj.transform.SetParent(parent);
        Image img = obj.AddComponent<Image>();
        img.rectTransform.anchoredPosition3D = Vector3.zero;
        img.rectTransform.localPosition = Vector3.zero;
        img.rectTransform.localRotation = Quaternion.Euler(Vector3.zero);
        img.rectTransform.localScale = Vector3.one;
        img.color = new Color(brightness, brightness, brightness, alpha);
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.anchorMin = new Vector2(left, bottom);
        rt.anchorMax = new Vector2(1 - right, 1 - top);
        rt.pivot = new Vector2(0.5f, 0.5f);
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;
        return obj;
    }

    // Небольшой ад, извлекающий грани области выделенной спрайтом.
    public static Vector2 GetSpriteMargins(float containerWidth, float containerHeight, Sprite sprite, float canvasAspectRatio) {
        if (sprite == null) {
            return Vector2.zero;
        }

        float spriteWidth = sprite.rect.width;
        float spriteHeight = sprite.rect.height;
        float spriteAspectRatio = ((spriteWidth / spriteHeight) / canvasAspectRatio);

        float containerAspectRatio = containerWidth / containerHeight;

        float scaledSpriteWidth;
        float scaledSpriteHeight;

        // A sprite that is relatively wider than the container fills the width and leaves vertical
        // margins; otherwise it fills the height. For example, a 600×840 sprite on a 600/840
        // canvas in a 1×1 container has a ratio of 1, takes the else branch, and gets margins of
        // (0, 0).
        if (spriteAspectRatio > containerAspectRatio) {
            scaledSpriteWidth = containerWidth;
            scaledSpriteHeight = scaledSpriteWidth / spriteAspectRatio;
        } else {
            scaledSpriteHeight = containerHeight;
            scaledSpriteWidth = scaledSpriteHeight * spriteAspectRatio;
        }

        // Each margin is half the leftover space, so callers apply it on both sides to centre the
        // sprite.
        float horizontalMargin = (containerWidth - scaledSpriteWidth) / 2;
        float verticalMargin = (containerHeight - scaledSpriteHeight) / 2;

        return new Vector2(horizontalMargin, verticalMargin);
    }
}
