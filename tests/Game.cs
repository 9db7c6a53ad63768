using System;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game's static state lives on from one scene to the next, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/** A new scene of the game, built and played through the example as a player types at it. */
public sealed class Game : IDisposable
{
    public readonly Player Player;

    /** Starts the game for a player whose tutorial stands at the given phase, and lets it deal the first round. */
    public Game(ZMetaManager.TutorialPhase tutorial = ZMetaManager.TutorialPhase.Finished, int seed = 7)
    {
        // The phase is written before the scene loads, so the first round is dealt with it already
        // in place.
        SetTutorial(tutorial);
        // Static, so it would carry over from the previous test's scene; every new game clears it
        // before loading.
        ZMetaManager.firstAppearance = false;
        Player = new Player(Scene.Load(seed));
        EngineHost.RunFor(3);
    }

    /** The player's tutorial progress, which the game keeps from one run to the next. */
    public static void SetTutorial(ZMetaManager.TutorialPhase phase)
    {
        // A private static field set by name; if the field is renamed, GetField returns null and
        // SetValue throws a NullReferenceException. Every Game constructor sets it again, so a
        // change made inside one test does not reach the next.
        typeof(ZMetaManager).GetField("tutorialPhase", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, phase);
    }

    public string Screen => Player.Screen();

    /// <summary>
    /// Null while the hand is empty, so callers can compare it without a child lookup throwing.
    /// </summary>
    public static string Hand => Zone.HandBackUp.GO.transform.childCount == 0 ? null : Zone.HandBackUp.GO.transform.GetChild(0).name;

    public static int Count(GameObject zone) => zone.transform.childCount;

    public string Do(params string[] lines)
    {
        // Collects whatever Player.Do prints for each line, in order; stays empty when nothing is
        // printed.
        string printed = "";
        foreach (string line in lines)
        {
            printed += Player.Do(line);
        }
        return printed;
    }

    /** Passes the doors until the named card is in hand. */
    public void PassUntil(string card)
    {
        // The condition is checked before the assertion, so PassUntil("Egress") stops on the
        // egress instead of failing.
        for (int passed = 0; Hand != card; passed++)
        {
            // Meeting the egress first means the card was not dealt this round; the cap of 12
            // stops the loop if the hand never changes.
            Assert.True(passed < 12 && Hand != "Egress", $"no {card} left in the deck:\n{Screen}");
            Do("tap right", "wait 1");
        }
    }

    /** Walks to the egress, shoots the dog and opens the door to the shop. */
    public void OpenTheEgress()
    {
        PassUntil("Egress");
        // The dog attacks 4.5 seconds after the egress is in hand, the right mouse button aims and
        // the left one shoots, and the door is offered only after that.
        Do("wait 4.5", "down rmb", "wait 1", "tap lmb", "up rmb", "wait 2", "press OpenTheDoor", "wait 2.5");
    }

    /** Clicks where the screen shows the card's face or label in that zone. */
    public void Click(string zone, string card, string what = "лицо")
    {
        string screen = Screen;
        // A zone is a header line followed by lines indented two spaces, as in "ShopRooms:\n
        // Сундук, цена 2, лицо (x, y)".
        Match section = Regex.Match(screen, $"^{zone}:\n((?:  .*\n)+)", RegexOptions.Multiline);
        // "[, ]" after the name stops "Сундук" from matching a longer name that begins with it;
        // the lazy ".*?" takes the first matching label on the line.
        Match point = Regex.Match(section.Groups[1].Value, $"^  {Regex.Escape(card)}[, ].*?{Regex.Escape(what)} \\((\\d+), (\\d+)\\)", RegexOptions.Multiline);
        Assert.True(point.Success, $"{card}: {what} is not on the screen in {zone}:\n{screen}");
        Do($"click {point.Groups[1].Value} {point.Groups[2].Value}", "wait 0.5");
    }

    /** Buys the item as a player does: it is put in the shop with its price in hand, then its face and «КУПИТЬ» are clicked. */
    public GameObject Buy(string item)
    {
        // Adding exactly the item's price before buying leaves the budget as it was once the
        // purchase is paid.
        GameObject card = ZCardSpawner.SpawnACard(item, Zone.ShopItems.GO);
        ZRunManager.IncreaseBudget(card.GetComponent<ZCardInstance>().Price);
        Leaning(() =>
        {
            Click("ShopItems", item);
            Click("ShopItems", item, "«КУПИТЬ»");
        });
        // A purchase the game refused would leave the card in ShopItems.
        Assert.Equal(Zone.YourItems.GO.transform, card.transform.parent);
        return card;
    }

    public void Sell(string item)
    {
        Leaning(() =>
        {
            Click("YourItems", item);
            Click("YourItems", item, "«ПРОДАТЬ»");
        });
    }

    /** Leans forward over the table for the clicks, unless the player already does, as in the shop. */
    private void Leaning(Action clicks)
    {
        // Zero means upright; scrolling once leans forward and sets it to 1.
        bool upright = Camera.main.GetComponent<ZCamera>().numberOfCurrentViewSpinHolder == 0;
        if (upright) Do("scroll 1", "wait 1");
        clicks();
        // The view is put back only if it was leaned here, so it ends the way it began.
        if (upright) Do("scroll -1", "wait 1");
    }

    /** Ends the run the game's own way (the items go back to the pool, undoing their effects), unloads the scene,
        and fails the test if a script threw while it played. */
    public void Dispose()
    {
        ZEventHolder.OnPlayerBlinded?.Invoke();
        // The errors are copied before unloading, so any thrown by the unload are not counted. The
        // assertion comes last, so the scene is unloaded even when it fails.
        Exception[] errors = EngineHost.Errors.ToArray();
        EngineHost.UnloadScene();
        Assert.Empty(errors);
    }
}
