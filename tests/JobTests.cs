/*
 * Each test plays one job of the game from start to finish. It builds a fresh Game (seed 7 unless
 * given) and drives it with the typed commands the example reads, such as "press", "tap", "click",
 * "scroll" and "wait". It then checks the Screen text alongside the static managers and zones. The
 * waits matter, since cards move between zones over time. The using declaration runs Game.Dispose
 * at each test's end, which fails the test on any script exception.
 */
using UnityEngine;
using Xunit;

/** One test for each job of the game, played through the example's scene and input. */
public class JobTests
{
    [Fact]
    public void TheStartDealsTheFirstDoorWithTheHudAndItsHints()
    {
        using Game game = new Game(ZMetaManager.TutorialPhase.Started);

        // At Started the HUD adds a bracketed hint after each value; the tests that start at
        // Finished expect the same line without them.
        string screen = game.Screen;
        Assert.Contains("Здоровье: 100.0/100.0 (здоровье) | Монеты: 1 (монеты)", screen);
        Assert.Contains("Кнопки: OpenTheDoor «Открыть», LeaveTheDoor «Пройти мимо (ПКМ)», BackToTheShop «Пойти в магазин»\n", screen);
        // The round opens with five cards face down in the deck and one dealt face down to
        // HandBackUp, which Screen lists as "рубашка".
        Assert.Contains("Deck: 5, рубашкой вверх\nHandBackUp:\n  рубашка\n", screen);
        Assert.DoesNotContain("Чёрный экран", screen);
        // Egress sits at index 4, the last of the deck's five children.
        Assert.Equal("Egress", Zone.Deck.GO.transform.GetChild(4).name);
    }

    [Fact]
    public void OpeningTheSnakesDoorBitesAQuarterOfHealthAndDrawsTheNextCard()
    {
        using Game game = new Game();
        // PassUntil fails if it reaches Egress or makes twelve passes first, so this rests on seed
        // 7 dealing Змея before Egress.
        game.PassUntil("Змея");
        // The count is taken here so the draw is checked relative to it, however many doors
        // PassUntil passed.
        int deck = Game.Count(Zone.Deck.GO);

        game.Do("press OpenTheDoor", "wait 1");

        // The bite takes 25 of the starting 100 health, leaving 75.
        Assert.Equal(75f, ZRunManager.Health);
        Assert.Contains("Консоль: Здоровье снижено на 25.0 ед.", game.Screen);
        Assert.Equal(deck - 1, Game.Count(Zone.Deck.GO));
        Assert.Equal(0, Game.Count(Zone.HandFaceUp.GO));
        Assert.NotNull(Game.Hand);
    }

    [Fact]
    public void OpeningARoomsDoorTurnsItFaceUpAndOffersTheChest()
    {
        using Game game = new Game();
        game.PassUntil("Мимик");

        game.Do("press OpenTheDoor", "wait 0.5");

        string screen = game.Screen;
        // Screen shows a face-up room as "?" with its card name in brackets; the chest's buttons
        // replace the door's.
        Assert.Contains("HandFaceUp:\n  ? [Мимик]", screen);
        Assert.Contains("Кнопки: OpenTheChest «Открыть», LeaveTheChest «Пройти мимо (ПКМ)», BackToTheShop «Пойти в магазин»\n", screen);
    }

    [Fact]
    public void PassingADoorDiscardsItAndDrawsTheNextCard()
    {
        using Game game = new Game();
        // The card is held before the tap so its parent can be checked after it has left the hand.
        Transform first = Zone.HandBackUp.GO.transform.GetChild(0);

        // The tap sends the card to Bin at once; drawing the next card needs the second that
        // follows.
        game.Do("tap right");
        Assert.Equal(Zone.Bin.GO.transform, first.parent);

        game.Do("wait 1");
        Assert.Equal(4, Game.Count(Zone.Deck.GO));
        Assert.Equal(1, Game.Count(Zone.HandBackUp.GO));
        // Pressing and releasing the right mouse button, the "(ПКМ)" of the pass label, passes the
        // next door too, so the deck falls to three.
        game.Do("down rmb", "up rmb", "wait 1");
        Assert.Equal(3, Game.Count(Zone.Deck.GO));
    }

    [Fact]
    public void OpeningTheChestTurnsUpItsTrueFaceAndTheChestPaysMult()
    {
        using Game game = new Game();
        game.PassUntil("Сундук");
        game.Do("press OpenTheDoor", "wait 0.5", "press OpenTheChest", "wait 0.2");

        // At 0.2 seconds the chest shows its third side before paying. The next 0.3 takes the
        // budget from 1 to 2, one coin at mult 1. A further 0.5 clears the zone and brings the
        // door's buttons back.
        Assert.Contains("HandThirdSideUp:\n  ? [Сундук]", game.Screen);
        Assert.DoesNotContain("OpenTheChest", game.Screen);
        game.Do("wait 0.3");
        Assert.Equal(2, ZRunManager.Budget);
        Assert.Contains("Консоль: Получена 1 монета", game.Screen);
        game.Do("wait 0.5");
        Assert.Equal(0, Game.Count(Zone.HandThirdSideUp.GO));
        Assert.Contains("Кнопки: OpenTheDoor", game.Screen);
    }

    [Fact]
    public void PassingTheChestDiscardsItAndBringsTheNextDoor()
    {
        using Game game = new Game();
        game.PassUntil("Сундук");
        game.Do("press OpenTheDoor", "wait 0.5");
        // The chest is held while still face up, to check where leaving sends it.
        Transform chest = Zone.HandFaceUp.GO.transform.GetChild(0);

        game.Do("press LeaveTheChest");
        Assert.Equal(Zone.Bin.GO.transform, chest.parent);

        game.Do("wait 1");
        // Passing the chest pays nothing: the budget stays at its starting 1.
        Assert.Equal(1, ZRunManager.Budget);
        Assert.Contains("Кнопки: OpenTheDoor «Открыть», LeaveTheDoor «Пройти мимо (ПКМ)», BackToTheShop", game.Screen);
    }

    [Fact]
    public void TheEgressDogAttacksIsShotAndTheDoorLeadsToTheShop()
    {
        using Game game = new Game();
        game.PassUntil("Egress");
        // After 4.5 seconds with Egress in hand, the dog takes 30 of 100 health. The door button
        // is hidden meanwhile, so pressing it returns the example's message instead of acting.
        game.Do("wait 4.5");
        Assert.Equal(70f, ZRunManager.Health);
        Assert.Contains("Подсказка: Зажми ПКМ", game.Screen);
        Assert.Equal("Кнопки OpenTheDoor нет на экране", game.Do("press OpenTheDoor"));

        // A left click alone only moves Egress on to WaitingForShoot. The shot comes from the next
        // sequence, with right held while left is tapped.
        game.Do("tap lmb", "wait 1");
        Assert.Contains("Egress (WaitingForShoot)", game.Screen);
        game.Do("down right", "wait 1", "tap left", "up right", "wait 2");
        Assert.Contains("Egress (WaitingForOpening)", game.Screen);
        game.Do("press OpenTheDoor", "wait 2.5");

        string screen = game.Screen;
        Assert.Contains("StartNewRound «Начать 2-й раунд»", screen);
        Assert.DoesNotContain("OpenTheDoor", screen);
        Assert.Contains("ShopItems:", screen);
        // Reaching the shop counts the round as passed, and StartNewRound names the second round.
        Assert.Equal(1, ZRunManager.NumberOfPassedRounds);
        game.Do("wait 1");
        // One passed round puts the progress bar at 0.1, to three decimals; the won screen comes
        // after ten rounds in TenRoundsShowTheWonScreenForTenSeconds.
        Assert.Equal(0.1f, GameObject.Find("ProgressBar").GetComponent<UnityEngine.UI.Slider>().value, 3);
    }

    [Fact]
    public void GoingToTheShopEarlyDiscardsTheRestOfTheRound()
    {
        using Game game = new Game();

        game.Do("press BackToTheShop", "wait 1");

        // Going to the shop early empties both deck and hand, yet still counts one passed round.
        Assert.Equal(0, Game.Count(Zone.Deck.GO) + Game.Count(Zone.HandBackUp.GO));
        Assert.Equal(1, ZRunManager.NumberOfPassedRounds);
        Assert.Contains("StartNewRound «Начать 2-й раунд»", game.Screen);
        Assert.DoesNotContain("BackToTheShop", game.Screen);
    }

    [Fact]
    public void TheFirstShopOffersTheAntidorThePagerAThirdItemAndAChestWithPrices()
    {
        using Game game = new Game();

        game.Do("press BackToTheShop", "wait 1");

        // Антидор is the last child and Пэйджер the second; child 0 holds the third item, whose
        // name the test does not fix.
        Transform items = Zone.ShopItems.GO.transform;
        Assert.Equal(3, items.childCount);
        Assert.Equal("Антидор", items.GetChild(2).name);
        Assert.Equal("Пэйджер", items.GetChild(1).name);
        string screen = game.Screen;
        Assert.Contains("  Антидор, цена 0, лицо", screen);
        Assert.Contains("  Пэйджер, цена 1, лицо", screen);
        Assert.Contains("ShopRooms:\n  Сундук, цена 2, лицо", screen);
        // The index chain follows the card prefab's hierarchy down to the price label and must
        // change with it.
        RectTransform priceLabel = (RectTransform)items.GetChild(2).GetChild(3).GetChild(1).GetChild(0).GetChild(0);
        Assert.Equal(-3f, priceLabel.anchorMin.y);
        Assert.Equal(1f, priceLabel.anchorMax.y);
    }

    [Fact]
    public void BuyingAnItemTakesItsPriceOrAsksForTheMoneyFirst()
    {
        using Game game = new Game();
        game.Do("press BackToTheShop", "wait 1");
        // The third item is held by its Transform because its name varies; the name is read for
        // clicking and its parent checked afterwards.
        Transform third = Zone.ShopItems.GO.transform.GetChild(0);

        // Click is called without Leaning, since in the shop the camera already leans forward.
        game.Click("ShopItems", "Пэйджер");
        game.Click("ShopItems", "Пэйджер", "«КУПИТЬ»");
        // Пэйджер costs 1, taking the starting budget of 1 to 0.
        Assert.Equal(0, ZRunManager.Budget);
        Assert.Contains("YourItems:\n  Пэйджер, лицо", game.Screen);

        game.Click("ShopItems", third.name);
        game.Click("ShopItems", third.name, "«КУПИТЬ»");
        // With no money left, the third item is refused with a console message and stays in
        // ShopItems.
        Assert.Contains("Консоль: Деньги вперёд.", game.Screen);
        Assert.Equal(Zone.ShopItems.GO.transform, third.parent);
    }

    [Fact]
    public void BuyingTheRoomAddsAChestToTheDeck()
    {
        using Game game = new Game();
        // The extra coin makes the budget 2, the chest's price, so the purchase leaves 0.
        ZRunManager.IncreaseBudget(1);
        game.Do("press BackToTheShop", "wait 1");

        game.Click("ShopRooms", "Сундук");
        game.Click("ShopRooms", "Сундук", "«КУПИТЬ»");

        Assert.Equal(0, ZRunManager.Budget);
        // The room joins the run's deck, going from five cards to six; the label shows the limit
        // of twelve.
        Assert.Equal(6, ZRunDeckManager.Cards.Count);
        Assert.Contains("Консоль: Потрачено 2 монеты", game.Screen);
        Assert.Contains("Все карты в вашей колоде (6/12)", game.Screen);
        Assert.DoesNotContain("ShopRooms", game.Screen);
    }

    [Fact]
    public void SellingAnItemReturnsItToThePoolForItsSalePrice()
    {
        using Game game = new Game();
        // Buy adds the item's price to the budget before buying it, so the budget is back at 1
        // here.
        game.Buy("Губка");
        Assert.Equal(1, ZRunManager.Budget);

        game.Sell("Губка");

        // The sale pays 3, taking the budget from 1 to 4.
        Assert.Equal(4, ZRunManager.Budget);
        Assert.Equal(0, Game.Count(Zone.YourItems.GO));
        Assert.Contains("Консоль: Получено 3 монеты", game.Screen);
    }

    [Fact]
    public void AnItemActsAtTheStartOfTheRound()
    {
        using Game game = new Game();
        game.Buy("Пэйджер");
        // The pager acts only when a round starts, so the test visits the shop and starts one
        // before reading the console.
        game.Do("press BackToTheShop", "wait 1", "press StartNewRound", "wait 1");

        // The card and position depend on the deal: any of the three rooms, at positions 1 to 5.
        Assert.Matches("Консоль: Новое сообщение: карта (Сундук|Мимик|Змея) будет [1-5]-й по счёту", game.Screen);
    }

    [Fact]
    public void StartingTheNextRoundDealsTheDeckAgain()
    {
        using Game game = new Game();
        game.Do("press BackToTheShop", "wait 1");

        game.Do("press StartNewRound", "wait 1");

        // A new round refills the deck to five, deals one to the hand and swaps StartNewRound for
        // the door's buttons.
        Assert.Equal(5, Game.Count(Zone.Deck.GO));
        Assert.Equal(1, Game.Count(Zone.HandBackUp.GO));
        Assert.Contains("OpenTheDoor «Открыть», LeaveTheDoor «Пройти мимо (ПКМ)», BackToTheShop", game.Screen);
        Assert.DoesNotContain("StartNewRound", game.Screen);
    }

    [Fact]
    public void LeaningForwardHidesTheRoundsButtonsAndLeaningBackBringsThemBack()
    {
        using Game game = new Game();

        // Scrolling up leans forward, to view index 1, which hides the round's buttons.
        game.Do("scroll 1", "wait 1");
        Assert.DoesNotContain("OpenTheDoor", game.Screen);
        Assert.Equal(1, Camera.main.GetComponent<ZCamera>().numberOfCurrentViewSpinHolder);

        // Tapping down shows a view with the round's buttons and a Forward button; pressing
        // Forward leans again and Back replaces them.
        game.Do("tap down", "wait 1");
        Assert.Contains("Кнопки: Forward «Наклонится вперёд (Скролль вверх)», OpenTheDoor «Открыть»", game.Screen);
        game.Do("press Forward", "wait 1");
        Assert.Contains("Back «Наклониться назад (Скролль вниз)»", game.Screen);
        Assert.DoesNotContain("OpenTheDoor", game.Screen);
    }

    [Fact]
    public void TheFullDeckLaysOutEveryCardOfTheRunFaceUpAndCollapses()
    {
        using Game game = new Game();

        // Two taps up lay out the run's five cards face up in FullDeck1, the three rooms among
        // them.
        game.Do("tap up", "tap up", "wait 1");

        string screen = game.Screen;
        Assert.Equal(5, Game.Count(Zone.FullDeck1.GO));
        foreach (string room in new[] { "Змея", "Мимик", "Сундук" })
        {
            Assert.Contains($"\n  {room}, лицо", screen);
        }
        Assert.Contains("Надписи: Все карты в вашей колоде (5/12)", screen);

        game.Do("scroll -1", "wait 1");
        Assert.Equal(0, Game.Count(Zone.FullDeck1.GO));
    }

    [Fact]
    public void TheZoomSliderMovesTheCameraBetweenItsNearAndFarPoints()
    {
        using Game game = new Game();
        ZViewMover views = GameObject.Find("Views").GetComponent<ZViewMover>();

        // Slider 1 puts the camera at regMaxZoom and 0 at regMinZoom, compared within 0.001.
        game.Do("slider 1", "wait 0.1");
        Vector3 near = Camera.main.transform.position;
        game.Do("slider 0", "wait 0.1");
        Vector3 far = Camera.main.transform.position;

        Assert.True(Vector3.Distance(views.regMaxZoom.position, near) < 0.001f);
        Assert.True(Vector3.Distance(views.regMinZoom.position, far) < 0.001f);
    }

    [Fact]
    public void HoveringACardInTheShopShowsItsTooltip()
    {
        using Game game = new Game();
        game.Do("press BackToTheShop", "wait 1");
        // Click moves the pointer onto the face, so Screen lists the card with its coordinates and
        // its tooltip.
        game.Click("ShopItems", "Антидор");

        Assert.Contains("Антидор, цена 0, лицо (", game.Screen);
        Assert.Contains("подсказка «Антидор: <color=#551100>ПРЕДМЕТ</color>  При продаже: Приносит +50%/", game.Screen);

        // Moving the pointer to the corner ends the hover; half a second later the tooltip is
        // gone.
        game.Do("point 0 0", "wait 0.5");
        Assert.DoesNotContain("подсказка", game.Screen);
    }

    [Fact]
    public void DeathShowsTheResultThenANewRunStartsClean()
    {
        using Game game = new Game();
        // The jacket gives YourItems a card, so the test can see the items cleared at death.
        game.Buy("Куртка");
        game.Do("press BackToTheShop", "wait 1", "press StartNewRound", "wait 1");
        game.PassUntil("Мимик");

        // Opening the Мимик's chest ends the run: the black screen counts one passed round and
        // YourItems is empty.
        game.Do("press OpenTheDoor", "wait 0.5", "press OpenTheChest", "wait 1.5");
        Assert.Contains("Чёрный экран: КОНЕЦ ИГРЫ  Пройден 1 раунд", game.Screen);
        Assert.Equal(0, Game.Count(Zone.YourItems.GO));

        // 1.5 seconds later a new run starts with the starting health, coins and five-card deck,
        // and no passed rounds.
        game.Do("wait 1.5");
        string screen = game.Screen;
        Assert.DoesNotContain("Чёрный экран", screen);
        Assert.Contains("Здоровье: 100.0/100.0 | Монеты: 1", screen);
        Assert.Equal(5, ZRunDeckManager.Cards.Count);
        Assert.Equal(0, ZRunManager.NumberOfPassedRounds);
        Assert.Contains("Deck: 5, рубашкой вверх\nHandBackUp:\n  рубашка\n", screen);
    }

    [Fact]
    public void TenRoundsShowTheWonScreenForTenSeconds()
    {
        using Game game = new Game();
        // Nine rounds go through the shop and a new round, so the tenth trip to the shop wins.
        for (int round = 1; round < 10; round++)
        {
            game.Do("press BackToTheShop", "wait 1", "press StartNewRound", "wait 1");
        }

        game.Do("press BackToTheShop", "wait 2.5");
        Assert.Contains("Экран победы", game.Screen);
        // The won screen hides the progress bar's canvas with alpha 0 and leaves after ten
        // seconds.
        Assert.Equal(0, GameObject.Find("ProgressBarCanvas").GetComponent<CanvasGroup>().alpha);
        game.Do("wait 10");
        Assert.DoesNotContain("Экран победы", game.Screen);
    }

    [Fact]
    public void TheHudFollowsHealthAndBudgetAndTheConsoleFadesOut()
    {
        using Game game = new Game();

        // Health 100 less 12.5 is 87.5, and the budget 1 plus 4 is 5.
        ZRunManager.IncreaseHealth(-12.5f);
        ZRunManager.IncreaseBudget(4);
        game.Do("wait 0.5");

        Assert.Contains("Здоровье: 87.5/100.0 | Монеты: 5", game.Screen);
        Assert.Contains("Консоль: Получено 4 монеты", game.Screen);
        game.Do("wait 7");
        Assert.DoesNotContain("Консоль", game.Screen);
    }

    [Fact]
    public void TheTutorialHintsStayUntilTheRunAfterThreeShops()
    {
        using Game game = new Game(ZMetaManager.TutorialPhase.Started);
        // Three shop visits at Started reach Lesson3IsPassed, yet the hints stay this run, as
        // "Монеты: 2 (монеты)" shows.
        for (int shop = 0; shop < 3; shop++)
        {
            game.Do("press BackToTheShop", "wait 1", "press StartNewRound", "wait 1");
        }
        ZRunManager.IncreaseBudget(1);
        Assert.Equal(ZMetaManager.TutorialPhase.Lesson3IsPassed, ZMetaManager.Tutorial_Phase);
        Assert.Contains("Монеты: 2 (монеты)", game.Screen);

        // Taking health to zero ends the run; the next one, three seconds later, starts at
        // Finished without hints.
        ZRunManager.IncreaseHealth(-ZRunManager.Health);
        game.Do("wait 3");

        Assert.Equal(ZMetaManager.TutorialPhase.Finished, ZMetaManager.Tutorial_Phase);
        Assert.Contains("Здоровье: 100.0/100.0 | Монеты: 1 |", game.Screen);
    }

    [Fact]
    public void EveryFrameTheFpsCountsTheButtonsHoverAndTheDiscardedCardsAreCollected()
    {
        using Game game = new Game();
        Transform text = GameObject.Find("LeaveTheDoor").transform.GetChild(0);

        // Two seconds after a pass the FPS counter reads 60, and the card sent to Bin has been
        // collected from it.
        game.Do("tap right", "wait 2");

        Assert.Contains("| 60 FPS", game.Screen);
        Assert.Equal(0, Game.Count(Zone.Bin.GO));
        // Player.Do is called directly, so no wait follows the press; the label is already scaled
        // past 1.01.
        game.Player.Do("press LeaveTheDoor");
        Assert.True(text.localScale.x > 1.01f);
    }
}
