/*
 * Builds world-space text labels for three zones and keeps two of them showing live counts.
 * Initialize makes a "Zone Names" child under this object, and CreateAName gives each label its
 * own canvas. The deck and items labels are kept in fields so the update methods can rewrite them.
 * OnEnable subscribes those methods to ZEventHolder events and OnDisable removes the same
 * handlers. Both fields stay null until Initialize has run, so no subscribed event should fire
 * before it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ZZoneNames : MonoBehaviour
{
    private TextMeshProUGUI fullDeck;
    private TextMeshProUGUI yourItems;

    private void OnEnable()
    {
        ZEventHolder.OnDealStarted += UpdateFullDeck;
        ZEventHolder.OnDealStarted += UpdateYourItems;
        ZEventHolder.OnRoomAdded += UpdateFullDeck;
        ZEventHolder.OnPerkPurchased += UpdateYourItems;
        ZEventHolder.OnPerkSold += UpdateYourItems;
    }

    private void OnDisable()
    {
        ZEventHolder.OnDealStarted -= UpdateFullDeck;
        ZEventHolder.OnDealStarted -= UpdateYourItems;
        ZEventHolder.OnRoomAdded -= UpdateFullDeck;
        ZEventHolder.OnPerkPurchased -= UpdateYourItems;
        ZEventHolder.OnPerkSold -= UpdateYourItems;
    }

    public void Initialize()
    {
        GameObject names = new GameObject("Zone Names");
        names.transform.SetParent(transform);

        // The "Full Deck" text only selects the field; UpdateFullDeck overwrites it at once with
        // the card count.
        CreateAName("Full Deck", ZLayoutInitializer.YourDeckNamePos, names.transform);
        UpdateFullDeck();

        // This label gets no field, so no event ever changes its text.
        CreateAName("Товары", ZLayoutInitializer.ShopItemsNamePos, names.transform);

        CreateAName("Your Items", ZLayoutInitializer.YourItemsNamePos, names.transform);
        UpdateYourItems();
    }

    private void CreateAName(string name, Vector2 pos, Transform parent)
    {
        GameObject canvas = CreateACanvas(parent, .6f, .84f, pos);
        int layer = LayerMask.NameToLayer("ZoneNameLayer");
        canvas.layer = layer;

        GameObject textObj = new GameObject();
        textObj.name = "Text";
        textObj.transform.SetParent(canvas.transform);
        TextMeshProUGUI text = textObj.AddComponent<TextMeshProUGUI>();

        // Matching on the exact strings used in Initialize; if either side is renamed, the field
        // stays null and the matching update method fails on its first call.
        if (name == "Full Deck")
            fullDeck = text;
        else if (name == "Your Items")
            yourItems = text;

        text.rectTransform.anchoredPosition3D = Vector3.zero;
        text.rectTransform.localPosition = Vector3.zero;
        text.rectTransform.localRotation = Quaternion.Euler(0, 0, 0);
        text.rectTransform.localScale = Vector3.one;

        text.text = name;
        text.color = ZColor.TextWhite;

        text.alignment = TextAlignmentOptions.Center;
        // Auto-sizing with a 0 to ushort.MaxValue range lets the font grow or shrink to whatever
        // fits the canvas.
        text.enableAutoSizing = true;
        text.fontSizeMin = 0;
        text.fontSizeMax = ushort.MaxValue;

        TMP_FontAsset newFont = Resources.Load<TMP_FontAsset>("My/Fonts/OldNewspaperTypes");
        text.font = newFont;

        RectTransform textRect = textObj.GetComponent<RectTransform>();
        // Stretch anchors with zero offsets make the text rect fill the whole canvas.
        textRect.anchorMin = Vector2.zero;
        textRect.anchorMax = Vector2.one;
        textRect.pivot = new Vector2(0.5f, 0.5f);
        textRect.offsetMin = Vector2.zero;
        textRect.offsetMax = Vector2.zero;
    }

    private GameObject CreateACanvas(Transform parent, float width, float height, Vector2 pos)
    {
        // Создаём Canvas
        GameObject canvasObj = new GameObject("Canvas");
        canvasObj.transform.SetParent(parent);

        Canvas canvas = canvasObj.AddComponent<Canvas>();
        canvasObj.AddComponent<CanvasScaler>();
        canvasObj.AddComponent<GraphicRaycaster>();

        canvas.renderMode = RenderMode.WorldSpace;
        RectTransform rt = canvasObj.GetComponent<RectTransform>();
        // The canvas is sized in pixels and then scaled back down by the same factor, so its world
        // size matches the arguments: a width of 0.6 becomes 153.6 units, and at scale 1/256 that
        // is 0.6 world units.
        float mult = 256;

        rt.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, width * mult);
        rt.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, height * mult);

        canvasObj.transform.localPosition = new Vector3(pos.x, pos.y, 0f);
        canvasObj.transform.localRotation = Quaternion.Euler(180, 0, 0);
        // The z scale stays 1, so only the x and y sizes are shrunk.
        canvasObj.transform.localScale = new Vector3(1f / mult, 1f / mult, 1f);

        return canvasObj;
    }

    private void UpdateFullDeck()
    {
        // The capacity shown is the sum of both deck zones' capacities.
        fullDeck.text = $"Все карты в вашей колоде ({ZRunDeckManager.Cards.Count}/{Zone.FullDeck1.Capacity + Zone.FullDeck2.Capacity})";
    }

    private void UpdateYourItems()
    {
        // Every child transform of the items zone counts as an item, measured against its
        // ZSplineManager capacity.
        yourItems.text = $"Ваши предметы ({Zone.YourItems.GO.transform.childCount}/{Zone.YourItems.GO.GetComponent<ZSplineManager>().Capacity})";
    }
}
