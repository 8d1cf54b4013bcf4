/*
 * Drives the battle scene through the test host's text commands ("drag", "wait", "show") and
 * checks the results on live game objects and in saved data. EnterLevel writes the lineup, boots a
 * save, builds the level's infos the way the map does, loads the "Level" scene and returns the
 * first-slot hero. Tests then play turns with drags and poll with WaitUntil until an animation,
 * tween or turn has settled. Setup and assertions share static state in Manager, PlayerData and
 * TactilePlayerData, so save keys must be written before Boot. Every test ends by asserting that
 * the engine loop recorded no exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle scene "Level". Each test boots the game, enters a level as the level
/// screen's fight button does and plays it through the host's commands.
/// </summary>
public class BattleTests : GameTest
{
    /// <summary>
    /// Scene path of the first-slot Warrior, used as a drag end whenever the lineup is left at its
    /// default.
    /// </summary>
    const string Hero = "Level/PlayerCreator/PlayerCreator1/Warrior";

    /// <summary>
    /// Boots a save that has reached targetLevel (its lineup is the first-run Warrior unless heroes
    /// are named for the slots), then picks levelId on the map and fights it: LevelButton builds the
    /// level's infos, LevelInfosManager.Handle_levelInfo keeps them and FightButton loads the battle.
    /// Returns the hero in the first slot.
    /// </summary>
    static Players EnterLevel(int targetLevel, int levelId, params string[] lineup)
    {
        // Writes names to the keys PlayerCreator1, PlayerCreator2 and so on before Boot, so the
        // scene spawns these heroes. With no names, the save's own slots stay as they are and slot
        // 1 is taken to be the Warrior.
        for (int i = 0; i < lineup.Length; i++) TactilePlayerData.SetString("PlayerCreator" + (i + 1), lineup[i]);
        Boot(targetLevel);
        LevelInfos info = new LevelInfos();
        // PreInit comes before Init on the same id. Manager.levelInfo and levelId are set before
        // the scene load, so the battle finds them already in place when it starts.
        info.PreInit(levelId);
        info.Init(levelId);
        Manager.levelInfo = info;
        Manager.levelId = info.levelID;
        LoadingManager.LoadingLevel("Level");
        // Half a second of game time lets the scene load finish before the loaded-level name is
        // checked.
        Run("wait 0.5");
        Assert.Equal("Level", Application.loadedLevelName);
        // Slot 1's name is the first lineup entry, or "Warrior" when none was given.
        return HeroIn(1, lineup.Length > 0 ? lineup[0] : "Warrior");
    }

    static Players HeroIn(int slot, string name)
    {
        return Find<Players>("Level/PlayerCreator/PlayerCreator" + slot + "/" + name);
    }

    static Enemys[] Living()
    {
        // Dead enemies can stay in the scene for a while, so isDead filters them out. An empty
        // array means the floor is cleared or the next floor has not spawned yet.
        return UnityEngine.Object.FindObjectsOfType<Enemys>().Where(e => !e.isDead).ToArray();
    }

    static string PathOf(Transform t)
    {
        // Builds the full path from the root by recursion, in the
        // "Level/EnemyCreartor/Pos1/wolf1(Clone)" form that the drag command takes.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>Lets time pass in short steps until the condition holds (at most the given seconds).</summary>
    static void WaitUntil(Func<bool> condition, int seconds = 20)
    {
        // Polls in 0.1-second steps, so the default of 20 seconds allows up to 200 waits. The
        // condition is checked again afterwards, so a timeout fails the test instead of passing
        // silently.
        for (int i = 0; i < seconds * 10 && !condition(); i++) Run("wait 0.1");
        Assert.True(condition());
    }

    /// <summary>
    /// One player turn: drags the hero onto the enemy, then waits until the enemy is dead or the
    /// enemies have answered and the hero may act again.
    /// </summary>
    static void Attack(Players hero, Enemys enemy)
    {
        // The host's reply starts with "dragged" when the drag was accepted. isActioning must
        // already be true, which proves the drop started the hero's turn.
        Assert.StartsWith("dragged", Run("drag " + PathOf(hero.transform) + " " + PathOf(enemy.transform)));
        Assert.True(hero.isActioning);
        // Waiting also stops when the enemy dies, because the hero can still be acting at that
        // point.
        WaitUntil(() => enemy.isDead || !hero.isActioning);
    }

    [Fact]
    public void SpineAttackEventDealsTheHeroDamage()
    {
        // Level 4 opens on one Orc, which never dodges.
        Players warrior = EnterLevel(4, 4);
        // Single() fails the test unless exactly one living enemy is there.
        Enemys orc = Living().Single();
        Assert.Equal(60, orc.hp);
        List<string> events = new List<string>();
        // Records every Spine event together with the animation state and the orc's hp at that
        // moment. This shows exactly when the damage lands.
        warrior.ani.state.Event += (state, track, e) => events.Add(e + " in " + state + ", orc hp " + orc.hp);

        Run("drag " + Hero + " " + PathOf(orc.transform));
        WaitUntil(() => warrior.ani.state.ToString() == "Attack");
        // The Attack animation has started, but no event has fired and the hp is untouched, so the
        // drag alone deals no damage.
        Assert.Empty(events);
        Assert.Equal(60, orc.hp);

        WaitUntil(() => events.Count > 0);
        Assert.True(orc.hp < 60);
        // Exactly one event fired, and the hp it captured equals the hp now. The damage had
        // therefore already been applied when this handler ran, and nothing followed it.
        Assert.Equal(new[] { "Attack in Attack, orc hp " + orc.hp }, events);
        // The floating text shows the damage taken: for example, an orc at 48 hp shows "-12".
        Assert.Contains("Level/EffectManager/HurtText  \"-" + (60 - orc.hp) + "\"", Run("show"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void ClearingAFloorOpensTheGateOntoTheNext()
    {
        // In this setup level 1 opens with a single wolf.
        Players warrior = EnterLevel(3, 1);
        Enemys wolf = Living().Single();
        for (int turn = 0; turn < 10 && !wolf.isDead; turn++) Attack(warrior, wolf);
        Assert.True(wolf.isDead);

        // The gates close, the dead are cleared behind them, and the next floor comes in when
        // the left gate's opening tween completes.
        Transform gate = HostCommands.Find("Level/NextFloorGate/Gate_L").transform;
        // Records the open position so the test can check that the gate comes back to it after its
        // tween.
        Vector3 open = gate.position;
        // A destroyed Unity object compares equal to null, so this waits until the dead wolf has
        // been removed, not just killed.
        WaitUntil(() => wolf == null);
        Assert.Equal(1, Manager.floorNum);
        // While the dead are being cleared, the floor count has already moved on to 1, the gate is
        // still tweening and no enemy is alive.
        Assert.True(HOTween.IsTweening(gate));
        Assert.Empty(Living());

        // The next floor brings two wolves, one at Pos1 and one at Pos2.
        WaitUntil(() => Living().Length == 2);
        Assert.False(HOTween.IsTweening(gate));
        Assert.Equal(open, gate.position);
        Assert.NotNull(HostCommands.Find("Level/EnemyCreartor/Pos1/wolf1(Clone)"));
        Assert.NotNull(HostCommands.Find("Level/EnemyCreartor/Pos2/wolf1(Clone)"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void WinningTheLastFloorRaisesTheVictoryScreen()
    {
        Players warrior = EnterLevel(1, 1);
        warrior.player.hpMax = warrior.player.hp = 1000; // the wolves' random bites must not decide the fight
        int coins = PlayerData.MyCoins;
        // Plays turns, up to 40, until floorNum reaches 2. The wait on the next line covers the
        // gate transition, when no enemy is alive yet.
        for (int turn = 0; turn < 40 && Manager.floorNum < 2; turn++) {
            WaitUntil(() => Living().Length > 0 || Manager.floorNum >= 2);
            if (Living().Length > 0) Attack(warrior, Living().First());
        }
        WaitUntil(() => HostCommands.Find("BattleUICamera(Clone)/Canvas/Victroy/VictoryGround") != null);
        Assert.Contains("BattleUICamera(Clone)/Canvas/Victroy/VictoryGround  \"VICTORY\"", Run("show"));

        // After the victory and the wait, the target level has moved from 1 to 2, the level is
        // rated 3 stars, and the saved coins equal the starting coins plus Manager.coins.
        Run("wait 10");
        Assert.Equal(2, Manager.TargetLevel);
        Assert.Equal(3, Manager.levelInfo.getLevelStar());
        Assert.True(Manager.coins > 0);
        Assert.Equal(coins + Manager.coins, PlayerData.MyCoins);
        Assert.Contains("BattleUICamera(Clone)/Canvas/Victroy/RewardGround/Gold  \"+" + Manager.coins + "\"", Run("show"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void MageArcherAndAssassinFightALevelToItsEnd()
    {
        EnterLevel(6, 1, "Mage", "Archer", "Assassin");
        Players[] heroes = { HeroIn(1, "Mage"), HeroIn(2, "Archer"), HeroIn(3, "Assassin") };
        foreach (Players hero in heroes) hero.player.hpMax = hero.player.hp = 1000; // the wolves' random bites must not decide the fight
        PlayerManager manager = Find<PlayerManager>("Level/PlayerManager");
        // At the start playerActivates holds the three heroes in slot order.
        Assert.Equal(heroes.Select(h => h.gameObject), manager.playerActivates);
        int[] actions = new int[3];
        // At most 600 steps of 0.1 seconds, which is 60 seconds of game time.
        for (int step = 0; step < 600 && HostCommands.Find("BattleUICamera(Clone)/Canvas/Victroy/VictoryGround") == null; step++) {
            for (int i = 0; i < 3; i++) {
                Enemys enemy = Living().FirstOrDefault();
                // Skips a hero that is still acting or no longer listed in playerActivates. A drag
                // counts as an action only if it makes isActioning true.
                if (enemy == null || heroes[i].isActioning || !manager.playerActivates.Contains(heroes[i].gameObject)) continue;
                Run("drag " + PathOf(heroes[i].transform) + " " + PathOf(enemy.transform));
                if (heroes[i].isActioning) actions[i]++;
            }
            Run("wait 0.1");
        }
        Assert.Contains("BattleUICamera(Clone)/Canvas/Victroy/VictoryGround  \"VICTORY\"", Run("show"));
        // Every hero must have acted at least once, so all three classes took part.
        Assert.All(actions, n => Assert.True(n > 0));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void DraggingAHeroOntoAnAllyShieldsOrHealsIt()
    {
        Players warrior = EnterLevel(6, 4, "Warrior", "Mage");
        Players mage = HeroIn(2, "Mage");
        // Lowers the Warrior to 10 hp so that the Mage's heal has room to show.
        warrior.player.hp = 10;

        Assert.StartsWith("dragged", Run("drag " + Hero + " " + PathOf(mage.transform)));
        WaitUntil(() => mage.shield > 0);
        // The Warrior dropped on the Mage gives it a shield of 0.25, and a "shield" child is added
        // to the Mage.
        Assert.Equal(0.25f, mage.shield);
        Assert.NotNull(mage.transform.Find("shield"));

        Assert.StartsWith("dragged", Run("drag " + PathOf(mage.transform) + " " + Hero));
        WaitUntil(() => warrior.player.hp > 10);
        // The heal appears as "+N", where N is the Warrior's hp minus 10.
        Assert.Contains("Level/EffectManager/HurtText  \"+" + (warrior.player.hp - 10) + "\"", Run("show"));
        // Both heroes have acted, so the Orc answers and the turn comes back to them.
        WaitUntil(() => !mage.isActioning && !warrior.isActioning);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void DraggingAHeroWithFullSpOntoItsSkillUsesTheSkill()
    {
        Players warrior = EnterLevel(6, 4);
        Enemys orc = Living().Single();
        Transform panel = HostCommands.Find("Level/SkillBar/SkillManager").transform;
        // Records the panel's starting position before the drag.
        Vector3 hidden = panel.position;
        // Sets sp to 100, which the test treats as full and which is spent down to 0 below.
        warrior.player.sp = 100f;

        // The skill bar slides in while the hero is held; Skill01 comes to rest on the bar's anchor.
        Assert.StartsWith("dragged", Run("drag " + Hero + " Level/SkillBar"));
        Assert.True(warrior.isActioning);
        Run("wait 0.1");
        // After the drop and one short wait, the panel is back at its starting position while the
        // skill is carried out.
        Assert.Equal(hidden, panel.position);
        WaitUntil(() => warrior.ani.state.ToString() == "Skill01");
        WaitUntil(() => orc.hp < 60);
        Assert.Equal(0f, warrior.player.sp);
        WaitUntil(() => !warrior.isActioning);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AutoFightUsesAnUnlockedDefaultThirdSkillAndHandsTheTurnOn()
    {
        foreach (Characters c in new[] { Characters.Warrior, Characters.Mage, Characters.Archer }) {
            // Sets each hero's Skill03 to level 1 and makes it the default before boot, so
            // auto-fight picks it.
            TactilePlayerData.SetInt(c + "Skill03Level", 1);
            PlayerData.SetDefaultSkill(c, SkillType.Skill03);
        }
        EnterLevel(6, 4, "Warrior", "Mage", "Archer");
        Players[] heroes = { HeroIn(1, "Warrior"), HeroIn(2, "Mage"), HeroIn(3, "Archer") };
        List<string> used = new List<string>();
        foreach (Players hero in heroes) {
            hero.player.sp = 100f;
            // Records a hero's name each time its Skill03 animation starts, so `used` holds the
            // order in which the skills began.
            hero.ani.state.Start += (state, track) => { if (state.ToString() == "Skill03") used.Add(hero.name); };
        }
        int enemyTurns = 0;
        // Counts enemy turns on a static event. The handler is removed in finally, so a failed
        // wait does not leave it attached for later tests.
        Manager.Level.EnemyTrunHandler count = () => enemyTurns++;
        Manager.Level._enemyTrun += count;
        try {
            Click("Level/UiManager/AutoFight");
            WaitUntil(() => enemyTurns > 0);
        } finally {
            Manager.Level._enemyTrun -= count;
        }
        // All three heroes use Skill03 in slot order before the enemy's first turn, and each one's
        // sp ends at 0.
        Assert.Equal(new[] { "Warrior", "Mage", "Archer" }, used);
        Assert.All(heroes, h => Assert.Equal(0f, h.player.sp));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void DraggingAnHpPotionOntoAHeroHealsItAndUsesThePotion()
    {
        // Puts two HP potions in the save before boot.
        TactilePlayerData.SetInt("PotionCountHpPotion", 2);
        Players warrior = EnterLevel(6, 4);
        warrior.player.hp = 10;
        // The potion bag is opened before the potion is dragged.
        Click("BattleUICamera(Clone)/Canvas/PotionBag");

        PotionButton potion = Find<PotionButton>("Level/UiManager/PotionButton/HpPotion");
        Assert.StartsWith("dragged", Run("drag Level/UiManager/PotionButton/HpPotion Level/PlayerCreator/PlayerCreator1/Warrior"));

        // One potion brings the Warrior from 10 to 60 hp, lowers the saved count from 2 to 1 and
        // adds one Use_Potions mission step.
        Assert.Equal(60f, warrior.player.hp);
        Assert.Equal(1, PotionManager.GetPotionCount(PotionType.HpPotion));
        Assert.Equal(2, potion.potionManager.curPotionTime);
        Assert.Equal(1, PlayerData.getMissionProgressByType(TaskType.Use_Potions));
        Assert.Contains("Level/UiManager/PotionButton/HpPotion/Count  \"x1\"", Run("show"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void DroppingARevivePotionOnALivingHeroUsesNothingAndCountsNoMission()
    {
        TactilePlayerData.SetInt("PotionCountResurgencePotion", 1);
        EnterLevel(6, 4);
        Click("BattleUICamera(Clone)/Canvas/PotionBag");
        // A revive potion dropped on a living hero is not used: the count stays at 1 and no
        // mission progress is added.
        Assert.StartsWith("dragged", Run("drag Level/UiManager/PotionButton/ResurgencePotion " + Hero));

        Assert.Equal(1, PotionManager.GetPotionCount(PotionType.ResurgencePotion));
        Assert.Equal(0, PlayerData.getMissionProgressByType(TaskType.Use_Potions));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void AutoFightWinsWithoutInputWhileSpeedAndPauseSetTheClock()
    {
        Players warrior = EnterLevel(6, 1);
        warrior.player.hpMax = warrior.player.hp = 1000; // the wolves' random bites must not decide the fight
        Enemys wolf = Living().Single();
        // This save starts the battle at timeScale 2. Pause sets it to 0.
        Assert.Equal(2f, Time.timeScale);
        Click("Level/UiManager/Pause");
        Assert.Equal(0f, Time.timeScale);
        Click("Level/UiManager/AutoFight");
        Assert.True(PlayerData.getAutoFight());
        Assert.NotNull(HostCommands.Find("Level/UiManager/CancelAutoFight"));
        Run("wait 3");
        // With the clock stopped, three seconds of waiting leave the wolf at 30 hp, even with
        // auto-fight on.
        Assert.Equal(30, wolf.hp);

        Click("Level/UiManager/PauseGroup/Continue");
        Assert.Equal(2f, Time.timeScale);
        Click("Level/UiManager/Speed");
        // Continue brings back timeScale 2. Speed then sets 3 and saves defaulSpeed as 2, and the
        // button shows sprite X2.
        Assert.Equal(3f, Time.timeScale);
        Assert.Equal(2, TactilePlayerData.GetInt("defaulSpeed"));
        Assert.Contains("Level/UiManager/Speed  sprite X2", Run("show"));

        // Three floors of wolves, each of which may dodge, take a varying while to clear.
        WaitUntil(() => HostCommands.Find("BattleUICamera(Clone)/Canvas/Victroy/VictoryGround") != null, 60);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void LosingTheLastHeroEndsTheLevelInDefeat()
    {
        Players warrior = EnterLevel(6, 4);
        Enemys orc = Living().Single();
        // At 1 hp the Orc's answer kills the Warrior.
        warrior.player.hp = 1;
        for (int turn = 0; turn < 10 && warrior.player.hp > 0; turn++) Attack(warrior, orc);
        Assert.Equal("Dead", warrior.tag);
        // The dead hero is tagged "Dead", and Manager.star reads 2.
        Assert.Equal(2, Manager.star);

        WaitUntil(() => HostCommands.Find("BattleUICamera(Clone)/Canvas/Victroy/FailGround") != null);
        Assert.Contains("BattleUICamera(Clone)/Canvas/Victroy/FailGround  \"DEFEAT\"", Run("show"));
        // The defeat sets the daily hero-gift key to CanShow and leaves the target level at 6.
        Assert.Equal((int)ShowPanelRuleStatus.CanShow, TactilePlayerData.GetInt("ShowHeroGiftWhenFightFailPerDay"));
        Assert.Equal(6, Manager.TargetLevel);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TheBattlePetAttacksAfterTheEnemiesAndHandsTheTurnBack()
    {
        PetManager pets = DataRead.getInstance().getPetManager();
        pets.addPetFragment(101, 10);
        pets.recruitPet(101);
        // Gives pet 101 ten fragments, recruits it and puts it into battle before boot. It then
        // spawns as WolfBabe(Clone).
        pets.setToBattle(pets.getUserPetData(101));
        Players warrior = EnterLevel(6, 4);
        Assert.NotNull(HostCommands.Find("Level/PetCreator/WolfBabe(Clone)"));
        Enemys orc = Living().Single();
        PlayerManager manager = Find<PlayerManager>("Level/PlayerManager");

        int hpAtPetTurn = -1;
        // Records the orc's hp when the pet's turn starts, so the pet's bite can be measured on
        // its own.
        PetsManager.PetsTurnHandler record = () => hpAtPetTurn = orc.hp;
        PetsManager._petTurn += record;
        try {
            Attack(warrior, orc);
        } finally {
            PetsManager._petTurn -= record;
        }
        // The wolf pup bites for its skill value at level 1, ceil(10 + 2 * 1), doubled on a crit.
        Assert.True(hpAtPetTurn > 0);
        Assert.Contains(hpAtPetTurn - orc.hp, new[] { 12, 24 });
        // After the pet's turn, the Warrior is back in playerActivates and can act again.
        Assert.Contains(warrior.gameObject, manager.playerActivates);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void TheWornWeaponDressesTheHeroAndAddsItsDamageToItsHits()
    {
        Data.AddResource(ItemType.Equip, 1046, 1);
        string id = Data.getBackpackManager().getPropListById(ItemType.Equip, 1046).Single();
        // Puts the single backpack copy of 1046 in the Warrior's weapon slot before boot.
        Data.getPlayerEquipManager().putInEquip(Characters.Warrior, id, EquipType.Weapon);
        Players warrior = EnterLevel(6, 4);
        Enemys orc = Living().Single();

        // The Weapon child's sprite is named "Equip" followed by the item id.
        Assert.Equal("Equip1046", Find<SpriteRenderer>(Hero + "/Weapon").sprite.name);
        Vector2 weapon = Data.getEquipDataManager().getMyEquip(id).getProperty().danmage;
        Assert.True(weapon.x > 0);
        Assert.Equal(new Vector2(12 / 2, 12) + weapon, warrior.player.danmage); // Str 10 + 2 from the weapon
        Attack(warrior, orc);
        int hit = 60 - orc.hp; // a crit reaches up to low + high
        // The hit lies between danmage.x and danmage.x + danmage.y.
        Assert.InRange(hit, (int)warrior.player.danmage.x, (int)(warrior.player.danmage.x + warrior.player.danmage.y));
        Assert.Empty(EngineLoop.Exceptions);
    }
}
