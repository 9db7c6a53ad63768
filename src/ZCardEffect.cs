/*
 * Turns a purchased item card into a passive effect keyed by its shop name. OnCardAdded, called
 * from outside, sets the card's sell price and then lets each per-item add method compare the
 * card's shop name with its own name. The names are distinct, so at most one per-card flag is set,
 * and some items also change run stats, shop prices or item capacity at once. The handlers
 * subscribed in OnEnable check their flag, so only the matching item reacts to round, shop,
 * poison, room and health events. OnCardRemoved clears the flag, and some items change stats only
 * at that point.
 */
using UnityEngine;

public class ZCardEffect : MonoBehaviour
{
    /// <summary>
    /// One flag per known item, all held by this instance; each flag decides whether the handlers
    /// and the remove methods act for this card.
    /// </summary>
    private	bool theScriptHolderIsAPurchasedPager;
    private	bool theScriptHolderIsAPurchasedInstantCamera;
    private	bool theScriptHolderIsAPurchasedSidearm;
    private	bool theScriptHolderIsAPurchasedMagnet;
    private	bool theScriptHolderIsAPurchasedAntidote;
    private	bool theScriptHolderIsAPurchasedBackpack;
    private	bool theScriptHolderIsAPurchasedBoots;
    private	bool theScriptHolderIsAPurchasedGoldBar;
    private	bool theScriptHolderIsAPurchasedSponge;
    private	bool theScriptHolderIsAPurchasedBurger;
    private	bool theScriptHolderIsAPurchasedJacket;
    private	bool theScriptHolderIsAPurchasedDomino;
    private	bool theScriptHolderIsAPurchasedAspirin;
    private	bool theScriptHolderIsAPurchasedRing;
    private	bool theScriptHolderIsAPurchasedAntidor;

	/// <summary>
	/// Subscribes every handler while the component is enabled; each handler returns early unless
	/// its own flag is set, so cards that are not that item ignore the event.
	/// </summary>
	private	void	OnEnable() {
		ZEventHolder.OnRoundStarted                += Pager;
		ZEventHolder.OnRoundStarted                += InstantCamera;
		ZEventHolder.OnCardAddedToShop             += Sidearm;
		ZEventHolder.OnShopStartedRoundIncreasing  += GoldBar;
		ZEventHolder.OnShopStartedRoundIncreasing  += Sponge;
        ZEventHolder.OnPlayerPoisoned              += Antidote;
        // A blind event clears all flags through Initialize, which stops the passive handlers
        // without running any remove logic, so changes made on add stay in place.
        ZEventHolder.OnPlayerBlinded               += Initialize;
        ZEventHolder.OnRoomAdded                   += Domino;
        ZEventHolder.OnHealthChanged               += Ring;
    }

    /// <summary>
    /// Mirrors OnEnable handler for handler, so a disabled card receives no events.
    /// </summary>
    private	void	OnDisable() {
		ZEventHolder.OnRoundStarted                -= Pager;
		ZEventHolder.OnRoundStarted                -= InstantCamera;
		ZEventHolder.OnCardAddedToShop             -= Sidearm;
		ZEventHolder.OnShopStartedRoundIncreasing  -= GoldBar;
		ZEventHolder.OnShopStartedRoundIncreasing  -= Sponge;
        ZEventHolder.OnPlayerPoisoned              -= Antidote;
        ZEventHolder.OnPlayerBlinded               -= Initialize;
        ZEventHolder.OnRoomAdded                   -= Domino;
        ZEventHolder.OnHealthChanged               -= Ring;
    }

    /// <summary>
    /// Starts with every flag false, so a card has no effect until OnCardAdded runs.
    /// </summary>
    private	void	Awake() {
		Initialize();
    }

	
	/// <summary>
	/// Resets the flags only and touches no stats or prices; it is also the blind event handler.
	/// </summary>
	public	void	Initialize() {
        theScriptHolderIsAPurchasedPager              = false;
        theScriptHolderIsAPurchasedInstantCamera      = false;
        theScriptHolderIsAPurchasedSidearm            = false;
        theScriptHolderIsAPurchasedMagnet             = false;
        theScriptHolderIsAPurchasedAntidote           = false;
        theScriptHolderIsAPurchasedBackpack           = false;
        theScriptHolderIsAPurchasedBoots              = false;
        theScriptHolderIsAPurchasedGoldBar            = false;
        theScriptHolderIsAPurchasedSponge             = false;
        theScriptHolderIsAPurchasedBurger             = false;
        theScriptHolderIsAPurchasedJacket             = false;
        theScriptHolderIsAPurchasedDomino             = false;
        theScriptHolderIsAPurchasedAspirin            = false;
        theScriptHolderIsAPurchasedRing               = false;
        theScriptHolderIsAPurchasedAntidor            = false;
	}

    /// <summary>
    /// Runs when the card becomes the player's item: it reprices the card for selling, relabels the
    /// button and then runs every add method, of which only the one matching the shop name acts.
    /// </summary>
    public	 void	OnCardAdded() {
        ZCardInstance instance   = GetComponent<ZCardInstance>();
        
        // Half the base price, rounded up: base 7 gives 3 + 1 = 4, and base 6 gives 3 + 0 = 3.
        int newPrice             = GetComponent<ZCardRenderer>().CardData.price/2 + GetComponent<ZCardRenderer>().CardData.price%2;
        // Keeps the sell price below the current price; with base 7 and current price 4 the result
        // is 3.
        if (newPrice               >= instance.Price) {
            newPrice             = instance.Price-1;
        }
        // A current price of 0 would give -1 above, so this clamps the result back to 0.
        if (newPrice               <  0) {
            newPrice             = 0;
        }
        // IncreasePrice takes a delta, so the current price is subtracted to land on newPrice.
        instance.IncreasePrice     (-instance.Price + newPrice);
        
        // Walks a fixed child-index path in the card prefab to reach the sell button label;
        // changing the prefab hierarchy changes which object this reaches.
        Transform sellButton     = transform.GetChild(4).GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(0);
        sellButton.GetComponent<TMPro.TextMeshProUGUI>().text         = "Продать".ToUpper();
    
        OnPagerAdded               ();
        OnInstantCameraAdded       ();
        OnSidearmAdded             ();
        OnMagnetAdded              ();
        OnAntidoteAdded            ();
        OnBackpackAdded            ();
        OnBootsAdded               ();
        OnGoldBarAdded             ();
        OnSpongeAdded              ();
        OnBurgerAdded              ();
        OnJacketAdded              ();
        OnDominoAdded              ();
        OnAspirinAdded             ();
        OnRingAdded                ();
        OnAntidorAdded             ();
    }

    /// <summary>
    /// Runs every remove method; each does nothing unless its flag is set, so only the matching
    /// item changes state.
    /// </summary>
    public	 void	OnCardRemoved() {
        OnPagerRemoved             ();
        OnInstantCameraRemoved     ();
        OnSidearmRemoved           ();
        OnMagnetRemoved            ();
        OnAntidoteRemoved          ();
        OnBackpackRemoved          ();
        OnBootsRemoved             ();
        OnGoldBarRemoved           ();
        OnSpongeRemoved            ();
        OnBurgerRemoved            ();
        OnJacketRemoved            ();
        OnDominoRemoved            ();
        OnAspirinRemoved           ();
        OnRingRemoved              ();
        OnAntidorRemoved           ();
    }
	
	//Пэйджер
    private  void    OnPagerAdded() {
        if (GetComponent<ZCardRenderer>().CardData.shopName == "Пэйджер") {
            theScriptHolderIsAPurchasedPager = true;
        }
    }

	/// <summary>
	/// On round start, picks a random position and reports which card will come at that position.
	/// Random.Range with ints excludes the upper bound, so randomCard ranges from 0 to deckCount -
	/// 1.
	/// </summary>
	private	 void	Pager() {
		if (theScriptHolderIsAPurchasedPager) {
            int  deckCount                  = Zone.Deck.GO.transform.childCount;                             //Дэк до выдачи карты
            int  randomCard                 = Random.Range(0, deckCount);                                    //Рандомный порядковый номер
            // The last index is reported as the first child of the hand backup zone at position 1.
            // For example, with deckCount 5 a roll of 4 takes this branch.
            if  (randomCard == deckCount-1) {
                GameObject card             = Zone.HandBackUp.GO.transform.GetChild(0).gameObject;
                ZConsole.Write(string.Format("Новое сообщение: карта {0} будет {1}-й по счёту", card.GetComponent<ZCardRenderer>().CardData.shopName, 1.ToString()));
                return;
            }
            GameObject deckCard             = Zone.Deck.GO.transform.GetChild(randomCard).gameObject;
            // Other rolls are reported as position randomCard + 2, so with deckCount 5 a roll of 2
            // names deck child 2 as the 4th card.
            ZConsole.Write                           (string.Format("Новое сообщение: карта {0} будет {1}-й по счёту", deckCard.GetComponent<ZCardRenderer>().CardData.shopName, (randomCard+2).ToString()));
		}
	}

	private  void    OnPagerRemoved() {
		if (theScriptHolderIsAPurchasedPager)   {
            theScriptHolderIsAPurchasedPager    = false;
        }
	}
	#region //Моментальная камера
    private  void    OnInstantCameraAdded() {
        if    (GetComponent<ZCardRenderer>().CardData.shopName == "Моментальная Камера")  {
            theScriptHolderIsAPurchasedInstantCamera      = true;
        }
    }

	/// <summary>
	/// On round start, adds a copy, by shop name, of the deck's first child to the run deck.
	/// </summary>
	private  void    InstantCamera() {
        if     (theScriptHolderIsAPurchasedInstantCamera) {
            ZRunDeckManager.AddACard(Zone.Deck.GO.transform.GetChild(0).gameObject.GetComponent<ZCardRenderer>().CardData.shopName);
        }
	}

	private  void    OnInstantCameraRemoved() {
	    if  (theScriptHolderIsAPurchasedInstantCamera)    {
	        theScriptHolderIsAPurchasedInstantCamera      = false;
	    }
	}
	#endregion
    #region //Ствол
    /// <summary>
    /// On purchase, every card currently in shop items and shop rooms gets 75% of its current
    /// price, and later shop arrivals are handled by Sidearm.
    /// </summary>
    private  void    OnSidearmAdded() {
        if    (GetComponent<ZCardRenderer>().CardData.shopName == "Ствол") {
            theScriptHolderIsAPurchasedSidearm                   = true;
            
            System.Collections.Generic.List<GameObject> shopCards        = new System.Collections.Generic.List<GameObject>();
            
            foreach (Transform card in Zone.ShopItems.GO.transform) {
                shopCards.Add(card.gameObject);
            }
            
            foreach (Transform room in Zone.ShopRooms.GO.transform) {
                shopCards.Add(room.gameObject);
            }
            
            foreach (GameObject card in shopCards) {
                ZCardInstance instance   = card.GetComponent<ZCardInstance>();
                // Integer math rounds down: a price of 10 becomes 10 * 75 / 100 = 7, which gives a
                // delta of -3.
                instance.IncreasePrice     (-instance.Price + instance.Price*75/100);
            }
        }
    }

	/// <summary>
	/// Applies the same 75% cut to each card that is added to the shop while the flag is set.
	/// </summary>
	private	 void	Sidearm(GameObject card) {
	    if (theScriptHolderIsAPurchasedSidearm) {
            ZCardInstance instance   = card.GetComponent<ZCardInstance>();
            instance.IncreasePrice     (-instance.Price + instance.Price*75/100);
	    }
    }

    private  void    OnSidearmRemoved() {
        if    (theScriptHolderIsAPurchasedSidearm) {
            theScriptHolderIsAPurchasedSidearm                   = false;

            System.Collections.Generic.List<GameObject> shopCards        = new System.Collections.Generic.List<GameObject>();
            
            foreach (Transform card in Zone.ShopItems.GO.transform) {
                shopCards.Add(card.gameObject);
            }
            
            foreach (Transform room in Zone.ShopRooms.GO.transform) {
                shopCards.Add(room.gameObject);
            }
            
            // Resets to the base data price, not the pre-discount price, so any other price
            // changes on shop cards are dropped as well.
            foreach (GameObject card in shopCards) {
                int price                = card.GetComponent<ZCardRenderer>().CardData.price;
                ZCardInstance instance   = card.GetComponent<ZCardInstance>();
                instance.IncreasePrice     (-instance.Price + price);
            }
        }
    }
    #endregion
    #region //Магнит
    private	 void	OnMagnetAdded() {
		if (GetComponent<ZCardRenderer>().CardData.shopName == "Магнит") {
			theScriptHolderIsAPurchasedMagnet 	 = true;
			
            // Doubles the multiplier by adding its current value, so 3 becomes 6.
            ZRunManager.IncreaseMult             (ZRunManager.Mult);
		}
	}
	
	private	 void	OnMagnetRemoved() {
		if (theScriptHolderIsAPurchasedMagnet) {
			theScriptHolderIsAPurchasedMagnet 	 = false;
			
            // Subtracts half of the current multiplier, so 6 goes back to 3 if nothing else
            // changed it meanwhile.
            ZRunManager.IncreaseMult             (-ZRunManager.Mult / 2);
		}
	}
    #endregion
    #region //Антидот
    private  void    OnAntidoteAdded() {
        if (GetComponent<ZCardRenderer>().CardData.shopName == "Антидот") {
            theScriptHolderIsAPurchasedAntidote                   = true;
        }
    }

	/// <summary>
	/// On poison, stops the passed coroutine, heals 30, moves this card to the pool and raises
	/// OnAntidoteUsed. The flag stays set, so the card still answers poison events while enabled.
	/// </summary>
	private	 void	Antidote(Coroutine coroutine) {
		if (theScriptHolderIsAPurchasedAntidote) {
		    StopCoroutine(coroutine);
            ZRunManager.IncreaseHealth(30);
            gameObject.MoveTo(Zone.Pool.GO);
            ZEventHolder.OnAntidoteUsed?.Invoke();
		}
	}

    private  void    OnAntidoteRemoved() {
        if (theScriptHolderIsAPurchasedAntidote) {
            theScriptHolderIsAPurchasedAntidote                   = false;
        }
    }
    #endregion
    #region //Рюкзак
    private  void    OnBackpackAdded() {
        if    (GetComponent<ZCardRenderer>().CardData.shopName == "Рюкзак") {
            theScriptHolderIsAPurchasedBackpack                   = true;
            // Two extra slots in the player's item spline; removal subtracts the same 2.
            Zone.YourItems.GO.GetComponent<ZSplineManager>().Capacity     += 2;
        }
    }

	private	 void	OnBackpackRemoved() {
		if (theScriptHolderIsAPurchasedBackpack) {
			theScriptHolderIsAPurchasedBackpack 	 = false;
			
			Zone.YourItems.GO.GetComponent<ZSplineManager>().Capacity -= 2;
		}
	}
    #endregion
    #region //Ботинки
    private	 void	OnBootsAdded() {
		if (GetComponent<ZCardRenderer>().CardData.shopName == "Ботинки") {
			theScriptHolderIsAPurchasedBoots 	 = true;
			
			// Halves the current snake damage through a delta: 10 becomes 5 with a delta of -5.
			float damage 						 = ZRunManager.SnakeDamage;
			float newDamage 					 = damage/2;
			
			ZRunManager.IncreaseSnakeDamage      (-damage + newDamage);
		}
	}
	
	private	 void	OnBootsRemoved() {
		if (theScriptHolderIsAPurchasedBoots) {
			theScriptHolderIsAPurchasedBoots 	 = false;

			float damage 						 = ZRunManager.SnakeDamage;
			// Doubles whatever the damage is now, which gives back the halved value only if
			// nothing else changed it.
			float newDamage 					 = damage*2;

            ZRunManager.IncreaseSnakeDamage      (-damage + newDamage);
		}
	}
    #endregion
    #region //Слиток
    private	 void	OnGoldBarAdded() {
		if (GetComponent<ZCardRenderer>().CardData.shopName == "Слиток") {
			theScriptHolderIsAPurchasedGoldBar 	 = true;
		}
	}
	
	/// <summary>
	/// Each shop round increase raises this card's own price by 2, which raises its sell value.
	/// </summary>
	private	 void	GoldBar() {
        if (theScriptHolderIsAPurchasedGoldBar) {
            GetComponent<ZCardInstance>().IncreasePrice(2);
        }
	}
	
	private	 void	OnGoldBarRemoved() {
		if (theScriptHolderIsAPurchasedGoldBar) {
			theScriptHolderIsAPurchasedGoldBar 	 = false;
		}
	}
    #endregion
    #region //Губка
    private	 void	OnSpongeAdded() {
		if (GetComponent<ZCardRenderer>().CardData.shopName == "Губка") {
			theScriptHolderIsAPurchasedSponge 	 = true;
		}
	}
	
	/// <summary>
	/// Each shop round increase raises the price of every item the player holds by 1, including
	/// this card.
	/// </summary>
	private	 void	Sponge() {
        if (theScriptHolderIsAPurchasedSponge) {
            foreach (Transform card in Zone.YourItems.GO.transform) {
                card.GetComponent<ZCardInstance>().IncreasePrice(1);
            }
        }
    }
    
    private	 void	OnSpongeRemoved() {
        if (theScriptHolderIsAPurchasedSponge) {
            theScriptHolderIsAPurchasedSponge 	 = false;
        }
    }
    #endregion
    #region //Бургер
    private  void    OnBurgerAdded() {
        if    (GetComponent<ZCardRenderer>().CardData.shopName == "Бургер") {
            theScriptHolderIsAPurchasedBurger                     = true;
        }
    }

	private	 void	OnBurgerRemoved() {
		if (theScriptHolderIsAPurchasedBurger) {
			theScriptHolderIsAPurchasedBurger 	 = false;
			
            // Effect happens only on removal: the delta -Health + MaxHealth sets health to full.
            ZRunManager.IncreaseHealth(-ZRunManager.Health       + ZRunManager.MaxHealth);
		}
	}
    #endregion
    #region //Куртка
    private	 void	OnJacketAdded() {
		if (GetComponent<ZCardRenderer>().CardData.shopName == "Куртка") {
			theScriptHolderIsAPurchasedJacket 	 = true;
			
            // Adds 100 max health while held; removal takes back exactly 100.
            ZRunManager.IncreaseMaxHealth        (100.0F);
		}
	}
	
	private	 void	OnJacketRemoved() {
		if (theScriptHolderIsAPurchasedJacket) {
			theScriptHolderIsAPurchasedJacket 	 = false;
			
            ZRunManager.IncreaseMaxHealth        (-100.0F);
		}
	}
    #endregion
    #region //Фишка Домино
    private	 void	OnDominoAdded() {
		if (GetComponent<ZCardRenderer>().CardData.shopName == "Фишка Домино") {
			theScriptHolderIsAPurchasedDomino  	 = true;
		}
	}
	
	private	 void	Domino() {
        if (theScriptHolderIsAPurchasedDomino) {
            // Each added room grows max health by 2% per card in the run deck: with MaxHealth 100
            // and 5 cards, max health rises by 10.
            ZRunManager.IncreaseMaxHealth        ((ZRunManager.MaxHealth)   * 0.02F * ZRunDeckManager.Cards.Count);
        }
    }
    
    private	 void	OnDominoRemoved() {
        if (theScriptHolderIsAPurchasedDomino) {
            theScriptHolderIsAPurchasedDomino 	 = false;
        }
    }
	#endregion
	#region //Аспирин
    private	 void	OnAspirinAdded() {
		if (GetComponent<ZCardRenderer>().CardData.shopName == "Аспирин") {
			theScriptHolderIsAPurchasedAspirin 	 = true;
		}
	}
	
	private	 void	OnAspirinRemoved() {
		if (theScriptHolderIsAPurchasedAspirin) {
			theScriptHolderIsAPurchasedAspirin 	 = false;
			
			// Effect happens only on removal: +50 max health and +50 current health.
			ZRunManager.IncreaseMaxHealth        (50.0F);
			ZRunManager.IncreaseHealth           (50.0F);
		}
	}
	#endregion
	#region //Кольцо Из Крови
    private	 void	OnRingAdded() {
		if (GetComponent<ZCardRenderer>().CardData.shopName == "Кольцо Из Крови") {
			theScriptHolderIsAPurchasedRing 	 = true;
		}
	}
	
	private	 void	Ring(float value) {
		// Reacts only to health loss (negative value) and then doubles max health by adding its
		// current value.
		if (theScriptHolderIsAPurchasedRing && value < 0) {
            ZRunManager.IncreaseMaxHealth   (ZRunManager.MaxHealth);
		}
	}
	
	private	 void	OnRingRemoved() {
		if (theScriptHolderIsAPurchasedRing) {
			theScriptHolderIsAPurchasedRing 	 = false;
		}
	}
	#endregion
	#region //Антидор
    private	 void	OnAntidorAdded() {
		if (GetComponent<ZCardRenderer>().CardData.shopName == "Антидор") {
			theScriptHolderIsAPurchasedAntidor 	 = true;
		}
	}
	
	private	 void	OnAntidorRemoved() {
		if (theScriptHolderIsAPurchasedAntidor) {
			theScriptHolderIsAPurchasedAntidor 	 = false;
			
            // Effect happens only on removal: heals by half of max health.
            ZRunManager.IncreaseHealth      (ZRunManager.MaxHealth / 2);
		}
	}
    #endregion
}
