// Scenes 3 and on: the levels, one builder for all 12 (the map loads level n as build index n + 3);
// the waves grow with the level. It builds the battlefield and the game's data, then calls
// BuildLevelGui (SceneLevelGui.cs) for the HUD and windows.
//
// For SceneLevelGui.cs these static fields hold what the GUI refers to (set before BuildLevelGui):
//   levelBase        StaticBaseInformation: monsters 0-2, towers 0-5 (0/1 Archer, 2/3 Lightning, 4/5 Frost:
//                    each even one is built on a pad, the odd one is its upgrade), spells 0-2. GUI_Skills'
//                    skill i is spell i: typeScaleUsing = levelBase.spells[i].typeUse, targetTag enemy.
//   levelPads        the building pads (BuildingArea), e.g. TrainingGUI.targetPodsForBuild
//   levelSpellPivot  a Transform for GUI_Skills.pivotSpell
//   levelMaskGround, levelMaskMonster   GUI_Skills.maskGround / maskMonster
//   levelCamera      the main camera (CameraShake, MouseClickEvent); its parent carries CameraControler
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    const int LayerGround = 8, LayerPad = 9, LayerMonster = 10, LayerTower = 11;

    static StaticBaseInformation levelBase;
    static BuildingArea[] levelPads;
    static Transform levelSpellPivot;
    static LayerMask levelMaskGround = 1 << LayerGround, levelMaskMonster = 1 << LayerMonster;
    static Camera levelCamera;
    // The level lies around TrainingGUI's fixed view: its step 13 moves the camera rig to (5.36, 14.43, 11.994), which
    // this offset puts over (1.5, -10) of the layout below. From there the lower view shows the monsters coming in and,
    // once the rig is back at its height of 20, the route, the pads and the base. The rig starts over (0, -14).
    static readonly Vector3 levelOffset = new Vector3(3.86f, 0f, 21.994f);

    static void BuildLevel(int level)
    {
        BuildLevelCamera();

        GameObject ground = Go("Ground");
        ground.layer = LayerGround;
        ground.transform.position = levelOffset;
        BoxCollider groundBox = ground.AddComponent<BoxCollider>();
        groundBox.size = new Vector3(80f, 1f, 60f);
        groundBox.center = new Vector3(0f, -0.5f, 0f);
        levelSpellPivot = Go("SpellPivot").transform;
        levelSpellPivot.position = levelOffset + new Vector3(0f, 0f, 3f);

        Go("OpenLockManeger").AddComponent<OpenLockManeger>();
        Go("Money").AddComponent<Money>()._availableResource = 100 + 10 * level;
        BuildLevelBase();

        GameObject route = Go("Marshrut");
        MarshrutMaster marshrut = route.AddComponent<MarshrutMaster>();
        GameObject way = Go("Marshrut - 0", route.transform);
        Vector3[] points = { new Vector3(-18f, 0f, 10f), new Vector3(0f, 0f, 10f), new Vector3(0f, 0f, -4f), new Vector3(18f, 0f, -4f) };
        var routePoints = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            routePoints[i] = Go("pointMarsrut - " + i, way.transform).transform;
            routePoints[i].position = levelOffset + points[i];
        }
        marshrut.arrMarshruts = new[] { new Marshut(routePoints, way.transform) };

        GameObject defender = Go("Base");
        defender.transform.position = levelOffset + new Vector3(20f, 0f, -4f);
        defender.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 3f);
        AudioSource hit = defender.AddComponent<AudioSource>();
        hit.clip = Clip("BaseHit", 0.8f);
        hit.mute = true;
        DefenderObject defenderObject = defender.AddComponent<DefenderObject>();
        var barTexture = new Texture2D(256, 32) { name = "BaseHPBack" };
        defenderObject.hpTowerBar = Gui<I_GUI_ProgressBar>("BaseHP", defender.transform, null, new Rect(0f, 2f, 40f, 5f), TypePivot.topCenter);
        defenderObject.hpTowerBar.texture = barTexture;
        defenderObject.hpTowerBar.texture2 = new Texture2D(256, 32) { name = "BaseHP" };
        defenderObject.hpTowerBar.size = 5f;
        defenderObject.hpTowerBar.coefficientProgress = 1f;

        BuildLevelSpawns(level);

        levelPads = new[]
        {
            BuildLevelPad("Pad 1", new Vector3(-8f, 0f, 6f)),
            BuildLevelPad("Pad 2", new Vector3(4f, 0f, 3f)),
            BuildLevelPad("Pad 3", new Vector3(10f, 0f, -1f)),
        };

        GameObject cheats = Go("ChitCode");
        ChitCode chit = cheats.AddComponent<ChitCode>();
        chit.buttonAddEnergy = Button("AddEnergy", cheats.transform, null, new Rect(0f, 30f, 8f, 8f));
        chit.buttonAddDonate = Button("AddDonate", cheats.transform, null, new Rect(0f, 40f, 8f, 8f));
        chit.enabled = false;

        BuildLevelGui(level);
    }

    /// <summary>The rig carries CameraControler; the camera below it looks down at 60 degrees.</summary>
    static void BuildLevelCamera()
    {
        GameObject rig = Go("CameraRig");
        rig.transform.position = levelOffset + new Vector3(0f, 20f, -14f);
        CameraControler control = rig.AddComponent<CameraControler>();
        control.minHeightCam = 10f;
        control.maxHeightCam = 30f;
        control.nowHeightCam = 20f;
        GameObject camera = Go("Main Camera", rig.transform);
        camera.tag = "MainCamera";
        camera.transform.localPosition = Vector3.zero;
        camera.transform.localRotation = Quaternion.Euler(60f, 0f, 0f);
        levelCamera = camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<CameraShake>();
        camera.AddComponent<MouseClickEvent>().targetMask = 1 << LayerPad;

        // The play area: the camera is pulled back when it passes a block's back side.
        GameObject zone = Go("GameZone");
        AttractionToGameZone attraction = zone.AddComponent<AttractionToGameZone>();
        attraction.midleTransform = Go("GameZoneMiddle", zone.transform).transform;
        attraction.midleTransform.position = levelOffset;
        Vector3[] sides = { new Vector3(0f, 0f, -30f), new Vector3(0f, 0f, 25f), new Vector3(-30f, 0f, 0f), new Vector3(30f, 0f, 0f) };
        attraction.blocksVector = new Transform[sides.Length];
        for (int i = 0; i < sides.Length; i++)
        {
            Transform block = Go("GameZoneBlock " + i, zone.transform).transform;
            block.position = levelOffset + sides[i];
            block.rotation = Quaternion.LookRotation(-sides[i]);
            attraction.blocksVector[i] = block;
        }
    }

    static void BuildLevelSpawns(int level)
    {
        GameObject spawnObject = Go("SpawnSystem");
        AvtomaticSpawnSystem spawn = spawnObject.AddComponent<AvtomaticSpawnSystem>();
        Transform point = Go("SpawnPoint", spawnObject.transform).transform;
        point.position = levelOffset + new Vector3(-21f, 0f, 10f);
        point.rotation = Quaternion.LookRotation(Vector3.right);
        spawn.points = new[] { point };
        spawn.timeBeetwenWave = 5f;
        spawn.startTimeDelay = 3f;
        spawn.complexityPercent = 0.5f;
        int countWaves = 2 + level / 3;
        spawn.waves = new AvtomaticSpawnSystem.WaveForScene[countWaves];
        for (int w = 0; w < countWaves; w++)
        {
            var wave = new AvtomaticSpawnSystem.WaveForScene();
            wave.timeWaves = 10f;
            wave.availabelPoints.Add(true);
            wave.activPoints.Add(point);
            var forPoint = new AvtomaticSpawnSystem.WaveForPoint();
            // A wave's monsters come close together, so the tutorials find enough on the field at once: level 1's first
            // wave brings 6 in 10 s (TrainingGUI waits for more than 4), level 2's 20 (the spell lesson, more than 14).
            // Its strength is shared by its monsters: a bigger wave brings weaker ones.
            forPoint.countMonsters = 6 + 14 * level + 2 * w;
            wave.complexity = (1f + 0.1f * level + 0.2f * w) * 4f / forPoint.countMonsters;
            // The first wave brings goblins only; imps join from the second, golems from level 3's.
            forPoint.availableMonsters = new List<bool> { true, w > 0 || level > 0, level > 1 && w > 0 };
            wave.spawns.Add(forPoint);
            spawn.waves[w] = wave;
        }
        // GameMenu's start button enables it.
        spawn.enabled = false;
    }

    static BuildingArea BuildLevelPad(string name, Vector3 position)
    {
        GameObject pad = Go(name);
        pad.transform.position = levelOffset + position;
        pad.layer = LayerPad;
        pad.AddComponent<BoxCollider>().size = new Vector3(3f, 0.5f, 3f);
        BuildingArea area = pad.AddComponent<BuildingArea>();
        area.pointBuildTower = pad.transform;
        area.textureBuild = Tex("PadMenuBuild");
        area.textureUpgrade = Tex("PadMenuUpgrade");
        area.textureFull = Tex("PadMenuFull");
        area.radiusComponent = Go("PadRange", pad.transform).AddComponent<Projector>();
        area.radiusComponent.transform.localPosition = new Vector3(0f, 10f, 0f);
        area.radiusComponent.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
        area.radiusComponent.enabled = false;

        // The menu hangs over the pad and pops up from nothing.
        area.contexMenu = Gui<I_GUI_Texture>("PadMenu", pad.transform, null, new Rect(0f, 0f, 36f, 36f));
        area.contexMenu.transform.localPosition = new Vector3(0f, 2f, 0f);
        area.contexMenu.isRect_in3D = true;
        area.contexMenu.texture = area.textureBuild;
        LevelMenuAnimation(area.contexMenu).useAnimationScale = true;

        string[] names = { "Archer", "Lightning", "Frost" };
        area.towers = new BuildingArea.ElementForBuilding[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            var element = new BuildingArea.ElementForBuilding();
            element.idTowerIn_SBI = 2 * i;
            element.upGradeTowers = new[] { new BuildingArea.ElementForUpgrade { idTowerIn_SBI = 2 * i + 1 } };
            element.button = LevelToggle("Tower " + names[i], area.contexMenu, new Rect(2f + 33f * i, 10f, 30f, 30f));
            element.textCost = Text("TowerCost " + names[i], area.contexMenu.transform, area.contexMenu, new Rect(2f + 33f * i, 42f, 30f, 12f), "0");
            element.textCost.enabled = false;
            area.towers[i] = element;
        }
        area.toolBar = Go("PadTowers", area.contexMenu.transform).AddComponent<I_GUI_ToolBar>();
        area.toolBar.togglesCase = new I_GUI_Toggle[area.towers.Length];
        for (int i = 0; i < area.towers.Length; i++) area.toolBar.togglesCase[i] = area.towers[i].button;

        area.buttonUpGrade = LevelToggle("Upgrade", area.contexMenu, new Rect(10f, 20f, 36f, 36f));
        LevelMenuAnimation(area.buttonUpGrade);
        area.textUpGrade = Text("UpgradeCost", area.contexMenu.transform, area.contexMenu, new Rect(10f, 58f, 36f, 12f), "0");
        area.textUpGrade.enabled = false;
        area.buttonSell = Button("Sell", area.contexMenu.transform, area.contexMenu, new Rect(54f, 20f, 36f, 36f));
        LevelMenuAnimation(area.buttonSell);
        area.buttonSellFull = Button("Sell", area.contexMenu.transform, area.contexMenu, new Rect(32f, 20f, 36f, 36f));
        LevelMenuAnimation(area.buttonSellFull);
        return area;
    }

    static I_GUI_Animation LevelMenuAnimation(I_GUI gui)
    {
        I_GUI_Animation animation = gui.gameObject.AddComponent<I_GUI_Animation>();
        animation.timeAnimation = 0.25f;
        animation.startScale = 0f;
        return animation;
    }

    static I_GUI_Toggle LevelToggle(string name, I_GUI menu, Rect rect)
    {
        I_GUI_Toggle toggle = Gui<I_GUI_Toggle>(name, menu.transform, menu, rect);
        toggle.my_Style = new I_GUI_Toggle.Style();
        toggle.my_Style.normalTexture = Tex(name);
        toggle.my_Style.normalTexture2 = Tex(name + " chosen");
        toggle.my_Style.offTexture = Tex(name + " off");
        // A locked or unaffordable choice still takes the click: it offers the shop.
        toggle.isClickedEnable = true;
        return toggle;
    }

    // ---- the game's data: monsters, towers and spells with their prefabs ----

    static void BuildLevelBase()
    {
        levelBase = Go("StaticBaseInformation").AddComponent<StaticBaseInformation>();
        GameObject corpse = LevelBlank("Corpse", 5f);
        GameObject burning = LevelBlank("FX Burning", 3f);
        GameObject lowProtect = LevelBlank("FX LowProtect", 3f);
        // Within the ranges that MonsterInformation's coefficients measure (hp 70-1600, speed 0.6-1.3, attack 2-30),
        // so the wiki's bars stay inside their background; the spells' damage likewise within 50-100.
        levelBase.monsters.Add(LevelMonster("Goblin", 80f, 1f, 0f, 10f, TypeElement.earth, corpse, burning, lowProtect));
        levelBase.monsters.Add(LevelMonster("Fire imp", 70f, 1.2f, 20f, 10f, TypeElement.fire, corpse, burning, lowProtect));
        levelBase.monsters.Add(LevelMonster("Stone golem", 200f, 0.7f, 50f, 25f, TypeElement.earth, corpse, burning, lowProtect));

        GameObject arrow = LevelProjectile(LevelSkill(Go("Arrow"), 0f, TypeElement.physics).gameObject);
        GameObject arrow2 = LevelProjectile(LevelSkill(Go("Arrow II"), 0f, TypeElement.physics).gameObject);
        TowerInformation archer = LevelTowerData("Archer", 40, 7f, 1.5f, 20f, TypeElement.physics, LevelTowerPrefab("Archer", arrow, null));
        archer.speedMoveProjectile = 15f;
        TowerInformation archer2 = LevelTowerData("Archer II", 70, 8f, 2f, 30f, TypeElement.physics, LevelTowerPrefab("Archer II", arrow2, null));
        archer2.speedMoveProjectile = 18f;
        archer2.timeLowProtect = 3f;
        archer2.powerLowProtect = 50f;
        archer2.percentUseLowProtect = 30f;

        TowerInformation lightning = LevelTowerData("Lightning", 60, 7f, 1f, 25f, TypeElement.air, LevelTowerPrefab("Lightning", LevelBolt("Bolt", 3), null));
        TowerInformation lightning2 = LevelTowerData("Lightning II", 100, 8f, 1.2f, 40f, TypeElement.air, LevelTowerPrefab("Lightning II", LevelBolt("Bolt II", 4), null));

        TowerInformation frost = LevelTowerData("Frost", 50, 6f, 1f, 8f, TypeElement.water, LevelTowerPrefab("Frost", null, "FrostAura"));
        frost.radiusImpactDo = 6f;
        frost.timeDoSlow = 2f;
        frost.timeDoStun = 1f;
        frost.percentUseStun = 20f;
        TowerInformation frost2 = LevelTowerData("Frost II", 90, 7f, 1f, 15f, TypeElement.water, LevelTowerPrefab("Frost II", null, "FrostAura"));
        frost2.radiusImpactDo = 7f;
        frost2.timeDoSlow = 3f;
        frost2.slowPower = 70f;
        frost2.timeDoStun = 1.5f;
        frost2.percentUseStun = 30f;
        levelBase.towers.AddRange(new[] { archer, archer2, lightning, lightning2, frost, frost2 });

        // Meteor: an area spell whose own skill hits what is in its radius at once.
        GameObject meteor = Go("Meteor");
        PropertySkill meteorSkill = LevelSkill(meteor, 3f, TypeElement.fire);
        meteorSkill.doOnStart = true;
        meteorSkill.FxImpacts = LevelBlank("FX Explosion", 1f);
        meteorSkill.FxImpacts.AddComponent<VibrationToCamera>();
        meteor.AddComponent<TimeDestructor>();
        SpellInformation meteorData = LevelSpellData("Meteor", 30, 60f, TypeScaleUsingSkill.area, TypeElement.fire, meteor, LevelAim("Meteor aim", true));
        meteorData.radiusImpactDo = 3f;
        meteorData.DoInStart = true;
        meteorData.lifeTime = 2f;
        meteorData.timeBurning = 3f;
        meteorData.damageBurning = 5f;
        meteorData.percentUseBurning = 100f;

        // Ice storm: I_Spell finds the monsters in its radius and gives each an ice burst.
        GameObject burst = Go("Ice burst");
        PropertySkill burstSkill = LevelSkill(burst, 0f, TypeElement.water);
        burstSkill.damage = 50f;
        burstSkill.timeDoSlow = 4f;
        burstSkill.slowPower = 60f;
        burst.AddComponent<TimeDestructor>().timeDeley = 1f;
        Player.Prefab(burst);
        GameObject storm = Go("Ice storm");
        I_Spell stormSpell = storm.AddComponent<I_Spell>();
        stormSpell.radiusAttack = 4f;
        stormSpell.explosion = burst;
        Player.Prefab(storm);
        SpellInformation stormData = LevelSpellData("Ice storm", 40, 50f, TypeScaleUsingSkill.area, TypeElement.water, storm, LevelAim("Ice storm aim", true));
        stormData.is_not_standartSpell = true;
        stormData.radiusImpactDo = 4f;
        stormData.timeDoSlow = 4f;
        stormData.slowPower = 60f;

        // Strike: one monster, hit and stunned.
        GameObject strike = Go("Strike");
        PropertySkill strikeSkill = LevelSkill(strike, 0f, TypeElement.air);
        strikeSkill.doOnStart = true;
        strike.AddComponent<TimeDestructor>();
        SpellInformation strikeData = LevelSpellData("Strike", 25, 80f, TypeScaleUsingSkill.one, TypeElement.air, strike, LevelAim("Strike aim", false));
        strikeData.DoInStart = true;
        strikeData.lifeTime = 1f;
        strikeData.timeDoStun = 2f;
        strikeData.percentUseStun = 100f;
        levelBase.spells.AddRange(new[] { meteorData, stormData, strikeData });
        // The editor's sync writes the records' values into their prefabs.
        levelBase.UpdateAllComponents();
    }

    /// <summary>A blank object (corpse, effect) that removes itself after a while.</summary>
    static GameObject LevelBlank(string name, float life)
    {
        GameObject blank = Go(name);
        blank.AddComponent<TimeDestructor>().timeDeley = life;
        return Player.Prefab(blank);
    }

    /// <summary>Monster root, and the child that is hit: tagged enemy, AI_Enemy, DamageReceiver, collider, HP bar.</summary>
    static MonsterInformation LevelMonster(string name, float hp, float speed, float defence, float damage, TypeElement element,
        GameObject corpse, GameObject burning, GameObject lowProtect)
    {
        GameObject root = Go(name);
        GameObject body = Go(name, root.transform);
        body.tag = "enemy";
        body.layer = LayerMonster;
        CapsuleCollider collider = body.AddComponent<CapsuleCollider>();
        collider.center = new Vector3(0f, 1f, 0f);
        collider.radius = 0.8f;
        DamageReceiver receiver = body.AddComponent<DamageReceiver>();
        body.AddComponent<AI_Enemy>();
        receiver.corseBody = corpse;
        receiver.prefabFXBurningStart = burning;
        receiver.prefabFXLowProtectedStart = lowProtect;
        GameObject bar = Go("HP", body.transform);
        bar.transform.localPosition = new Vector3(0f, 2.5f, 0f);
        I_GUI_ProgressBar hpBar = bar.AddComponent<I_GUI_ProgressBar>();
        hpBar.isRect_in3D = true;
        hpBar.texture = new Texture2D(128, 16) { name = "MonsterHPBack" };
        hpBar.texture2 = new Texture2D(128, 16) { name = "MonsterHP" };
        hpBar.size = 1f;
        receiver.pointGuiHp = bar;
        Player.Prefab(root);

        var information = new MonsterInformation();
        information.name = name;
        information.photo = Tex("Photo " + name);
        information.baseDescription = name + ": walks the road to the base.";
        information.hp = hp;
        information.speedMove = speed;
        information.defence = defence;
        information.damage = damage;
        information.speedAttack = 1f;
        information.element = element;
        information.prefabMonster = root;
        return information;
    }

    static PropertySkill LevelSkill(GameObject owner, float radius, TypeElement element)
    {
        PropertySkill skill = owner.AddComponent<PropertySkill>();
        skill.radius = radius;
        skill.typeElement = element;
        skill.targetTag = EnumTargetsTag.enemy;
        skill.speedAttack = 0f;
        skill.timeDoSlow = skill.timeDoStun = skill.timeDoBaff = skill.timeLowProtect = skill.timeBurning = 0f;
        return skill;
    }

    static GameObject LevelProjectile(GameObject projectile)
    {
        I_Projectile script = projectile.AddComponent<I_Projectile>();
        script.countTargets = 1;
        return Player.Prefab(projectile);
    }

    static GameObject LevelBolt(string name, int countTargets)
    {
        GameObject bolt = Go(name);
        ChainLightning lightning = bolt.AddComponent<ChainLightning>();
        lightning.countTargets = countTargets;
        lightning.minDistanceToTarget = 6f;
        LevelSkill(bolt, 0f, TypeElement.air);
        return Player.Prefab(bolt);
    }

    /// <summary>A tower: AI_Tower on the root (tagged I_Tower), an attack point on top; a skill tower carries its skill on a child.</summary>
    static GameObject LevelTowerPrefab(string name, GameObject projectile, string skillName)
    {
        GameObject tower = Go(name);
        tower.tag = "I_Tower";
        tower.layer = LayerTower;
        BoxCollider box = tower.AddComponent<BoxCollider>();
        box.size = new Vector3(2f, 4f, 2f);
        box.center = new Vector3(0f, 2f, 0f);
        AI_Tower ai = tower.AddComponent<AI_Tower>();
        Transform point = Go("AttackPoint", tower.transform).transform;
        point.localPosition = new Vector3(0f, 4f, 0f);
        ai.arrayPointsAttack = new[] { point };
        ai.projectile = projectile;
        if (skillName != null) LevelSkill(Go(skillName, tower.transform), 0f, TypeElement.none);
        return Player.Prefab(tower);
    }

    static TowerInformation LevelTowerData(string name, int cost, float range, float speedAttack, float damage, TypeElement element, GameObject prefab)
    {
        var tower = new TowerInformation();
        tower.name = name;
        tower.photo = Tex("Photo " + name);
        tower.description = name + " tower.";
        tower.isAvtoCalculateCost = false;
        tower._cost = cost;
        tower.distanceAttack = range;
        tower.speedAttack = speedAttack;
        tower.damage = damage;
        tower.element = element;
        tower.isRotation = true;
        tower.speedRotation = 360f;
        tower.speedMoveProjectile = 30f;
        tower.timeDoSlow = tower.timeDoStun = tower.timeDoBaff = tower.timeLowProtect = tower.timeBurning = 0f;
        tower.prefabTower = prefab;
        return tower;
    }

    static SpellInformation LevelSpellData(string name, int cost, float damage, TypeScaleUsingSkill typeUse, TypeElement element, GameObject prefab, GameObject aim)
    {
        var spell = new SpellInformation();
        spell.name = name;
        spell.photo = Tex("Photo " + name);
        spell.description = name + " spell.";
        spell.cost = cost;
        spell.damage = damage;
        spell.typeUse = typeUse;
        spell.element = element;
        spell.timeDoSlow = spell.timeDoStun = spell.timeDoBaff = spell.timeLowProtect = spell.timeBurning = 0f;
        spell.power = damage;
        spell.prefabSpell = Player.Prefab(prefab);
        spell.temporaryPrefab = aim;
        return spell;
    }

    /// <summary>The marker that follows the pointer while a spell is armed; area spells show their radius.</summary>
    static GameObject LevelAim(string name, bool withRadius)
    {
        GameObject aim = Go(name);
        if (withRadius)
        {
            GameObject radius = Go("Radius", aim.transform);
            radius.transform.localPosition = new Vector3(0f, 10f, 0f);
            radius.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
            radius.AddComponent<Projector>();
            radius.AddComponent<RadiusDoTower>();
        }
        return Player.Prefab(aim);
    }
}
