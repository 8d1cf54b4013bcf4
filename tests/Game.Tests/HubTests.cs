/*
 * Builds bare components in code, with no scene, to test screens that answer events raised by
 * other screens. A potion purchase made without coins opens the not-enough dialog, that dialog's
 * OK opens the store, and a potion button spends its stock. Make creates the component on an
 * inactive object so the test can fill its fields before activation. The tests expect each
 * listener to answer only while its object is enabled, and each test ends by checking that
 * EngineLoop recorded no exceptions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The event hubs and helpers, through the screens that raise and hear them.
/// </summary>
public class HubTests : GameTest
{
    /// <summary>Adds T to an inactive object, lets setup fill its fields, then activates it (Awake, OnEnable).</summary>
    static T Make<T>(Action<T> setup, string name = "Object") where T : Component
    {
        var go = new GameObject(name);
        // Unity runs Awake only when an object becomes active, so keeping the object inactive
        // until setup has run means Awake and OnEnable see the assigned fields.
        go.SetActive(false);
        T c = go.AddComponent<T>();
        setup(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// Builds the dialog with its group hidden and both the gold and diamond parts active, so a
    /// test can see which part the tip switches off.
    /// </summary>
    static NotEnoughGroup NotEnoughDialog()
    {
        return Make<NotEnoughGroup>(d =>
        {
            d.group = new GameObject("Group");
            d.group.SetActive(false);
            d.goldGroup = new GameObject("Gold");
            d.diamondGroup = new GameObject("Diamond");
        });
    }

    [Fact]
    public void NotEnoughTipReachesItsDialogOnlyWhileTheDialogIsEnabled()
    {
        NotEnoughGroup dialog = NotEnoughDialog();
        // The purchase button gets count 50 and a fresh Text for its count label. No coins are
        // seeded, so its click raises the not-enough tip.
        PotionButtons buy = Make<PotionButtons>(b => { b.count = 50; b.countText = new GameObject().AddComponent<Text>(); });

        buy.ButtonClick(); // no coins
        Assert.True(dialog.group.activeSelf);
        // The gold part stays on and the diamond part is turned off, so the tip chose the gold
        // variant.
        Assert.True(dialog.goldGroup.activeSelf);
        Assert.False(dialog.diamondGroup.activeSelf);
        dialog.CloseButton();
        Assert.False(dialog.group.activeSelf);

        // With the dialog's object disabled, the same click leaves the group hidden and throws
        // nothing.
        dialog.gameObject.SetActive(false);
        buy.ButtonClick();
        Assert.False(dialog.group.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void StoreOpensOnlyWhileEnabledAndItsCloseRunsTheOpenersCallback()
    {
        // Makes an empty object in the requested active state, so each store field starts on or
        // off as this test needs.
        Func<bool, GameObject> go = active => { var g = new GameObject(); g.SetActive(active); return g; };
        StoreGroup store = Make<StoreGroup>(s =>
        {
            s.diamondActivatedBtn = go(true); s.diamondUnactivatedBtn = go(true);
            s.goldItemActivatedBtn = go(true); s.goldItemUnactivatedBtn = go(true);
            s.diamondGroup = go(true); s.goldItemGroup = go(true);
            // Content and background start hidden, so opening the store shows up as a change to
            // content.activeSelf.
            s.content = go(false); s.background = go(false);
            // An empty diamond item array leaves the store nothing to fill for that tab.
            s.shopDiamondItems = new ShopDiamondItem[0];
        });
        NotEnoughGroup dialog = NotEnoughDialog();

        dialog.OkButton(); // not enough coins: the store opens on the gold tab
        Assert.True(store.content.activeSelf);
        Assert.True(store.goldItemGroup.activeSelf);
        Assert.False(store.diamondGroup.activeSelf);

        bool reopened = false;
        MenuManager.OnStore(true, true, () => reopened = true); // as GiftManager.gotoBuy opens it
        // Closing the store hides its content and runs the callback the opener passed, which sets
        // reopened.
        store.CloseButton();
        Assert.False(store.content.activeSelf);
        Assert.True(reopened);

        // Once the store's object is disabled, the dialog's OK no longer opens it.
        store.gameObject.SetActive(false);
        dialog.OkButton();
        Assert.False(store.content.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void PotionButtonSpendsAStoredPotionOnlyWhenItIsUsed()
    {
        // The scene objects are created before the button, so they already exist when the button
        // activates.
        new GameObject("EffectManager").AddComponent<EffectManager>();
        new GameObject("PotionTip");
        PotionManager potions = new GameObject("PotionManager").AddComponent<PotionManager>();
        // Stores two resurgence potions.
        PotionManager.SetPotionCount(PotionType.ResurgencePotion, 2, 0);
        PotionButton button = Make<PotionButton>(b =>
        {
            // The Count text is parented inside setup, so it already exists when the button
            // activates; GetComponentInChildren then finds it as the label.
            new GameObject("Count").AddComponent<Text>().transform.SetParent(b.transform);
            b._type = PotionType.ResurgencePotion;
            b.potionManager = potions;
        });
        Text label = button.GetComponentInChildren<Text>();
        Players hero = ObjectBuffer.InstantiateObject("Warrior", true).GetComponent<Players>();
        // One tick of 0.02 lets the label show the stored count, "x2".
        EngineLoop.Tick(0.02f);
        Assert.Equal("x2", label.text);

        button.targetPlayer = hero.gameObject; // alive: nothing to revive
        button.Up();
        // Used on a living hero, the potion count stays at 2 and curPotionTime reads 3.
        Assert.Equal(2, PotionManager.GetPotionCount(PotionType.ResurgencePotion));
        Assert.Equal(3, potions.curPotionTime);

        // With hp 0 the hero counts as dead. Up now spends one potion: the count goes 2 → 1, the
        // label reads "x1", curPotionTime goes 3 → 2, and hp is restored to hpMax.
        hero.player.hp = 0;
        button.targetPlayer = hero.gameObject;
        button.Up();
        Assert.Equal(1, PotionManager.GetPotionCount(PotionType.ResurgencePotion));
        Assert.Equal("x1", label.text);
        Assert.Equal(2, potions.curPotionTime);
        Assert.Equal(hero.player.hpMax, hero.player.hp);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
