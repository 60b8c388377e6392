// The level's battlefield (host/SceneLevel.cs): jobs 7-10, 12, 13 and 19 from the start, then the rules
// they rest on through the level's own prefabs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

/// <summary>
/// Plays level 1 with the training skipped and checks the battlefield: pad menus and building,
/// upgrade and sell prices, monster walking, towers, energy, spells and the camera. The first tests
/// click the screen points that `screen` reports for scene objects, read through ObjectAt. The
/// later tests instantiate monster and projectile prefabs from StaticBaseInformation straight into
/// the running level and call their damage, slow, stun and targeting methods. Pads are found by
/// object name and read through BuildingArea, and route positions come from the pointMarsrut
/// objects. The expected numbers in the asserts come from the level's data, such as an archer's 40
/// energy and a goblin's 80 HP.
/// </summary>
public class LevelTests
{
    // Level 1 from the start, the training skipped.
    static void ToLevel1()
    {
        ToLevel(1);
        SkipTraining();
    }

    /// <summary>
    /// GameObject.Find gives null for a name it does not find, so a wrong pad name throws here
    /// instead of returning a pad.
    /// </summary>
    static BuildingArea Pad(string name) { return GameObject.Find(name).GetComponent<BuildingArea>(); }

    [Fact]
    public void ClickAPadPickATowerTwiceToBuildIt_ALockedOneOffersTheShop()
    {
        ToLevel1();
        int energy = Money.i._availableResource;
        Vector2 pad = ObjectAt("Pad 1");
        // The pointer is dragged off the pad and back again. A press that ends as a drag must not
        // open the pad's menu.
        Commands.Drag(pad.x, pad.y, 640, 600);
        Commands.Drag(640, 600, pad.x, pad.y);
        Harness.Wait(0.5f);
        Assert.Null(Harness.Find("PadMenuBuild"));
        ClickObject("Pad 2");
        // The first choice only selects the tower: it shows a range circle of orthographic size 7
        // and charges nothing.
        Choose("Tower Archer");
        Assert.NotNull(Harness.Find("Tower Archer chosen"));
        Assert.True(Pad("Pad 2").radiusComponent.enabled);
        Assert.Equal(7f, Pad("Pad 2").radiusComponent.orthographicSize);
        Assert.Equal(energy, Money.i._availableResource);
        // The second click, on the chosen entry, builds the tower. It costs the archer's 40 energy
        // and places the tower at the pad's position, both in the world and on the screen.
        Choose("Tower Archer chosen", 0.5f);
        Assert.Equal(energy - 40, Money.i._availableResource);
        Assert.Equal(GameObject.Find("Pad 2").transform.position, GameObject.Find("Archer(Clone)").transform.position);
        Assert.Equal(ObjectAt("Pad 2"), ObjectAt("Archer(Clone)"));

        ClickObject("Pad 3");
        // A locked tower's entry, drawn with "off", opens the shop paused on unlocking that tower.
        // The shop's selection carries the tower's index from pad 3's towers list.
        Choose("Tower Lightning off", 2f);
        Assert.NotNull(Harness.Find("ShopClose"));
        Assert.True(PauseManager.IsPaused);
        Assert.Equal(ElementShop.typeElement.unlockTower, Shop2.i.selectionElement.type);
        Assert.Equal(Pad("Pad 3").towers[1].idTowerIn_SBI, Shop2.i.selectionElement.indexElementInSBI);
        // 100 donate money pays for the unlock. After the shop closes, the same entry is drawn
        // without "off" and can be chosen.
        Profile.donateMoney = 100;
        Step("ButtonBuy", 1.5f);
        Step("ShopClose", 1.5f);
        ClickObject("Pad 3");
        Choose("Tower Lightning");
        Assert.NotNull(Harness.Find("Tower Lightning chosen"));
        Harness.NoErrors();
    }

    [Fact]
    public void UpgradeChargesTheDifference_SellRefundsAThirdOfTheStandingTier()
    {
        ToLevel1();
        OpenLockManeger.UnlockTower(1);
        int energy = Money.i._availableResource;
        Build("Pad 2", "Tower Archer");
        ClickObject("Pad 2");
        // A built pad's menu offers actions such as Sell, not tower choices.
        Assert.DoesNotContain("[Tower Archer]", Harness.Screen());
        Choose("Sell", 0.5f);
        Assert.Null(GameObject.Find("Archer(Clone)"));
        // Selling refunds a third of the standing tier's cost with integer division: 40 / 3 = 13.
        Assert.Equal(energy - 40 + 13, Money.i._availableResource);

        energy = Money.i._availableResource;
        Build("Pad 2", "Tower Archer");
        ClickObject("Pad 2");
        // The upgrade's price is shown on the pad as 30.
        Assert.Equal("30", Pad("Pad 2").textUpGrade.text);
        Choose("Upgrade");
        Choose("Upgrade chosen", 0.5f);
        Assert.Equal(energy - 40 - 30, Money.i._availableResource);
        Assert.NotNull(GameObject.Find("Archer II(Clone)"));
        ClickObject("Pad 2");
        Choose("Sell", 0.5f);
        Assert.Null(GameObject.Find("Archer II(Clone)"));
        // The standing tier has cost 40 + 30 = 70, and a third of that is 23. Energy therefore
        // ends 70 − 23 = 47 below where it started.
        Assert.Equal(energy - 70 + 23, Money.i._availableResource);
        Harness.NoErrors();
    }

    [Fact]
    public void ALevelRestartedAfterADefeatStartsUnpaused_ABuiltPadClosesAndTheNextOneOpens()
    {
        ToLevel1();
        DefenderObject.ApplyDamage(DefenderObject.HP);
        Harness.Wait(1);
        // The building and pad menu checks below only work if the level reloaded from the defeat
        // window is not left paused.
        Step("DefeatRestart", 6);
        Build("Pad 1", "Tower Archer");
        Assert.NotNull(GameObject.Find("Archer(Clone)"));
        // Building closes pad 1's menu, and clicking pad 2 then opens pad 2's own menu.
        Assert.False(Pad("Pad 1").isOpenMenu);
        ClickObject("Pad 2");
        Assert.True(Pad("Pad 2").isOpenMenu);
        Harness.NoErrors();
    }

    [Fact]
    public void StartSpawnsMonstersThatWalkTheRouteAndHurtTheBaseUntilDefeat()
    {
        ToLevel1();
        Step("ButtonStartWave", 4);
        // The log must hold the line for waiting on the end of wave 0 within 4 s of the start.
        Assert.True(Harness.Logged("ожидание окончания 0 волны"));
        Harness.Wait(1);
        AI_Enemy first = AI_Enemy.listEnemyInScene[0];
        Vector3 start = first.transform.position;
        // The first monster appears within 4 units of SpawnPoint and has moved more than 4 units
        // along +x five seconds later.
        Assert.True(Vector3.Distance(start, PositionOf("SpawnPoint")) < 4f);
        Harness.Wait(5);
        Assert.True(first.transform.position.x > start.x + 4f);
        Assert.Contains("object Goblin at", Harness.Screen());
        // Waits up to 60 s for the base to drop below 100 HP. The first monster must then stand
        // within 0.1 of route point 3.
        for (int second = 0; second < 60 && DefenderObject.HP == 100; second++) Harness.Wait(1);
        Assert.True(Vector3.Distance(first.transform.position, PositionOf("pointMarsrut - 3")) < 0.1f);
        Assert.True(DefenderObject.HP < 100 && DefenderObject.i.hpTowerBar.coefficientProgress < 1);
        // Waits up to 60 s more for the base to reach 0 HP, after which the defeat line must be in
        // the log.
        for (int second = 0; second < 60 && DefenderObject.HP > 0; second++) Harness.Wait(1);
        Assert.True(Harness.Logged("уровень не пройден"));
        Harness.NoErrors();
    }

    [Fact]
    public void TowersShootAndFreezeMonstersInRangeAndKillThem()
    {
        ToLevel1();
        OpenLockManeger.UnlockTower(4);
        int killed = 0;
        // Kills are counted through the static EnemyKilled event. The handler is removed in
        // finally so it does not outlive this test in the shared process.
        System.Action count = delegate { killed++; };
        AI_Enemy.EnemyKilled += count;
        try
        {
            Build("Pad 1", "Tower Archer");
            Build("Pad 2", "Tower Frost");
            Step("ButtonStartWave", 0.02f);
            var seen = new HashSet<string>();
            var last = new Dictionary<AI_Enemy, Vector3>();
            var halfSpeed = new HashSet<AI_Enemy>();
            // Runs at most 3000 frames of 0.02 s, which is 60 s, and stops once arrow, frost and
            // kill have all been seen.
            for (int frame = 0; frame < 3000 && seen.Count < 3; frame++)
            {
                Harness.Wait(0.02f);
                if (GameObject.Find("Arrow(Clone)") != null) seen.Add("arrow");
                if (killed > 0) seen.Add("kill");
                // Frost slows by half: two frames running at half speed.
                foreach (AI_Enemy enemy in AI_Enemy.listEnemyInScene)
                {
                    Vector3 before;
                    // At full speed a monster covers speedMove × 0.02 per 0.02 s frame, so half
                    // speed is speedMove × 0.01, accepted within 0.002. For example, at speed 1
                    // that is 0.01 a frame.
                    bool half = last.TryGetValue(enemy, out before) && Mathf.Abs(Vector3.Distance(before, enemy.transform.position) - enemy.speedMove * 0.01f) < 0.002f;
                    if (half && halfSpeed.Contains(enemy)) seen.Add("frost");
                    // A monster counts as frozen only after two half-speed frames in a row. Any
                    // other frame clears it, so one stray frame does not count.
                    if (half) halfSpeed.Add(enemy); else halfSpeed.Remove(enemy);
                    last[enemy] = enemy.transform.position;
                }
            }
            // The seen names are sorted, so the order in which they were seen does not matter.
            Assert.Equal(new[] { "arrow", "frost", "kill" }, seen.OrderBy(s => s));
        }
        finally { AI_Enemy.EnemyKilled -= count; }
        Harness.NoErrors();
    }

    [Fact]
    public void EnergyGrowsWithTimeOnceTheBattleRuns()
    {
        ToLevel1();
        int energy = Money.i._availableResource;
        Harness.Wait(5);
        // Before the wave starts, energy does not change over 5 s.
        Assert.Equal(energy, Money.i._availableResource);
        Step("ButtonStartWave", 1);
        energy = Money.i._availableResource;
        Harness.Wait(10);
        // Over 10 s of battle, energy rises by 9 to 12, about one a second, and the HUD text
        // matches the stored value.
        Assert.InRange(Money.i._availableResource - energy, 9, 12);
        Assert.Equal(Money.i._availableResource.ToString(), GUIManaInfo.i.manaText.text);
    }

    [Fact]
    public void ASpellButtonArmsTheSpell_TheNextReleaseCastsItOnTheMonsterUnderThePointer()
    {
        ToLevel1();
        OpenLockManeger.UnlockSpell(0);
        Step("ButtonStartWave", 6);
        AI_Enemy monster = AI_Enemy.listEnemyInScene[0];
        DamageReceiver receiver = monster.GetComponent<DamageReceiver>();
        float hp = receiver.HP;
        int energy = Money.i._availableResource;
        Step("Spell0", 0.1f);
        // Pressing Spell0 only arms the spell. Energy is charged only on release over a monster:
        // 30 for this spell.
        Assert.Equal(energy, Money.i._availableResource);
        Vector2 point = ObjectAt("Goblin");
        Commands.Click(point.x, point.y);
        Assert.Equal(energy - 30, Money.i._availableResource);
        bool shaken = false;
        for (int frame = 0; frame < 10; frame++)
        {
            Harness.Wait(0.02f);
            // Across 10 frames, any frame with the camera's local position off zero counts as the
            // shake having happened.
            shaken |= Camera.main.transform.localPosition != Vector3.zero;
        }
        Assert.True(shaken);
        // The meteor deals more than 40 damage, sets the monster burning, and places the burning
        // effect at the monster's position.
        Assert.True(hp - receiver.HP > 40f);
        Assert.True(receiver.isBurning);
        Assert.True(Vector3.Distance(receiver.transform.position, GameObject.Find("FX Burning(Clone)").transform.position) < 0.01f);
        Harness.Wait(2);
        // Two seconds later the shake has settled to within 0.05 of its rest position.
        Assert.True(Camera.main.transform.localPosition.magnitude < 0.05f);
        Harness.NoErrors();
    }

    [Fact]
    public void KeysMoveTheCameraAndTheWheelZoomsWithinLimits_ThePlayAreaHoldsIt()
    {
        ToLevel1();
        Transform rig = CameraControler.i.transform;
        Vector3 start = rig.position;
        // Each Commands.Key call is one step. Ten presses of d move the rig more than 1 unit
        // right, and ten presses of a bring it back to the start x within two decimals.
        for (int i = 0; i < 10; i++) Commands.Key("d");
        Assert.True(rig.position.x > start.x + 1f);
        for (int i = 0; i < 10; i++) Commands.Key("a");
        Assert.Equal(start.x, rig.position.x, 2);

        // Large wheel values push the zoom to its limits. After 10 s each, y rests between 10 and
        // 11 when zoomed in and between 29 and 30 when zoomed out.
        Commands.Execute("wheel 100", System.IO.TextWriter.Null);
        Harness.Wait(10);
        Assert.InRange(rig.position.y, 10f, 11f);
        Commands.Execute("wheel -100", System.IO.TextWriter.Null);
        Harness.Wait(10);
        Assert.InRange(rig.position.y, 29f, 30f);

        // Holding S, by adding it to PlayerInput.keys for 8 s, moves the rig until GameZoneBlock 0
        // holds it within 1 unit of the block's z.
        PlayerInput.keys.Add(KeyCode.S);
        Harness.Wait(8);
        PlayerInput.keys.Remove(KeyCode.S);
        float block = PositionOf("GameZoneBlock 0").z;
        Assert.InRange(rig.position.z, block - 1f, block + 1f);

        // A shake ends where it began.
        Camera.main.GetComponent<CameraShake>().Play(0.25f);
        // After a 0.25 s shake and a one-second wait, the camera's local position and its 60° tilt
        // are restored exactly.
        Harness.Wait(1);
        Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
        Assert.Equal(Quaternion.Euler(60f, 0f, 0f), Camera.main.transform.localRotation);
        Harness.NoErrors();
    }

    // ---- the rules, on the level's own monster prefabs ----

    static Vector3 PositionOf(string name) { return GameObject.Find(name).transform.position; }

    /// <summary>
    /// Instantiates the monster prefab at that index from StaticBaseInformation.monsters. Waiting
    /// one 0.02 s frame lets its components start before the DamageReceiver is taken from its
    /// children. In these tests index 0 is a goblin and index 2 is a golem.
    /// </summary>
    static DamageReceiver Spawn(int monster, Vector3 position)
    {
        var root = (GameObject)Object.Instantiate(StaticBaseInformation.i.monsters[monster].prefabMonster, position, Quaternion.identity);
        Harness.Wait(0.02f);
        return root.GetComponentInChildren<DamageReceiver>();
    }

    [Fact]
    public void Damage_DoublesOnTheVulnerableElement_HalvesOnTheResisted_DefenceLetsThroughTheRest()
    {
        ToLevel1();
        DamageReceiver goblin = Spawn(0, PositionOf("pointMarsrut - 0"));
        DamageReceiver golem = Spawn(2, PositionOf("pointMarsrut - 0"));
        // The goblin starts at 80 HP. 10 air is doubled to 20, leaving 60. 10 earth is halved to
        // 5, leaving 55. 10 physics passes unchanged, leaving 45.
        goblin.ApplyDamage(10f, TypeElement.air);
        Assert.Equal(60f, goblin.HP);
        goblin.ApplyDamage(10f, TypeElement.earth);
        Assert.Equal(55f, goblin.HP);
        goblin.ApplyDamage(10f, TypeElement.physics);
        Assert.Equal(45f, goblin.HP);
        // The golem starts at 200 HP. Its 50% defence lets 20 of 40 physics through, leaving 180.
        golem.ApplyDamage(40f, TypeElement.physics);
        Assert.Equal(180f, golem.HP);
        // With the lowering applied, 30 of the 40 gets through, down to 150. That matches a
        // defence of 25%, and after its 5 s the defence is back at 50.
        golem.ApplyLoweringProtection(5f, 50f);
        golem.ApplyDamage(40f, TypeElement.physics);
        Assert.Equal(150f, golem.HP);
        Harness.Wait(5.1f);
        Assert.Equal(50f, golem.precentDefence);

        int killed = 0;
        System.Action count = delegate { killed++; };
        AI_Enemy.EnemyKilled += count;
        // 100 physics kills the goblin at 45 HP. EnemyKilled fires once, and after two frames the
        // goblin has been replaced by a Corpse.
        goblin.ApplyDamage(100f, TypeElement.physics);
        AI_Enemy.EnemyKilled -= count;
        Harness.Wait(0.04f);
        Assert.Equal(1, killed);
        Assert.Null(GameObject.Find("Goblin(Clone)"));
        Assert.NotNull(GameObject.Find("Corpse(Clone)"));
    }

    [Fact]
    public void SlowAndStun_SlowHalvesTheWalkForItsTime_StunHoldsTheMonster()
    {
        ToLevel1();
        AI_Enemy goblin = Spawn(0, PositionOf("pointMarsrut - 0")).GetComponent<AI_Enemy>();
        Harness.Wait(1);
        float x = goblin.transform.position.x;
        // The goblin walks 1 unit a second along x. A 50% slow for 2 s gives 0.5 in the first
        // second, and from 2.5 s after the slow it covers 1 unit a second again.
        goblin.ApplySlowMowe(2f, 50f);
        Harness.Wait(1);
        Assert.Equal(0.5f, goblin.transform.position.x - x, 1);
        Harness.Wait(1.5f);
        x = goblin.transform.position.x;
        Harness.Wait(1);
        Assert.Equal(1f, goblin.transform.position.x - x, 1);
        // A 1 s stun holds the goblin still at 0.9 s, and it is moving again by 1.4 s.
        goblin.ApplyStun(1f);
        x = goblin.transform.position.x;
        Harness.Wait(0.9f);
        Assert.Equal(x, goblin.transform.position.x);
        Harness.Wait(0.5f);
        Assert.True(goblin.transform.position.x > x);
    }

    [Fact]
    public void Waves_GrowWithTheLevel_EachSpawnsItsCountAtThePoint()
    {
        ToLevel1();
        AvtomaticSpawnSystem spawn = AvtomaticSpawnSystem.i;
        Assert.Equal(2, spawn.waves.Length);
        Step("ButtonStartWave", 1);
        // The counts are read after the wave starts: wave 0 holds 6 monster ids, all 0 (goblins),
        // and wave 1 holds 8.
        Assert.Equal(new[] { 6, 8 }, spawn.waves.Select(w => w.spawns[0].monstersID.Length));
        Assert.All(spawn.waves[0].spawns[0].monstersID, id => Assert.Equal(0, id));
        // Wave 0: 6 goblins 10/6 s apart from 3 s on; wave 1: 8 monsters 1.25 s apart from 18 s on. Each second the
        // monsters are struck down through the game's damage, so the base holds.
        var seen = new HashSet<AI_Enemy>();
        float start = PauseManager.time;
        for (int second = 0; second < 70 && AvtomaticSpawnSystem.coeffProgress < 1; second++)
        {
            Harness.Wait(1);
            seen.UnionWith(AI_Enemy.listEnemyInScene);
            // Wave 1 begins at 18 s, so before 17 s only wave 0's six monsters can have appeared.
            // Its last one spawns at 3 + 5 × 10/6 ≈ 11.3 s.
            if (PauseManager.time < start + 17f) Assert.InRange(seen.Count, 0, 6);
            foreach (DamageReceiver monster in Object.FindObjectsOfType<DamageReceiver>()) monster.ApplyDamage(1e6f, TypeElement.physics);
        }
        Assert.True(AvtomaticSpawnSystem.coeffProgress >= 1);
        // 6 + 8 = 14 distinct monsters were seen, and the spawner's total time for all waves is 30
        // s.
        Assert.Equal(14, seen.Count);
        Assert.Equal(30f, spawn.timeAllWaves);
    }

    [Fact]
    public void ChainLightning_HopsBetweenMonstersInReach_ForItsCountOfHits()
    {
        ToLevel1();
        DamageReceiver first = Spawn(0, PositionOf("pointMarsrut - 0"));
        // The second goblin is placed 3 units from the first, inside the bolt's hop reach.
        DamageReceiver second = Spawn(0, PositionOf("pointMarsrut - 0") + new Vector3(3f, 0f, 0f));
        // Tower 2's projectile is launched from 4 units above pad 1 and aimed at the first goblin.
        GameObject bolt = StaticBaseInformation.i.towers[2].prefabTower.GetComponent<AI_Tower>().projectile;
        var made = (GameObject)Object.Instantiate(bolt, PositionOf("Pad 1") + new Vector3(0f, 4f, 0f), Quaternion.identity);
        made.GetComponent<ChainLightning>().SetTarget(first.gameObject);
        Harness.Wait(2);
        // 25 air on an earth monster is doubled: first, second, and first again.
        Assert.True(first == null);
        // From 80 HP, one 50-point hit leaves 30. The first goblin took two hits, 100 in all, and
        // was destroyed, which Unity's == null reports.
        Assert.Equal(30f, second.HP);
        Assert.Null(GameObject.Find("Bolt(Clone)"));
    }

    [Fact]
    public void Skill_BurnsAndLowersDefenceByItsChance_AZeroRadiusOneWithNoTargetHitsNothing()
    {
        ToLevel1();
        DamageReceiver golem = Spawn(2, PositionOf("pointMarsrut - 0"));
        // A skill with its default burning and lowered defence, each at a chance of 0, that fires every second.
        PropertySkill skill = new GameObject("Skill").AddComponent<PropertySkill>();
        skill.radius = 0f;
        skill.speedAttack = 1f;
        // The 0.1 s wait lets the new skill start before its target is set. After 1.1 s at one
        // attack a second, it must have struck once.
        Harness.Wait(0.1f);
        skill.target = golem.gameObject;
        Harness.Wait(1.1f);
        // HP below 200 shows the hit landed. The zero-chance effects leave the golem unburnt and
        // its defence at 50.
        Assert.True(golem.HP < 200f);
        Assert.False(golem.isBurning);
        Assert.Equal(50f, golem.precentDefence);
        Harness.NoErrors();
    }

    static void ShootParabolicArrow(DamageReceiver target)
    {
        // Tower 0's arrow is launched from 4 units above pad 1 as a parabolic shot allowed two
        // targets. The 3 s wait lets it land and then hop or end.
        GameObject arrow = StaticBaseInformation.i.towers[0].prefabTower.GetComponent<AI_Tower>().projectile;
        var made = (GameObject)Object.Instantiate(arrow, PositionOf("Pad 1") + new Vector3(0f, 4f, 0f), Quaternion.identity);
        I_Projectile projectile = made.GetComponent<I_Projectile>();
        projectile.isParabolicMovement = true;
        projectile.countTargets = 2;
        projectile.SetTarget(target.gameObject);
        Harness.Wait(3);
    }

    [Fact]
    public void ParabolicArrow_HopsToTheNextMonsterInReach_WithNoneThereItEnds()
    {
        ToLevel1();
        DamageReceiver goblin = Spawn(0, PositionOf("pointMarsrut - 0"));
        ShootParabolicArrow(goblin);
        // One 20-point hit takes the goblin from 80 to 60. With no other monster in reach, the
        // arrow is gone and does not hit again.
        Assert.Equal(60f, goblin.HP);
        Assert.Null(GameObject.Find("Arrow(Clone)"));
        // A second goblin 8 units ahead is within reach. The next shot hits the first goblin (60
        // to 40) and then hops to the second (80 to 60).
        DamageReceiver second = Spawn(0, goblin.transform.position + new Vector3(8f, 0f, 0f));
        ShootParabolicArrow(goblin);
        Assert.Equal(40f, goblin.HP);
        Assert.Equal(60f, second.HP);
        Harness.NoErrors();
    }

    [Fact]
    public void OlderSpawner_WithoutTheFixedDelay_SpacesMonstersByTheirPower()
    {
        ToLevel1();
        new GameObject("Queue").AddComponent<FormationQueueSpawns>().enabled = false;
        SpawnSystem spawn = new GameObject("Spawner").AddComponent<SpawnSystem>();
        // One wave with 1000 attack power and only monster 0 available. With delayTime false, the
        // gap between monsters comes from their power.
        spawn.waves[0] = new WaveMonsters { countPowerAttack = 1000, availableMonsters = new[] { true } };
        spawn.delayTime = false;
        spawn.difficult = 0.25f;
        spawn.BeginSpawnMonster();
        // Goblins of power 240 on some 100 energy at difficulty 0.25 come about 5 s apart, not every second.
        Harness.Wait(3);
        // After 3 s only the first monster has spawned, so the index of the next one is 1.
        Assert.Equal(1, spawn.indexNextMonsterSpawn);
    }
}
