/*
 * Assembles the runner's game scene in code. MakeAssets builds every pickup and track-block prefab
 * once, and Scene then wires the cameras, player, speed states, weapons, audio, HUD, auto-run and
 * stage spawner to them. Level mode and endless mode share all of this and differ only in how the
 * StageSpawner gets its blocks: thirty LevelDefuclity entries plus the level editor, or three
 * distance tiers with a startup stage. Blocks are tubes of four walls sized by the constants, and
 * item layouts are lists of item positions made by Row and grouped by Layout. The end screen from
 * LevelCompletedPrefab is registered with ReferenceObject under "Win".
 */
using System.Collections.Generic;
using DraraDor;
using UnityEngine;

namespace Example {
    /// <summary>
    /// The "Game" scene: the player on a four-walled tube (walls at ±2.8, inner faces at ±2.6, lanes at
    /// ±2.3), the track of 20-unit blocks, the HUD, and the level-completed screen it instantiates.
    /// </summary>
    public static class GameScene {
        /// <summary>
        /// W is a wall's centre offset and T its thickness, so inner faces sit at W - T/2 = 2.6. S
        /// = 2W is the span of a wall across the tube, L is a block's length along z, and M puts
        /// floor items 0.3 above the floor face.
        /// </summary>
        const float W = 2.8f, T = 0.4f, S = 5.6f, L = 20f, M = 2.3f;

        /// <summary>Blocks and pickups (assets) shared by the levels and the endless tiers.</summary>
        class Assets {
            /// <summary>
            /// Pickup prefabs placed by the layouts or listed in ReferenceObject; start and end
            /// open and close every level and tier.
            /// </summary>
            public GameObject coin, gem, speed, slow, shield, gun, flame, start, end;
            /// <summary>
            /// Track blocks. The t-prefixed ones are the tutorial blocks, used only by level 1.
            /// </summary>
            public GameObject coins, gems, hole, speedB, slowB, shieldB, gunB, flameB, arrows, monsters, tLane, tJump, tFire;
        }

        public static void Build() { Scene(true); }

        /// <summary>The same scene in endless mode: no level editor, the track comes from distance tiers.</summary>
        public static void BuildEndless() { Scene(false); }

        /// <summary>
        /// levelBase picks level mode (true) or endless mode (false); everything before the track
        /// section is the same for both.
        /// </summary>
        static void Scene(bool levelBase) {
            // Assets come first because the levels, the tiers and ReferenceObject all hold these
            // prefabs.
            Assets k = MakeAssets();
            GameObject events = Obj("Game Events");
            events.AddComponent<EventDelegateS>();
            events.AddComponent<DataCenter>();
            // Start order follows creation: these two are read in other scripts' Start.
            Obj("PreviosSpawnItems").AddComponent<PreviosSpawnItems>();
            // Only the object is made here. Its CharacterState component is added further down,
            // once the shield particle it points at exists.
            GameObject stateGo = Obj("CharacterState");

            // cameras: Camera1 is the main one; all four roll with the player on a wall change
            GameObject cams = Obj("Cameras");
            // All four cameras start 3 units behind the origin. Depth sets the draw order:
            // background -2, main 0, effects 1, items 2, with the shadow camera at -3 and the UI
            // camera at 5.
            GameObject cam1 = Cam("Main Camera", cams, new Vector3(0, 0, -3), 0, "MainCamera");
            cam1.AddComponent<AudioListener>();
            GameObject cam2 = Cam("Background Camera", cams, new Vector3(0, 0, -3), -2, null);
            GameObject cam3 = Cam("Effects Camera", cams, new Vector3(0, 0, -3), 1, null);
            GameObject cam4 = Cam("Items Camera", cams, new Vector3(0, 0, -3), 2, null);
            GameObject sun = Obj("Directional Light", null, new Vector3(0, 5, -5));
            sun.AddComponent<Light>().intensity = 1f;

            // the player
            GameObject player = Obj("Player", null, new Vector3(0, -1.8f, 2.3f), "Player");
            player.AddComponent<BoxCollider>().size = Vector3.one * 0.6f;
            player.AddComponent<Rigidbody>().useGravity = true;
            player.AddComponent<AudioSource>();
            CharacterController cc = player.AddComponent<CharacterController>();
            GameObject model = Obj("Model", player);
            Animator anim = model.AddComponent<Animator>();
            model.AddComponent<AnimationEvents>().ActionType = enumActionType.On_Leavel_Complete_Animation;
            GameObject sword = Obj("Sword", model), gunM = Obj("Gun", model), flameM = Obj("Flame Thrower", model);
            GameObject swordTrail = Fx("Sword Trail", model, true), flameFx = Fx("Flame", flameM, true), gunLight = Obj("Gun Light", gunM);
            GameObject drag = Fx("Drag Ball", player, false);
            GameObject shadow = Obj("Shadow", player);
            shadow.AddComponent<CharacterShadow>();
            Cam("Shadow Camera", shadow, new Vector3(0, 3, 0), -3, null).AddComponent<CharacterShadowHelper>();
            GameObject shieldFx = Fx("Shield Particle", player, false);
            shieldFx.SetActive(false);
            GameObject firePoint = Obj("FirePoint", player, new Vector3(0, 0, 0.5f));
            firePoint.AddComponent<FirePoint>();
            cc.dragDall = drag; cc.mainObject = model; cc.Shadow = shadow;
            cc.FallinHole = Kit.Clip("Fall In Hole"); cc.DieSound = Kit.Clip("Die"); cc.RotationSound = Kit.Clip("Rotation");
            // mainCam and Camera1 are the same object.
            cc.mainCam = cam1; cc.Camera1 = cam1; cc.Camera2 = cam2; cc.Camera3 = cam3; cc.Camera4 = cam4;
            // CameraList holds only the sun light.
            cc.CameraList = new List<GameObject> { sun };
            cc.jumpPower2 = 6f;
            cc.animator = anim;
            // Falling plays at 0.8 speed; Run leaves AnimationSpeed unset.
            cc.Animations = new List<AnimationClass> {
                new AnimationClass { AnimationType = enumAnimationType.Run, AnimationName = "Run" },
                new AnimationClass { AnimationType = enumAnimationType.Falling, AnimationName = "Falling", AnimationSpeed = 0.8f } };

            // speed states: the first entry is the normal speed
            CharacterState state = stateGo.AddComponent<CharacterState>();
            state.CharacterPartical = shieldFx;
            // Each entry gives a type, a percentage and a stay time in seconds: Fast 50 for 3,
            // VeryFast 100 for 2, Undestructable 50 for 5, Slow 40 for 3, and normal 0 for 0.
            state.SpeedStatus = new List<clsSpeedStatus> {
                Speed(enumSpeedType.normal, 0, 0), Speed(enumSpeedType.Fast, 50, 3), Speed(enumSpeedType.VeryFast, 100, 2),
                Speed(enumSpeedType.Undestructable, 50, 5), Speed(enumSpeedType.Slow, 40, 3) };

            GameObject inputs = Obj("InPuts");
            inputs.AddComponent<InPuts>();
            inputs.AddComponent<CalculateAngle>();
            Obj("MoveStage").AddComponent<MoveStage>();

            // weapons: the sword is the default, gun and flame thrower have ammunition
            WeaponSystem ws = Obj("WeaponSystem").AddComponent<WeaponSystem>();
            ws.bulletSpawnPoint = firePoint;
            // Each weapon activates its own model and deactivates the other two. bulletCount is 0
            // for the sword, 5 for the gun and 3 for the flame thrower. Only the gun gets a bullet
            // prefab and a muzzle flash; the sword and flame thrower get an effect that is
            // activated on fire.
            ws.Wepons = new List<clsWeaponSystem> {
                Weapon(enumWeaponType.Sword, 0, sword, new[] { gunM, flameM }, 0, null, null, swordTrail, "Sword Swing"),
                Weapon(enumWeaponType.Gun, 1, gunM, new[] { sword, flameM }, 5, Bullet(), Fx("Muzzle Flash", null, true), null, "Gun Shot"),
                Weapon(enumWeaponType.FlameThrow, 2, flameM, new[] { sword, gunM }, 3, null, null, flameFx, "Flame Burst") };
            // The gun light is switched by the weapon lists: enabled for the gun and disabled for
            // the other two weapons.
            ws.Wepons[1].EnableObjects.Add(gunLight);
            ws.Wepons[0].DisableObjects.Add(gunLight);
            ws.Wepons[2].DisableObjects.Add(gunLight);

            // effects pool: the first source plays music, the rest play effects
            GameObject am = Obj("AudioManager");
            // The four sources are children of AudioManager and exist before its component is
            // added.
            foreach (string n in new[] { "Music", "Fx 1", "Fx 2", "Fx 3" }) Obj(n, am).AddComponent<AudioSource>();
            am.AddComponent<AudioManager>();

            // HUD (NGUI), instruction overlays, countdown and the pause/resume/restart buttons
            GameObject ui = Obj("UI Root");
            Cam("UI Camera", ui, Vector3.zero, 5, null);
            GUIEvents hud = Obj("HUD", ui).AddComponent<GUIEvents>();
            hud.LableCoin = Label("Coins", ui, "0"); hud.Meters = Label("Meters", ui, "0");
            hud.WpCount = Label("Weapon Count", ui, "0"); hud.WpCount.gameObject.SetActive(false);
            hud.Level = Label("Level", ui, "");
            hud.ProgressBar = Obj("Progress Bar", ui).AddComponent<UIProgressBar>();
            hud.Sprickle = Fx("Sparkle", ui, true);
            hud.Gun = Icon("Gun Icon", ui); hud.FireThrow = Icon("Flame Icon", ui);
            hud.G1 = Icon("Gem 1", ui); hud.G2 = Icon("Gem 2", ui); hud.G3 = Icon("Gem 3", ui);
            GameObject ready = Obj("ReadyGO", ui);
            ready.AddComponent<UILabel>();
            ready.AddComponent<ReadyGO>();
            GameObject pause = Obj("Pause", ui), resume = Obj("Resume", ui), restart = Obj("Restart", ui);
            // Every button gets both the pause and resume objects. Resume starts hidden, so at
            // first only Pause and Restart show.
            Button(pause, ButtonClickEvent.enuClickType.pause, pause, resume);
            Button(resume, ButtonClickEvent.enuClickType.reusme, pause, resume);
            Button(restart, ButtonClickEvent.enuClickType.restart, pause, resume);
            resume.SetActive(false);
            ReferenceObject refs = Obj("ReferenceObject").AddComponent<ReferenceObject>();
            // The instruction overlays below are registered under Lane, Jump and Fire, the same
            // names the tutorial blocks' Instruction triggers carry in objGUI.
            refs._refObjets.Add(new refObjects { RefName = "Win", Obj = LevelCompletedPrefab() });
            foreach (string[] o in new[] { new[] { "Lane", "Swipe left or right to change lane" }, new[] { "Jump", "Swipe up to jump, twice for a double jump" },
                                           new[] { "Fire", "Tap to fire" } }) {
                UILabel l = Label("Instruction " + o[0], ui, o[1]);
                l.gameObject.SetActive(false);
                refs._refObjets.Add(new refObjects { RefName = o[0], Obj = l.gameObject });
            }
            // Items lists the coin and gem; SpacalItems lists the five power-up pickups.
            refs.Items = new List<GameObject> { k.coin, k.gem };
            refs.SpacalItems = new List<GameObject> { k.speed, k.slow, k.shield, k.gun, k.flame };

            // auto-run of group 1 level 1: left and back in the first second, then input is the player's (AutoRun
            // hands input back in the step that sets its last action, so the list ends with a pause)
            AutoRun ar = Obj("AutoRun").AddComponent<AutoRun>();
            // Actions run in list order with their waits: left for 0.4 s, rihgt for 0.5 s, then
            // none for 0.3 s, 1.2 s in all.
            ar.autorun = new List<AutoRunAction> { Act(enumInputAction.left, 0.4f), Act(enumInputAction.rihgt, 0.5f), Act(enumInputAction.none, 0.3f) };

            // scenery
            GameObject bg = Obj("Background", null, new Vector3(0, 0, 80));
            bg.transform.localScale = new Vector3(12, 1, 12);
            bg.AddComponent<MeshRenderer>();
            resizeBackground rb = bg.AddComponent<resizeBackground>();
            rb.calcWidth = 600;   // laid out for a 3:4 screen: narrower phones shrink x and z
            bg.AddComponent<ZRotation>();
            RandomBending bend = Obj("Bending").AddComponent<RandomBending>();
            bend.BendMeterial = Mat("Bend");
            // The offset's fourth component is 1 here, unlike the zero vector used in Effects.
            bend.BendMeterial.SetVector("_QOffset", new Vector4(0, 0, 0, 1));
            Obj("Debug").AddComponent<DebugScript>();

            // the track
            GameObject coantiner = Obj("Coantiner");
            StageSpawner sp = Obj("StageSpawner").AddComponent<StageSpawner>();
            sp.Coantiner = coantiner;
            // Levels is built so that every level except level 1 has more blocks than this Depth
            // of 5.
            sp.Depth = 5;
            sp.isLevelBase = levelBase;
            if (levelBase) {
                sp._LevelDifficulty = Levels(k);
                GameObject le = Obj("Level Editor");
                le.AddComponent<LevelEditorHelper>();
                le.AddComponent<LevelEditor>();
            } else {
                // Endless mode starts with the start block as its only startup stage and a
                // StartupDepth of 2.
                sp.StartUpStages = new List<GameObject> { k.start };
                sp.StartupDepth = 2;
                // Points 300, 1000 and 100000 with speeds 10, 12 and 14; Tier makes the max speeds
                // 14, 16 and 18.
                sp._LevelDifficulty = new List<LevelDefuclity> {
                    Tier(300, 10, k, k.coins, k.gems, k.speedB),
                    Tier(1000, 12, k, k.coins, k.hole, k.gunB, k.arrows),
                    Tier(100000, 14, k, k.hole, k.monsters, k.flameB, k.slowB, k.shieldB, k.coins) };
            }
        }

        /// <summary>Group 1 level 1 is the 3-block tutorial; level 2 has no holes; all but level 1 are longer than Depth.</summary>
        static List<LevelDefuclity> Levels(Assets k) {
            List<LevelDefuclity> r = new List<LevelDefuclity>();
            // mix has 14 entries. Gems appear three times and coins and hole twice each, so they
            // come up more often in generated levels.
            GameObject[] mix = { k.coins, k.hole, k.gems, k.speedB, k.gunB, k.arrows, k.gems, k.coins, k.flameB, k.hole, k.monsters, k.slowB, k.gems, k.shieldB };
            for (int n = 1; n <= 30; n++) {
                // Speed and MaxSpeed rise with n: level 10 runs at 9 + 2 = 11 with a maximum of 13
                // + 3 = 16. jumpPower is 6.5 for every level.
                LevelDefuclity d = new LevelDefuclity { StartingBlock = k.start, EndBlock = k.end, Speed = 9f + n * 0.2f, MaxSpeed = 13f + n * 0.3f, jumpPower = 6.5f };
                if (n == 1) {
                    d.Speed = 8f; d.MaxSpeed = 9f;
                    d.BlockPreFabs = new List<GameObject> { k.tLane, k.tJump, k.tFire };
                } else if (n == 2) {
                    d.BlockPreFabs = new List<GameObject> { k.coins, k.gems, k.speedB, k.coins, k.gunB, k.gems, k.flameB, k.arrows, k.monsters, k.gems };
                } else if (n == 3) {
                    d.BlockPreFabs = new List<GameObject> { k.coins, k.hole, k.gems, k.slowB, k.hole, k.shieldB, k.coins, k.gems, k.hole, k.gems };
                } else {
                    // The count is 6 + n % 5 + n / 10, so level 4 gets 10 blocks, level 5 gets 6
                    // and level 30 gets 9. Picks start at mix[3n % 14] and wrap: level 4 begins
                    // with gems, shieldB, coins.
                    for (int i = 0; i < 6 + n % 5 + n / 10; i++) d.BlockPreFabs.Add(mix[(n * 3 + i) % mix.Length]);
                }
                r.Add(d);
            }
            return r;
        }

        static LevelDefuclity Tier(int points, float speed, Assets k, params GameObject[] blocks) {
            // MaxSpeed is always speed + 4. Each tier shares the start and end blocks and copies
            // the given blocks into its own list.
            return new LevelDefuclity { Points = points, Speed = speed, MaxSpeed = speed + 4, StartingBlock = k.start, EndBlock = k.end, BlockPreFabs = new List<GameObject>(blocks) };
        }

        static Assets MakeAssets() {
            Assets k = new Assets();
            k.coin = Pickup("Coin", "Item", true);
            // A coin is worth 10; the gem (enumItemType.Damon) below is worth 50.
            Set(k.coin.AddComponent<Items>(), enumItemType.Coin, 10, "Coin");
            k.coin.AddComponent<RotateCoin>();
            k.coin.AddComponent<CollectableItems>();
            k.coin.AddComponent<PositionHelper>();
            k.gem = Pickup("Gem", "Item", true);
            Set(k.gem.AddComponent<Items>(), enumItemType.Damon, 50, "Gem");
            k.gem.AddComponent<RotateCoin>().delay = 0.2f;
            GameObject trail = Fx("Speed Trail", null, true);
            // The trail carries its own whoosh clip. The same trail prefab serves the speed and
            // shield pickups, and slow gets no effect.
            trail.AddComponent<PlayAudio>().audioClip.Clip = Kit.Clip("Whoosh");
            k.speed = SpeedPickup("Speed Up", enumSpeedType.Fast, trail);
            k.slow = SpeedPickup("Slow Down", enumSpeedType.Slow, null);
            k.shield = SpeedPickup("Shield", enumSpeedType.Undestructable, trail);
            k.gun = WeaponPickup("Gun Pickup", enumWeaponType.Gun);
            k.flame = WeaponPickup("Flame Pickup", enumWeaponType.FlameThrow);

            k.start = Block("Start Block", false, false);
            Obj("Spawn Point", k.start, new Vector3(0, -M, 0)).AddComponent<SpawnPoints>();
            k.end = Block("End Block", false, false);
            // The Win trigger sits 8 units before the end block's centre. It is 4.8 wide and high,
            // inside the 5.2 between inner faces.
            Trigger("Win", k.end, new Vector3(0, 0, -8), new Vector3(S - 0.8f, S - 0.8f, 1), "Win");
            GameObject portal = Obj("Portal", k.end);
            Trigger("Teleporter", portal, Vector3.zero, Vector3.one * 1.2f, "Teleporter");
            GameObject vortex = Obj("Vortex", portal);
            vortex.AddComponent<AudioSource>();
            vortex.AddComponent<VortexSound>().clip = Kit.Clip("Vortex");
            GameObject pl = Obj("Portal Light", portal, new Vector3(0, 0, 2));
            pl.AddComponent<Light>().intensity = 2f;
            pl.AddComponent<flickering>();

            // Six z positions 3 apart, from -8 to 7, inside the block's length of -10..10.
            float[] row = { -8, -5, -2, 1, 4, 7 };
            // Layout 1 puts six coins on the floor's centre line. Layout 2 moves them to x = -2
            // and adds three on the left wall at x = -M, y = 0, z = 2, 5 and 8.
            k.coins = Block("Coins Block", true, false,
                Layout(1, Row(k.coin, 0, -M, row)),
                Layout(2, Row(k.coin, -2, -M, row), Row(k.coin, -M, 0, 2, 5, 8)));
            Spawner(k.coins, k.coin, new Vector3(2, -M, 9));
            k.gems = Block("Gems Block", true, false, Layout(1, Row(k.gem, 0, -M, 0), Row(k.coin, 0, -M, -8, -5, 5, 8)));
            // The hole block's layout 1 floats two coins at y = -1 above the gap, at z = -1 and 1;
            // layout 2 lines the left wall instead.
            k.hole = Block("Hole Block", true, true, Layout(1, Row(k.coin, 0, -1f, -1, 1)), Layout(2, Row(k.coin, -M, 0, -6, -3, 0, 3, 6)));
            k.speedB = Block("Speed Block", true, false, Layout(1, Row(k.speed, 0, -M, -4), Row(k.coin, 0, -M, 2, 5, 8)));
            k.slowB = Block("Slow Block", true, false, Layout(1, Row(k.slow, 0, -M, -4), Row(k.coin, 0, -M, 2, 5, 8)));
            k.shieldB = Block("Shield Block", true, false, Layout(1, Row(k.shield, 0, -M, -4)));
            k.gunB = Block("Gun Block", true, false, Layout(1, Row(k.gun, 0, -M, -6), Row(k.coin, 0, -M, 3, 6)));
            k.flameB = Block("Flame Block", true, false, Layout(1, Row(k.flame, 0, -M, -6), Row(k.coin, 0, -M, 3, 6)));
            k.arrows = Block("Arrows Block", true, false, Layout(1, Row(k.coin, -M, 0, -6, -3, 0, 3, 6)));
            GameObject arrows = Obj("Arrows", k.arrows, new Vector3(0, -2, -4));
            AddLeftAndRightScript lr = arrows.AddComponent<AddLeftAndRightScript>();
            lr.Direction = enumCurrentLanding.Bottom;
            // _Left and LeftArrow name the same object, as do _Right and RightArrow.
            lr._Left = lr.LeftArrow = Obj("Left Arrow", arrows, new Vector3(-1.5f, 0, 0));
            lr._Right = lr.RightArrow = Obj("Right Arrow", arrows, new Vector3(1.5f, 0, 0));
            lr._Left.AddComponent<ArrowActivator>();
            lr._Right.AddComponent<ArrowActivator>();
            k.monsters = Block("Monsters Block", true, false, Layout(1, Row(k.coin, 0, -M, -6, 6)));
            MonsterBlast mb = Obj("Monsters", k.monsters, new Vector3(0, 0, 6)).AddComponent<MonsterBlast>();
            GameObject debris = Fx("Debris", null, true);
            for (int i = 1; i <= 3; i++) {
                // For i = 1..3 the monsters sit at x = i - 2, that is -1, 0 and 1. They start
                // inactive.
                GameObject mon = Obj("Monster " + i, mb.gameObject, new Vector3(i - 2, 0, 0));
                mon.AddComponent<MeshRenderer>();
                mon.AddComponent<KCBasicMeshExploder>();
                mon.AddComponent<SpawnAtDestroyer>().G = debris;
                mon.SetActive(false);
                mb.monsters.Add(mon);
            }
            GameObject zombie = Obj("Zombie", k.monsters, new Vector3(-2, -M, 0));
            zombie.AddComponent<Animator>();
            // The zombie sits on the floor at the left lane with a Standup distance of 6.
            zombie.AddComponent<Standup>().distance = 6f;
            for (int i = 0; i < 2; i++) {
                // The two boxes sit at x = 2 and x = -2, high in the tube at z = -3.
                GameObject box = Obj("Box " + i, k.monsters, new Vector3(2 - 4 * i, 2, -3));
                box.AddComponent<RandomBoxRotation>();
                box.AddComponent<InternealRoation>();
            }

            k.tLane = Block("Tutorial Lane Block", true, false, Layout(1, Row(k.coin, 0, -M, -8, -5, -2, 1, 4)));
            // The lane overlay trigger is at z = 9, the jump trigger at z = -6 (before the gap at
            // -2..2) and the fire trigger at z = -4.
            Instruction(k.tLane, "Lane", 9);
            k.tJump = Block("Tutorial Jump Block", true, true, Layout(1, Row(k.coin, 0, -1f, -1, 1)));
            Instruction(k.tJump, "Jump", -6);
            k.tFire = Block("Tutorial Fire Block", true, false, Layout(1, Row(k.gun, 0, -M, -8), Row(k.gem, 0, -M, 2, 5, 8)));
            Instruction(k.tFire, "Fire", -4);
            return k;
        }

        /// <summary>A tube piece 20 long: four walls tagged Block; a hole cuts 4 units out of the floor over a DeathZone.</summary>
        static GameObject Block(string name, bool items, bool hole, params clsSeletedItemsHeader[] layouts) {
            GameObject b = Host.CreatePrefab(name);
            // Only blocks with items get a StageBuilderHelper, and its layout list is a copy of
            // the given layouts.
            if (items) b.AddComponent<StageBuilderHelper>().items = new List<clsSeletedItemsHeader>(layouts);
            if (hole) {
                // The two floor pieces span z -10..-2 and 2..10, leaving a 4-unit gap from -2 to 2
                // that matches the DeathZone trigger below it at y = -3.3.
                Wall("Bottom", b, new Vector3(0, -W, -6), new Vector3(S, T, 8), enumCurrentLanding.Bottom);
                Wall("Bottom Far", b, new Vector3(0, -W, 6), new Vector3(S, T, 8), enumCurrentLanding.Bottom);
                Trigger("Hole", b, new Vector3(0, -3.3f, 0), new Vector3(S, 1, 4), "DeathZone");
            } else {
                Wall("Bottom", b, new Vector3(0, -W, 0), new Vector3(S, T, L), enumCurrentLanding.Bottom);
            }
            Wall("Left", b, new Vector3(-W, 0, 0), new Vector3(T, S, L), enumCurrentLanding.Left);
            // Only the top wall also gets TopBase.
            Wall("Top", b, new Vector3(0, W, 0), new Vector3(S, T, L), enumCurrentLanding.Top).AddComponent<TopBase>();
            Wall("Right", b, new Vector3(W, 0, 0), new Vector3(T, S, L), enumCurrentLanding.Right);
            return b;
        }

        static GameObject Wall(string name, GameObject parent, Vector3 pos, Vector3 size, enumCurrentLanding side) {
            GameObject w = Obj(name, parent, pos, "Block");
            w.AddComponent<BoxCollider>().size = size;
            w.AddComponent<MeshRenderer>();
            w.AddComponent<BlockCordinate>().cordinate = side;
            return w;
        }

        static GameObject Trigger(string name, GameObject parent, Vector3 pos, Vector3 size, string tag) {
            GameObject g = Obj(name, parent, pos, tag);
            BoxCollider c = g.AddComponent<BoxCollider>();
            c.size = size;
            c.isTrigger = true;
            return g;
        }

        static void Instruction(GameObject block, string overlay, float z) {
            // The trigger is 1 unit deep at the given z and spans 4.8 of the tube; objGUI names
            // the overlay to show.
            Trigger("Instruction", block, new Vector3(0, 0, z), new Vector3(S - 0.8f, S - 0.8f, 1), "Instruction").AddComponent<Instruction>().objGUI = overlay;
        }

        static void Spawner(GameObject block, GameObject item, Vector3 pos) {
            // The spawner is given the item to spawn and a Distance of 10.
            DistanceSpawner d = Obj("Distance Spawner", block, pos).AddComponent<DistanceSpawner>();
            d.Item = item;
            d.Distance = 10f;
        }

        static clsSeletedItemsHeader Layout(int no, params List<clsSelectedItems>[] rows) {
            clsSeletedItemsHeader h = new clsSeletedItemsHeader { No = no };
            // Rows are joined in the order given into one header numbered no.
            foreach (List<clsSelectedItems> r in rows) h.items.AddRange(r);
            return h;
        }

        static List<clsSelectedItems> Row(GameObject item, float x, float y, params float[] zs) {
            List<clsSelectedItems> r = new List<clsSelectedItems>();
            // One entry per z, all at the same x and y with no rotation. For example, Row(coin, 0,
            // -M, -6, 6) gives coins at (0, -2.3, -6) and (0, -2.3, 6).
            foreach (float z in zs) r.Add(new clsSelectedItems { obj = item, Position = new Vector3(x, y, z), Rotation = Quaternion.identity });
            return r;
        }

        static GameObject Pickup(string name, string tag, bool trigger) {
            GameObject p = Host.CreatePrefab(name);
            if (tag != null) p.tag = tag;
            BoxCollider c = p.AddComponent<BoxCollider>();
            c.size = Vector3.one * 0.6f;
            // Coins, gems and speed pickups are triggers; weapon pickups pass false and are solid.
            c.isTrigger = trigger;
            p.AddComponent<MeshRenderer>();
            p.AddComponent<ParticleSystem>();
            return p;
        }

        static void Set(Items it, enumItemType type, int gain, string clip) {
            it.ItemType = type;
            it.CoinsGain = gain;
            it.Clip = Kit.Clip(clip);
        }

        static GameObject SpeedPickup(string name, enumSpeedType type, GameObject effect) {
            GameObject p = Pickup(name, null, true);
            SpeeCollider s = p.AddComponent<SpeeCollider>();
            s.speedType = type;
            s.effectPrefab = effect;
            // The speed pickup's clip is named after the pickup itself, such as "Shield".
            s.Clip = Kit.Clip(name);
            return p;
        }

        /// <summary>Weapon pickups are solid: WeaponCollider answers OnCollisionEnter only.</summary>
        static GameObject WeaponPickup(string name, enumWeaponType type) {
            GameObject p = Pickup(name, null, false);
            WeaponCollider w = p.AddComponent<WeaponCollider>();
            w.weponType = type;
            w.clip = Kit.Clip("Weapon Collect");
            return p;
        }

        static clsWeaponSystem Weapon(enumWeaponType type, int state, GameObject model, GameObject[] others, int count, GameObject bullet, GameObject fireFx, GameObject onFire, string sound) {
            clsWeaponSystem w = new clsWeaponSystem { WeponType = type, State = state, bulletCount = count, bullets = bullet, FireEffect = fireFx, FireSound = Kit.Clip(sound),
                bulletSpeed = 30f, bulletTime = 1f, WeponCollectEffect = type == enumWeaponType.Sword ? null : Fx("Collect Effect", null, true) };
            w.ActivateObjects.Add(model);
            w.DeactiveObject.AddRange(others);
            if (onFire != null) w.WeaponFireActivate.Add(onFire);
            return w;
        }

        static GameObject Bullet() {
            GameObject b = Host.CreatePrefab("Bullet");
            b.AddComponent<MeshRenderer>();
            b.AddComponent<TrailRenderer>();
            return b;
        }

        /// <summary>A particle effect (a prefab when parent is null); timed ones hide themselves after 0.6 s.</summary>
        static GameObject Fx(string name, GameObject parent, bool timed) {
            GameObject g = parent == null ? Host.CreatePrefab(name) : Obj(name, parent);
            g.AddComponent<ParticleSystem>();
            if (timed) {
                g.AddComponent<StopTrail>();
                // A timed effect under a parent starts inactive. A timed prefab stays active, so
                // copies made from it start active.
                if (parent != null) g.SetActive(false);
            }
            return g;
        }

        static clsSpeedStatus Speed(enumSpeedType t, float percent, float stay) {
            return new clsSpeedStatus { speedType = t, speedPercentage = percent, StayTime = stay };
        }

        static AutoRunAction Act(enumInputAction a, float wait) { return new AutoRunAction { action = a, duriction = wait }; }

        static void Button(GameObject go, ButtonClickEvent.enuClickType type, GameObject pause, GameObject resume) {
            // A button's label text is its object's name.
            go.AddComponent<UILabel>().text = go.name;
            ButtonClickEvent b = go.AddComponent<ButtonClickEvent>();
            b.Type = type;
            b.Pause = pause;
            b.Resume = resume;
        }

        static UILabel Label(string name, GameObject parent, string text) {
            UILabel l = Obj(name, parent).AddComponent<UILabel>();
            l.text = text;
            return l;
        }

        static GameObject Icon(string name, GameObject parent) {
            GameObject g = Obj(name, parent);
            g.AddComponent<MeshRenderer>();
            g.SetActive(false);
            return g;
        }

        static GameObject Cam(string name, GameObject parent, Vector3 pos, float depth, string tag) {
            GameObject g = Obj(name, parent, pos, tag);
            g.AddComponent<Camera>().depth = depth;
            return g;
        }

        static GameObject Obj(string name, GameObject parent = null, Vector3 pos = default(Vector3), string tag = null) {
            // Written as Example.Build because inside GameScene the name Build means this class's
            // Build method.
            return Example.Build.Obj(name, parent, pos, tag);
        }

        static Material Mat(string name) { return new Material(Shader.Find("Diffuse")) { name = name }; }

        /// <summary>
        /// The level-completed screen: stars, record, score transforms, Next/Restart/Menu buttons hit-tested
        /// through its own camera, the end-screen clips, and the text tool that draws the score.
        /// </summary>
        public static GameObject LevelCompletedPrefab() {
            GameObject root = Host.CreatePrefab("LevelCompleted");
            LevelCompleted lc = root.AddComponent<LevelCompleted>();
            root.AddComponent<AudioSource>();
            AudioController ac = root.AddComponent<AudioController>();
            // the empty key plays on a win only, "Game Over" on a loss only; the others by stars and record
            string[] keys = { "", "Game Over", "Star 1", "Star 2", "Star 3", "New Record" };
            // after[i] is the delay for keys[i]: the stars at 0.5, 0.8 and 1.1 s, the record at
            // 1.6 s, and the win and loss clips at once.
            float[] after = { 0, 0, 0.5f, 0.8f, 1.1f, 1.6f };
            for (int i = 0; i < keys.Length; i++)
                ac.audioController.Add(new AudioController.AudioSetting { key = keys[i], audioClip = Kit.Clip(i == 0 ? "Level Complete" : keys[i]), playAfterSeconds = after[i] });
            GameObject cam = Obj("Camera", root, new Vector3(0, 0, -10));
            lc.cam = cam.AddComponent<Camera>();
            lc.cam.depth = 10;
            lc.cam.orthographic = true;
            // An orthographic size of 5 shows 10 units from top to bottom, the height of the
            // background quad below; depth 10 draws above every game and UI camera.
            lc.cam.orthographicSize = 5;
            Obj("TextTool", root).AddComponent<QualatraTools.TextTool>();
            lc.backgroundRenderer = Quad("Background", root, new Vector3(0, 0, 1), new Vector3(6, 10, 1));
            lc.topCharacterRenderer = Quad("Top Character", root, new Vector3(0, 3, 0), new Vector3(2, 2, 1));
            lc.failedTexture = Kit.Tex("Failed Background");
            lc.failedCharacterTexture = Kit.Tex("Failed Character");
            lc.star_1 = Quad("Star 1", root, new Vector3(-1.5f, 1.5f, 0), Vector3.one).gameObject;
            lc.star_2 = Quad("Star 2", root, new Vector3(0, 1.8f, 0), Vector3.one).gameObject;
            lc.star_3 = Quad("Star 3", root, new Vector3(1.5f, 1.5f, 0), Vector3.one).gameObject;
            lc.newRecord = Quad("New Record", root, new Vector3(0, 0.6f, 0), new Vector3(3, 0.6f, 1)).gameObject;
            // the text tool draws the score at these points through the end screen's camera
            lc.scoreTitle = Obj("Score Title", root, new Vector3(-0.5f, -0.3f, 0)).transform;
            // Each shadow point is offset 0.02 right and 0.02 down from its text point.
            lc.scoreTitleShadow = Obj("Score Title Shadow", root, new Vector3(-0.48f, -0.32f, 0)).transform;
            lc.scoreText = Obj("Score Text", root, new Vector3(0.5f, -0.3f, 0)).transform;
            lc.scoreTextShadow = Obj("Score Text Shadow", root, new Vector3(0.52f, -0.32f, 0)).transform;
            // The three buttons sit in a row at x = -1.8, 0 and 1.8, y = -2.5, and each sets
            // exactly one of the next, reload and menu flags.
            lc.restartButton = NavButton("Restart", root, -1.8f, false, true, false);
            lc.nextButton = NavButton("Next", root, 0, true, false, false);
            lc.menuButton = NavButton("Menu", root, 1.8f, false, false, true);
            GameObject logs = Host.CreatePrefab("QualatraLevelLogs");
            logs.AddComponent<QualatraLevelLogs>();
            lc.LogGameObject = logs;
            return root;
        }

        static Renderer Quad(string name, GameObject parent, Vector3 pos, Vector3 scale) {
            GameObject g = Obj(name, parent, pos);
            g.transform.localScale = scale;
            // Returns the renderer, so callers use .gameObject when they need the object.
            return g.AddComponent<MeshRenderer>();
        }

        static GameObject NavButton(string name, GameObject parent, float x, bool next, bool reload, bool menu) {
            GameObject b = Quad(name, parent, new Vector3(x, -2.5f, 0), new Vector3(1.5f, 1, 1)).gameObject;
            NavigationButtons n = b.AddComponent<NavigationButtons>();
            n.isNext = next;
            n.isReload = reload;
            n.isMenu = menu;
            // Every button gets the same two scene names, "Game" and "GameFinish".
            n.gameSingleSceneName = "Game";
            n.gameFinishScene = "GameFinish";
            return b;
        }
    }
}
