/*
 * Each test sets up one rule through a Game, mostly by buying an item with Buy or changing
 * ZRunManager's values directly. It then reads static state or the screen. Most item tests also
 * sell the item and check that its effect is undone.
 */
using TMPro;
using UnityEngine;
using Xunit;

/** The rules that the jobs rest on: the items' effects and their removal, the shop, the dealer, the HUD's words. */
public class RuleTests
{
    /// <summary>
    /// Reads the console's current text without the "Консоль:" prefix that Screen adds, so exact
    /// messages can be compared.
    /// </summary>
    private static string Console() => GameObject.Find("TextConsole").GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void TheSidearmLowersTheShopsPricesWhileOwned()
    {
        using Game game = new Game();
        game.Buy("Ствол");
        game.Do("press BackToTheShop", "wait 1");
        // While the sidearm is owned, the chest's price drops from 2 to 1; after the sale it is 2
        // again.
        Assert.Contains("ShopRooms:\n  Сундук, цена 1,", game.Screen);

        game.Sell("Ствол");

        Assert.Contains("ShopRooms:\n  Сундук, цена 2,", game.Screen);
    }

    [Fact]
    public void TheMagnetDoublesMultAndItsSaleTakesBackHalf()
    {
        using Game game = new Game();
        game.Buy("Магнит");
        // The magnet makes the mult 2, so the chest pays 2 and the budget goes from 1 to 3;
        // selling it restores mult 1.
        Assert.Equal(2, ZRunManager.Mult);
        game.PassUntil("Сундук");
        game.Do("press OpenTheDoor", "wait 0.5", "press OpenTheChest", "wait 1");
        Assert.Equal(3, ZRunManager.Budget);

        game.Sell("Магнит");

        Assert.Equal(1, ZRunManager.Mult);
    }

    [Fact]
    public void TheBackpackWidensYourItemsAndRefusesItsSaleWhenTheRestWouldNotFit()
    {
        using Game game = new Game();
        game.Buy("Рюкзак");
        // The backpack raises YourItems' capacity to 7; six items spawned straight into the zone
        // fill it.
        Assert.Contains("Ваши предметы (1/7)", game.Screen);
        foreach (string item in new[] { "Губка", "Слиток", "Бургер", "Куртка", "Аспирин", "Ботинки" })
        {
            ZCardSpawner.SpawnACard(item, Zone.YourItems.GO);
        }

        // Without the backpack the seven items would not fit, so the sale is refused with a
        // console message and nothing leaves.
        game.Sell("Рюкзак");
        Assert.Equal("Без рюкзака тебе не унести все предметы.", Console());
        Assert.Equal(7, Game.Count(Zone.YourItems.GO));

        // With one item moved to Pool, six remain. Leaning forward and clicking the sell label now
        // sells the backpack, leaving five items in a zone of capacity 5.
        GameObject.Find("Губка").MoveTo(Zone.Pool.GO);
        game.Do("scroll 1", "wait 1");
        game.Click("YourItems", "Рюкзак", "«ПРОДАТЬ»");
        Assert.Equal(5, Game.Count(Zone.YourItems.GO));
        Assert.Equal(5, Zone.YourItems.GO.GetComponent<ZSplineManager>().Capacity);
    }

    [Fact]
    public void TheBootsHalveTheSnakesBiteWhileOwned()
    {
        using Game game = new Game();
        game.Buy("Ботинки");
        game.PassUntil("Змея");
        game.Do("press OpenTheDoor", "wait 1");
        // The boots halve the bite from 25 to 12.5, so health falls from 100 to 87.5.
        Assert.Equal(87.5f, ZRunManager.Health);

        game.Sell("Ботинки");

        Assert.Equal(25f, ZRunManager.SnakeDamage);
    }

    [Fact]
    public void TheJacketRaisesTheMaximumAndItsSaleBringsHealthDownToTheNewMaximum()
    {
        using Game game = new Game();
        game.Buy("Куртка");
        // The jacket raises the maximum from 100 to 200, so 60 more health reaches 160.
        ZRunManager.IncreaseHealth(60);
        Assert.Contains("Здоровье: 160.0/200.0", game.Screen);

        game.Sell("Куртка");

        // Selling the jacket brings the maximum back to 100 and cuts health from 160 down to it.
        Assert.Contains("Здоровье: 100.0/100.0", game.Screen);
    }

    [Fact]
    public void AtTheRoundsEndTheGoldBarGainsTwoAndTheSpongeOneForEachItem()
    {
        using Game game = new Game();
        ZCardInstance goldBar = game.Buy("Слиток").GetComponent<ZCardInstance>();
        ZCardInstance sponge = game.Buy("Губка").GetComponent<ZCardInstance>();
        // The gold bar starts at price 3; at the round's end, on reaching the shop, it is 6 and
        // the sponge 4.
        Assert.Equal(3, goldBar.Price);

        game.Do("press BackToTheShop", "wait 1");

        Assert.Equal(6, goldBar.Price);
        Assert.Equal(4, sponge.Price);
    }

    [Fact]
    public void SellingTheBurgerAspirinOrAntidorHeals()
    {
        using Game game = new Game();
        foreach (string item in new[] { "Бургер", "Аспирин", "Антидор" })
        {
            game.Buy(item);
        }
        // After 90 damage each sale heals: Антидор brings health to 60, Аспирин to 110 and Бургер
        // to the maximum of 150.
        ZRunManager.IncreaseHealth(-90);

        game.Sell("Антидор");
        Assert.Equal(60f, ZRunManager.Health);
        game.Sell("Аспирин");
        Assert.Contains("Здоровье: 110.0/150.0", game.Screen);
        game.Sell("Бургер");
        Assert.Contains("Здоровье: 150.0/150.0", game.Screen);
    }

    [Fact]
    public void TheAntidoteSavesFromDeathOnce()
    {
        using Game game = new Game();
        GameObject antidote = game.Buy("Антидот");
        game.PassUntil("Мимик");

        // The mimic's chest would kill, but the antidote leaves health at 30 and returns to Pool,
        // so no black screen appears.
        game.Do("press OpenTheDoor", "wait 0.5", "press OpenTheChest", "wait 2");
        Assert.Equal(30f, ZRunManager.Health);
        Assert.Equal(Zone.Pool.GO.transform, antidote.transform.parent);
        Assert.DoesNotContain("Чёрный экран", game.Screen);

        // With the antidote spent, the next drop to zero ends the run as usual.
        ZRunManager.IncreaseHealth(-30);
        game.Do("wait 1.5");
        Assert.Contains("Чёрный экран", game.Screen);
    }

    [Fact]
    public void TheDominoRaisesTheMaximumForEachRoomWhenARoomIsAdded()
    {
        using Game game = new Game();
        game.Buy("Фишка Домино");

        // Adding a chest while the domino is owned raises the maximum from 100 to 112.
        ZRunDeckManager.AddAChest();

        Assert.Contains("Здоровье: 100.0/112.0", game.Screen);
    }

    [Fact]
    public void TheRingDoublesTheMaximumOnDamage()
    {
        using Game game = new Game();
        game.Buy("Кольцо Из Крови");

        // The first damage doubles the maximum from 100 to 200, with health at 90; healing 10 does
        // not change the maximum.
        ZRunManager.IncreaseHealth(-10);
        Assert.Contains("Здоровье: 90.0/200.0", game.Screen);
        ZRunManager.IncreaseHealth(10);
        Assert.Equal(200f, ZRunManager.MaxHealth);
    }

    [Fact]
    public void TheInstantCameraCopiesTheTopRoomAtTheRoundsStart()
    {
        using Game game = new Game();
        game.Buy("Моментальная Камера");
        game.Do("press BackToTheShop", "wait 1", "press StartNewRound", "wait 1");

        // Deck child 0 is the top room; the camera's copy is the sixth run card, index 5, with the
        // same shop name.
        string top = Zone.Deck.GO.transform.GetChild(0).name;
        Assert.Equal(6, ZRunDeckManager.Cards.Count);
        Assert.Equal(top, ZRunDeckManager.Cards[5].shopName);
        Assert.Equal($"Карта \"{top}\" добавлена в колоду", Console());
    }

    [Fact]
    public void TheDogBitesHarderAfterEachRound()
    {
        using Game game = new Game();
        game.Do("press BackToTheShop", "wait 1", "press StartNewRound", "wait 1");
        game.PassUntil("Egress");

        // In the second round the dog bites for 45 instead of 30, leaving 55.
        game.Do("wait 4.5");

        Assert.Equal(55f, ZRunManager.Health);
    }

    [Fact]
    public void TheDealerIgnoresWhatDoesNotFitTheHand()
    {
        using Game game = new Game();
        ZDealer dealer = GameObject.Find("Dealer").GetComponent<ZDealer>();

        // Pressing OpenTheDoor 0.45 seconds after a pass, while the next card is still arriving,
        // changes nothing.
        game.Do("tap right", "wait 0.45", "press OpenTheDoor", "wait 1");
        Assert.Equal(1, Game.Count(Zone.HandBackUp.GO));
        Assert.Equal(0, Game.Count(Zone.HandFaceUp.GO));

        game.PassUntil("Сундук");
        game.Do("press OpenTheDoor", "wait 0.5");
        // With a chest face up, door actions called straight on the dealer are ignored.
        dealer.OpenTheDoor();
        dealer.LeaveTheDoor();
        game.Do("wait 1");
        Assert.Equal(1, Game.Count(Zone.HandFaceUp.GO));

        game.Do("press BackToTheShop", "wait 1");
        Assert.DoesNotContain("OpenTheChest", game.Screen);
        game.Do("press StartNewRound", "wait 1");
        game.PassUntil("Egress");
        // Passing is ignored while Egress is in hand, so Egress stays.
        dealer.LeaveTheDoor();
        game.Do("wait 1");
        Assert.Equal("Egress", Game.Hand);
    }

    [Fact]
    public void AFullZoneTakesNoMoreCards()
    {
        using Game game = new Game();

        // HandBackUp already holds its one card, so the new card gets no parent and is destroyed
        // by hand.
        GameObject card = ZCardSpawner.SpawnACard("Змея", Zone.HandBackUp.GO);

        Assert.Null(card.transform.parent);
        Assert.Equal(1, Game.Count(Zone.HandBackUp.GO));
        Object.Destroy(card);
    }

    [Fact]
    public void HealthBudgetAndMultStayWithinTheirBounds()
    {
        using Game game = new Game();

        // Health stops at the maximum of 100, and budget and mult stop at 0. Mult is set back to 1
        // before health is taken to 0, which ends the run.
        ZRunManager.IncreaseHealth(50);
        Assert.Equal(100f, ZRunManager.Health);
        ZRunManager.IncreaseBudget(-5);
        Assert.Equal(0, ZRunManager.Budget);
        ZRunManager.IncreaseMult(-5);
        Assert.Equal(0, ZRunManager.Mult);
        ZRunManager.IncreaseMult(1);

        ZRunManager.IncreaseHealth(-150);
        Assert.Equal(0f, ZRunManager.Health);
        game.Do("wait 1.5");
        Assert.Contains("Чёрный экран", game.Screen);
    }

    [Fact]
    public void TheConsoleCountsCoinsInRussianPlurals()
    {
        using Game game = new Game();
        // The budget goes 2, 5, 16, 15, 11, 6, never below zero, so each change writes its own
        // message. The word for coins takes one form after 1, another after 3 and 4, and a third
        // after 5 and 11, and the verb agrees.
        string[] expected = { "Получена 1 монета", "Получено 3 монеты", "Получено 11 монет", "Потрачена 1 монета", "Потрачено 4 монеты", "Потрачено 5 монет" };
        int[] changes = { 1, 3, 11, -1, -4, -5 };

        for (int i = 0; i < changes.Length; i++)
        {
            ZRunManager.IncreaseBudget(changes[i]);
            Assert.Equal(expected[i], Console());
        }
        // Raising the maximum writes its own message, with the amount to one decimal place.
        ZRunManager.IncreaseMaxHealth(20);
        Assert.Equal("Макс. здоровье повышено на 20.0 ед.", Console());
    }

    [Fact]
    public void TheResultCountsRoundsInRussianPluralsOnceTheTutorialHasBegun()
    {
        using Game game = new Game();
        ZResultText result = GameObject.Find("ResultText").GetComponent<ZResultText>();

        // 21 ends in 1 but not 11, so it takes the singular; 3 takes the few-form, while 12 and 5
        // take the many-form.
        Assert.Equal("КОНЕЦ ИГРЫ\n\nПройден 21 раунд", result.GetPassedRoundsText(21));
        Assert.Equal("КОНЕЦ ИГРЫ\n\nПройдено 3 раунда", result.GetPassedRoundsText(3));
        Assert.Equal("КОНЕЦ ИГРЫ\n\nПройдено 12 раундов", result.GetPassedRoundsText(12));
        Assert.Equal("КОНЕЦ ИГРЫ\n\nПройдено 5 раундов", result.GetPassedRoundsText(5));
        // With the tutorial set back to Started, the same call returns no text.
        Game.SetTutorial(ZMetaManager.TutorialPhase.Started);
        Assert.Equal("", result.GetPassedRoundsText(3));
    }
}
