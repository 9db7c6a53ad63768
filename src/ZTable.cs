/*
 * Builds the table backdrop at runtime. A child object holds a world-space canvas, and a tiled
 * table image and a vignette image, both loaded from Resources, stretch across the whole canvas.
 * CreateACanvas sizes the canvas in scaled-up units and scales it back down, so it covers 8 by 8
 * units in its parent's space. CreateAnImage fills its parent between anchor margins. Finally,
 * this object and everything under it are moved to layer 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZTable : MonoBehaviour
{
    private void Start()
    {
        GameObject tableAndVignette = new GameObject("Table");
        tableAndVignette.transform.SetParent(transform);
        tableAndVignette.transform.localPosition = new Vector3(0, 0, 0);
        tableAndVignette.transform.localRotation = Quaternion.Euler(Vector3.zero);
        tableAndVignette.transform.localScale = Vector3.one;
        
        // 8 * 256 = 2048 canvas units per side, multiplied by the 1/256 local scale, gives 8
        // units.
        GameObject canvas = CreateACanvas(tableAndVignette.transform, 8f, 8f);
        canvas.AddComponent<CanvasGroup>();

        // All margins are zero, so the image fills the canvas. The vignette is added as a later
        // sibling, so UI draws it over the table.
        GameObject tableImageObject = CreateAnImage("TableImage", canvas.transform, 1f, 1f, 0, 0, 0, 0);
        Image tableImage = tableImageObject.GetComponent<Image>();
        tableImage.sprite = Resources.Load<Sprite>("My/Sprites/Table");

        GameObject vignetteObject = CreateAnImage("VignetteImage", canvas.transform, 1f, 1f, 0, 0, 0, 0);
        Image vignette = vignetteObject.GetComponent<Image>();
        vignette.sprite = Resources.Load<Sprite>("My/Sprites/Vignette");
        
        // Runs after all children exist, so the new table, canvas and images are included in the
        // layer change.
        SetLayerRecursively(gameObject, 7);
    }

    private GameObject CreateACanvas(Transform parent, float width, float height)
    {
        GameObject canvasHolder = new GameObject("Canvas");
        canvasHolder.transform.SetParent(parent);
        Canvas thisCanvas = canvasHolder.AddComponent<Canvas>();
        canvasHolder.AddComponent<CanvasScaler>();
        canvasHolder.AddComponent<GraphicRaycaster>();
        
        thisCanvas.renderMode = RenderMode.WorldSpace;
        
        RectTransform rectTransform = canvasHolder.GetComponent<RectTransform>();
        float mulSizes = 256;
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width * mulSizes);
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height * mulSizes);
        canvasHolder.transform.localPosition = Vector3.zero;
        canvasHolder.transform.localRotation = Quaternion.Euler(Vector3.zero);
        canvasHolder.transform.localScale = new Vector3(1 / mulSizes, 1 / mulSizes, 1);

        return canvasHolder;
    }

    private GameObject CreateAnImage(string objectName, Transform parent, float alpha, float brightness, float left, float right, float bottom, float top)
    {
        GameObject imageHolder = new GameObject($"{objectName}");
        imageHolder.transform.SetParent(parent);
        Image thisImage = imageHolder.AddComponent<Image>();
        thisImage.rectTransform.anchoredPosition3D = Vector3.zero;
        thisImage.transform.localPosition = Vector3.zero;
        thisImage.transform.localRotation = Quaternion.Euler(Vector3.zero);
        thisImage.transform.localScale = Vector3.one;
        thisImage.color = new Color(brightness, brightness, brightness, alpha);
        // Only an image created under this exact name is tiled; the 0.6 multiplier sets how
        // densely the sprite repeats.
        if (objectName == "TableImage")
        {
            thisImage.type = Image.Type.Tiled;
            thisImage.pixelsPerUnitMultiplier = 0.6f;
        } 
        
        RectTransform rectTransform = imageHolder.GetComponent<RectTransform>();
        // Left and bottom are used as given, while right and top count in from the far edge: left
        // 0.1 and right 0.1 give an x anchor span of 0.1 to 0.9. Zero offsets make the rect match
        // its anchors exactly.
        rectTransform.anchorMin = new Vector2(left, bottom);
        rectTransform.anchorMax = new Vector2(1-right, 1-top);
        rectTransform.pivot = new Vector2(0.5f, 0.5f);
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;
        
        return imageHolder;
    }
    
    /// <summary>
    /// Depth-first: the object's own layer is set before its children's.
    /// </summary>
    private void SetLayerRecursively(GameObject obj, int newLayer)
    {
        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
}
