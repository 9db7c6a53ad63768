/*
 * Builds a fixed catalogue of card data once, in the static constructor: one egress, three rooms
 * and the item cards. Each entry is a ScriptableObject filled with its name, price, description
 * and sprites loaded from Resources. SpawnACard later looks a card up by shop name and assembles a
 * new GameObject whose components depend on whether the data is a room, an egress or a plain item.
 * Initialization runs in a fixed order: the instance component, then the renderer, then the
 * animator. Only after that is the card moved into its zone.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/** Static class to spawn card GameObjects. */
public static class ZCardSpawner
{
    /** Returns the collection of card data. */
    private static List<ZCardData> cardCollection;

    /// <summary>
    /// Returns the live list itself, so additions or removals made through it change what
    /// GetCardByShopName and SpawnACard can find.
    /// </summary>
    public static List<ZCardData> CardCollection { 
        get => cardCollection;
    }

    /** Static constructor. Initializes the card collection. */
    static ZCardSpawner()
    {
        // Insertion order below is the catalogue order; List.Find returns the first match, so a
        // repeated shop name would shadow any later entry.
        cardCollection = new List<ZCardData>();

        //Egress
        cardCollection.Add(CreateAnEgress("Egress"));

        //Rooms
        cardCollection.Add(CreateARoom("Мимик", "?", false, -2,
                                    "<color=#FFFFFF>КОМНАТА</color>\n\nЕсли вытянуть: Наносит летальный урон"));
        // Room arguments are shop name, round name, autoDiscard and price. Мимик and Сундук share
        // the round name "?", while Змея keeps its own name and is the only room with autoDiscard
        // set.
        cardCollection.Add(CreateARoom("Сундук", "?", false, 2,
                                    "<color=#FFFFFF>КОМНАТА</color>\n\nЕсли вытянуть: Приносит МНОЖИТЕЛЬ монет\n\n(Изначально МНОЖИТЕЛЬ = 1)"));
        cardCollection.Add(CreateARoom("Змея", "Змея", true, -4,
                                    "<color=#FFFFFF>КОМНАТА</color>\n\nЕсли вытянуть: Приносит -25%/\n\n(Отнимает четверть здоровья)"));

        //Items
        cardCollection.Add(CreateAnItem("Пэйджер", 1, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nВ начале раунда: подсказывает 1 случайную <color=#FFFFFF>КОМНАТУ</color> в колоде."));
        // Multi-word names load their sprite with the space removed, here from
        // My/Sprites/Faces/МоментальнаяКамера.
        cardCollection.Add(CreateAnItem("Моментальная Камера", 2, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nВ начале раунда: создаёт копию верхней <color=#FFFFFF>КОМНАТЫ</color>."));
        cardCollection.Add(CreateAnItem("Ствол", 4, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПока у вас: Цены в магазине снижены на 25%."));
        cardCollection.Add(CreateAnItem("Рюкзак", 6, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПока у вас: Инвентарь увеличен на 2\n\n(Можно нести больше <color=#551100>ПРЕДМЕТОВ</color>)."));
        cardCollection.Add(CreateAnItem("Слиток", 5,
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nВ конце раунда: увеличивает свою цену на 2."));
        cardCollection.Add(CreateAnItem("Губка", 5, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nВ конце раунда: увеличивает цену каждого вашего <color=#551100>ПРЕДМЕТА</color> на 1."));
        cardCollection.Add(CreateAnItem("Магнит", 4, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПока у вас: МНОЖИТЕЛЬ удвоен.\n\n(Каждый сундук приносит в 2 раза больше монет)"));
        cardCollection.Add(CreateAnItem("Антидор", 0, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПри продаже: Приносит +50%/\n\n(Восстанавливает половину здоровья)"));
        cardCollection.Add(CreateAnItem("Антидот", 4, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПеред смертью: Приносит +30/\n\n(Автоматически спасёт от смерти. Одноразовый)"));
        cardCollection.Add(CreateAnItem("Ботинки", 3, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПока у вас: Урон змеи снижен в 2 раза"));
        cardCollection.Add(CreateAnItem("Аспирин", 4, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПри продаже: Приносит +50/+50\n\n(И лечит, и увеличивает макс. здоровье)"));
        cardCollection.Add(CreateAnItem("Фишка Домино", 4, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПри добавлении новой <color=#FFFFFF>КОМНАТЫ</color> в колоду: каждая <color=#FFFFFF>КОМНАТА</color> в колоде приносит /+2%\n\n(+2% макс. здоровья)"));
        cardCollection.Add(CreateAnItem("Куртка", 4, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПока у вас: Приносит /+100\n\n(100 ед. макс. здоровья)"));
        cardCollection.Add(CreateAnItem("Кольцо Из Крови", 3, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПри получении урона: Приносит /+100%\n\n(Удваивает макс. здоровье)"));
        cardCollection.Add(CreateAnItem("Бургер", 3, 
                                    "<color=#551100>ПРЕДМЕТ</color>\n\nПри продаже: Приносит +100%/\n\n(Полностью восстанавливает здоровье)"));
    }

    /// <summary>
    /// Linear search by exact, case-sensitive shopName; when nothing matches, List.Find returns
    /// null.
    /// </summary>
    public static ZCardData GetCardByShopName(string nameToFind)
    {
        return cardCollection.Find(card => card.shopName == nameToFind);
    }
    
    /** Creates an item */
    private static ZCardData CreateAnItem(string shopName, int price = 0, string description = "...")
    {
        // CreateInstance is needed because ZCardData is a ScriptableObject, and such objects are
        // not constructed with new.
        ZCardData cardData = ScriptableObject.CreateInstance<ZCardData>();
        cardData.shopName = shopName;
        
        // The sprite must sit at My/Sprites/Faces/ plus the shop name without spaces; if it is
        // absent, Resources.Load returns null and illustration stays null.
        string fileName = shopName.Replace(" ", ""); // Remove spaces
        cardData.illustration = Resources.Load<Sprite>("My/Sprites/Faces/" + fileName);
        
        cardData.price = price;
        cardData.description = description;

        return cardData;
    }
    /** Creates a room */
    private static ZCardData CreateARoom(string shopName, string roundName, bool autoDiscard = false, int price = 0, string description = "...")
    {
        ZRoomData cardData = ScriptableObject.CreateInstance<ZRoomData>();
        cardData.shopName = shopName;

        //NOTE: We need illustratoin, unrevealed illustration and either
        // "autodiscard" or room ID to distinguish one from another

        cardData.roundName = roundName;

        //Main Illustration
        string fileName = shopName.Replace(" ", ""); // Remove spaces
        cardData.illustration = Resources.Load<Sprite>("My/Sprites/Faces/" + fileName);

        //Unrevealed Illustrations
        cardData.unrevealedIllustrations = new List<Sprite>();

        // Loads every sprite in the Faces folder only to count those whose names start with
        // Unrevealed plus this room's file name; that count decides how many backs are loaded
        // below.
        var unrevealedIllustrationsCount = Resources.LoadAll<Sprite>("My/Sprites/Faces/")
                                            .Count(s => s.name.StartsWith("Unrevealed" + fileName)); //Находит кол-во крапов
        
        if (unrevealedIllustrationsCount > 0)
        {
            for (int i = 0; i < unrevealedIllustrationsCount; i++)
            {
                var elementName = ""; // Комментим это, если нулевой элемент обязательно должен иметь в конце окончание "1"
                // Index 0 loads the bare name and index i loads suffix i+1. A count of 3 loads
                // UnrevealedЗмея, UnrevealedЗмея2 and UnrevealedЗмея3, and a name ending in 1 is
                // never requested.
                if (i > 0)
                {
                    elementName = (i + 1).ToString();
                }

                Sprite loadedSprite = Resources.Load<Sprite>("My/Sprites/Faces/" + "Unrevealed" + fileName + elementName);
                cardData.unrevealedIllustrations.Add(loadedSprite);
            }
        }

        // Asks Unity to release assets that nothing references any more, such as the extra sprites
        // LoadAll pulled in; this runs once for every room created.
        Resources.UnloadUnusedAssets();  // Unloading Unused Sprites

        cardData.autoDiscard = autoDiscard;
        cardData.price = price;
        
        cardData.description = description;

        return cardData;
    }

    /** Creates an egress */
    private static ZCardData CreateAnEgress(string shopName)
    {
        // Egress sprites come from fixed paths under My/Sprites/Egress rather than from the shop
        // name; price and description keep ZEgressData's defaults.
        ZEgressData cardData = ScriptableObject.CreateInstance<ZEgressData>();
        cardData.shopName = shopName;

        // A missing file leaves its field null, because Resources.Load returns null instead of
        // throwing.
        cardData.back1 = Resources.Load<Sprite>("My/Sprites/Egress/Back1");
        cardData.back2 = Resources.Load<Sprite>("My/Sprites/Egress/Back2");
        cardData.back3 = Resources.Load<Sprite>("My/Sprites/Egress/Back3");

        cardData.illustration = Resources.Load<Sprite>("My/Sprites/Egress/Face");

        cardData.stardog1 = Resources.Load<Sprite>("My/Sprites/Egress/Stardog1");
        cardData.stardog2 = Resources.Load<Sprite>("My/Sprites/Egress/Stardog2");
        cardData.stardog3 = Resources.Load<Sprite>("My/Sprites/Egress/Stardog3");
        cardData.stardog4 = Resources.Load<Sprite>("My/Sprites/Egress/Stardog4");

        cardData.shotgun1 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun1");
        cardData.shotgun2 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun2");
        cardData.shotgun3 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun3");
        cardData.shotgun4 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun4");
        cardData.shotgun5 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun5");
        cardData.shotgun6 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun6");
        cardData.shotgun7 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun7");
        cardData.shotgun8 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun8");
        cardData.shotgun9 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun9");
        cardData.shotgun10 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun10");
        cardData.shotgun11 = Resources.Load<Sprite>("My/Sprites/Egress/Shotgun/Shotgun11");

        return cardData;
    }

    /** Spawns a card. Calls all the necessary scripts and their initializers. */
    public static GameObject SpawnACard(string cardShopName, GameObject zone)
    {
        // With an unknown name, card is null, and the type tests below then take the plain-item
        // branches.
        ZCardData card = GetCardByShopName(cardShopName);

        // Locating gameObject
        GameObject cardGameObject = new GameObject(cardShopName);
        cardGameObject.transform.position = new Vector3(2.13f, -4f, 0f); // Temporary rude way to locate spawned gameObjects
        cardGameObject.transform.rotation = Quaternion.Euler(new Vector3(45,0,0));

        // Add components
        cardGameObject.AddComponent<ZFlipACard>();
        // Rooms get ZRoomInstance, items get ZCardInstance and the egress gets neither; every card
        // gets ZFlipACard and ZCardRenderer.
        if (card is ZRoomData)
        {
            cardGameObject.AddComponent<ZRoomInstance>();
        }
        else if(!(card is ZEgressData))
        {
            cardGameObject.AddComponent<ZCardInstance>();
        }
        ZCardRenderer cardRenderer = cardGameObject.AddComponent<ZCardRenderer>();
        cardRenderer.CardData = card;
        // Stays null for the egress and is used only in the non-egress branch after the renderer
        // is initialized.
        ZCardAnimator cardAnimator = null;
        if(!(card is ZEgressData))
        {
            cardAnimator = cardGameObject.AddComponent<ZCardAnimator>();
            cardGameObject.AddComponent<ZGameObjectMover>();
            cardGameObject.AddComponent<ZCardEffect>();
        }

        // Initializers (dosn't work in Room in start cos of delay)
        // Especially room initialization
        if(!(card is ZEgressData))
        {
            if (card is ZRoomData)
            {
                cardGameObject.GetComponent<ZRoomInstance>().Initialize();
            }
            else
            {
                cardGameObject.GetComponent<ZCardInstance>().Initialize();
            }
        }

        // The renderer initializes after the instance component and before the animator; the
        // egress receives its ZEgressAnimator only now, once its renderer is initialized.
        cardRenderer.Initialize();
        if(card is ZEgressData)
        {
            cardGameObject.AddComponent<ZEgressAnimator>();
        }
        else
        {
            cardAnimator.Initialize();
        }

        // Putting card to the desired zone
        cardGameObject.MoveTo(zone);

        // The returned object already sits in the given zone, so callers need not move it again.
        return cardGameObject;
    }
}
