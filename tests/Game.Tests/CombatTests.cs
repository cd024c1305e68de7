/*
 * xUnit tests that drive the game's combat frame by frame through Host's Play, which each test
 * holds in a using block and steps with play.Frames. Level() must run first: it builds the "Data"
 * scene, writes the level, player and panel data into the singletons, and only then switches on
 * the scene roots. Hero, Foe and Room then build prefabs, spawns and fight rooms from it. The
 * engine's own events are raised by hand: Touch calls OnTriggerEnter by reflection, Hit sends an
 * AttackParam to ReceiveAttack, and UI handlers are called directly. Asserts read shared
 * singletons such as LevelManger.Instance, Player.Instance and UIManager.mInstance.panelGame, and
 * every test ends by checking that play.Exceptions is empty.
 */
using System;
using System.Collections;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 10 and 23-30 of shared/jobs.md: the fight in a level.</summary>
    public class CombatTests
    {
        /// <summary>
        /// Boots, loads the "Data" scene and builds a chapter scene's roots as the host builds a scene (the chapter's
        /// scene and prefabs are missing assets): the level data of LevelManger, the game's SceneManager with the
        /// chapter's building, birth point and doors, and the intro CinemaMgr and the camera rig it switches on. The hero
        /// prefab is the Player placeholder with the inspector data and the animator states its missing controller would
        /// have. Returns once the hero stands in the level and GamePanel is open.
        /// </summary>
        private static Play Level()
        {
            Play play = new Play();
            Scenes.Build("Data");
            // One frame after building the Data scene comes before LevelManger.Instance and the
            // other managers are read and written below.
            play.Frames(1);
            LevelManger level = LevelManger.Instance;
            // The level's goal (99 kills) is not met in a test.
            LevelGoal[] goals = { new LevelGoal { chapterGoalType = ChapterGoalType.EnemyKillCnt, enemyKillCnt = 99 } };
            // A single chapter entry, and the selected chapter is set to index 0 below. Any
            // chapter index written here must stay within this one-element array.
            level.levelInfors = new[] { new LevelInfor { chapterName = "Chapter", levelGoals = goals } };
            // The star entry carries an empty goal array, not a null one.
            level.levelStarsInfors = new[] { new LevelInfor { chapterName = "Chapter", levelGoals = new LevelGoal[0] } };
            level.maxEnemyCount = 10;
            level.layerDistance = 0f;
            // Both prefabs are built by Hero. Only the pet is flagged BeSpecialPlayerOnPet, and
            // the KO and swap tests check for that flag to tell the pet from the hero.
            PlayerManager.Instance.rolePrefabs = new[] { Hero("Role/Hero0", false) };
            PlayerManager.Instance.petPrefabs = new[] { Hero("Role/Pet0", true) };
            // The game panel's boss bar colours and pet time.
            GamePanel panel = Resources.Load<GamePanel>("UI/GamePanel");
            // Five default colours, so the array has entries to index for the boss bar.
            panel.color = new Color[5];
            // The swap test expects the pet's time set here to run out within its 100 frames.
            panel.petLevelStarTime = 3f;
            // A player past the first chapters: no tutorial.
            DataManager.Instance.savePassChapterI = 2;
            DataManager.Instance.selectChapterI = 0;
            // The game state is set before any scene root is switched on.
            GameManager.Instance.gamestate = GameState.GameRun;

            // The "MainCamera" tag set on the next line is what Camera.main looks for: the first
            // enabled Camera on an active object with that tag.
            GameObject camera = Engine.CreateSceneObject("Main Camera", null, typeof(Camera));
            camera.tag = "MainCamera";
            GameObject rig = Engine.CreateSceneObject("CameraManager", null, typeof(CameraManager));
            // CinemaMgr and the camera rig are not in the activation loop below. They are reached
            // through sceneBuildings[0].cinemaMgr and CinemaGameStart.cameraManager.
            GameObject cinema = Engine.CreateSceneObject("CinemaMgr", null, typeof(CinemaMgr), typeof(CinemaGameStart));
            cinema.GetComponent<CinemaGameStart>().cameraManager = rig;
            GameObject combo = Engine.CreateSceneObject("Combo", null, typeof(Combo));
            GameObject building = Engine.CreateSceneObject("Building", null);
            GameObject manager = Engine.CreateSceneObject("SceneManager", null, typeof(SceneManager));
            // One building for level 0. The building's own transform serves as the birth point, so
            // the hero starts at the origin, between the level doors at z -20 and 20.
            manager.GetComponent<SceneManager>().sceneBuildings = new[] { new SceneManager.SceneBuilding { levelId = 0, building = building,
                BitthPoint = building.transform, cinemaMgr = cinema, DoorTFs = new[] { Point(-20f), Point(20f) } } };
            // Only these four roots are switched on, after all their fields are set. Setting a
            // field after activation would come too late for anything the scripts read when they
            // start.
            foreach (GameObject root in new[] { camera, combo, building, manager })
            {
                root.SetActive(true);
            }
            // The tests below assume that after these 90 frames the intro is over, the hero stands
            // in Move and GamePanel is open.
            play.Frames(90);
            return play;
        }

        /// <summary>A marker of the scene (a door, a spawn or path point) at z, y.</summary>
        private static Transform Point(float z, float y = 0f)
        {
            // A marker is a bare object used only for its transform. It is never switched on, and
            // the level runs along z.
            GameObject point = Engine.CreateSceneObject("Point", null);
            point.transform.position = new Vector3(0f, y, z);
            return point.transform;
        }

        /// <summary>
        /// The stand-in has no physics, so this stands in for the level's ground (y 0) under a hero or enemy prefab: each
        /// frame, after the scripts' Update (where the game's own ground check finds no contact) and before the animator
        /// states run, the role, if at or below the ground, is stopped on it and grounded, as the CharacterController and
        /// the ground raycasts would report.
        /// </summary>
        private class Ground : MonoBehaviour
        {
            /// <summary>
            /// Each time the component is enabled it starts one more loop. It takes the RoleBase
            /// found on the same object.
            /// </summary>
            private void OnEnable()
            {
                StartCoroutine(Stand(GetComponent<RoleBase>()));
            }

            /// <summary>
            /// Stand needs a Player or an Enemy. Any RoleBase that is not a Player is cast to
            /// Enemy.
            /// </summary>
            private IEnumerator Stand(RoleBase role)
            {
                while (true)
                {
                    // Yielding before the check places it after this frame's Update, as the class
                    // summary describes.
                    yield return null;
                    Vector3 position = transform.position;
                    // Example: a role that has dropped to y -0.3 is put back at y 0 and marked
                    // grounded. At y 0.5, during a jump, it is left alone and isGround is not
                    // touched.
                    if (position.y <= 0f)
                    {
                        transform.position = new Vector3(position.x, 0f, position.z);
                        if (role is Player)
                        {
                            ((Player)role).isGround = true;
                        }
                        else
                        {
                            ((Enemy)role).isGround = true;
                        }
                    }
                }
            }
        }

        /// <summary>The hero prefab: the Player placeholder with the inspector data and the animator states its missing assets
        /// would have. Its attack and jump are skills whose steps are a hit box and a take-off.</summary>
        private static GameObject Hero(string path, bool pet)
        {
            // The object loaded here is the prefab that PlayerManager spawns from. Every field set
            // below is therefore carried into the spawned hero or pet.
            Player hero = Resources.Load<Player>(path);
            hero.gameObject.tag = "Player";
            hero.gameObject.layer = ConstData.PlayerLayer;
            hero.BeSpecialPlayerOnPet = pet;
            hero.gameObject.AddComponent<Ground>();
            // The damage point for the hero's QTE. Its AttackArgument of 1 matches the attack's
            // hit box below.
            hero.qteDamage = new AnimaPoint { AttackArgument = 1f, hurtType = HurtType.NormalHurt };
            // The shield in use is a runtime reference, empty in the prefab; the QTE camera is a live part of it.
            hero.petShield = null;
            // The QTE camera's object is switched on in the prefab itself, so the hero's QTE can
            // drive its animator.
            hero.qteCameraAnimator.gameObject.SetActive(true);
            // The one KO skill that the KO test triggers through GamePanel.OnClickKO.
            hero.KOSkills = new[] { new KOSkill() };
            hero.skills = new[] { Skill(hero, "Skill0"), Skill(hero, "Skill1") };
            // The 5-second cooldown on the first skill is the one that
            // SkillButtonStartsTheSkillOnlyOffCooldown waits out.
            hero.skills[0].MidSkill.skillCd = 5f;
            // hero.attacks is assigned inside the call. Step then gives the Attack0 skill its one
            // step with an AttackCollider, and the attack test passes that step to Touch to land
            // the hit.
            AttackCollider hit = Step<AttackCollider>(hero.attacks = new[] { Skill(hero, "Attack0").MidSkill });
            hit.StillSecondTime = 1f;
            hit.damagePoint = new AnimaPoint { AttackArgument = 1f, Value = 10f, hurtType = HurtType.NormalHurt };
            // The JumpUp0 skill's step carries a PlayerJumpNew with jumpSpeed 10. The jump test
            // expects this to lift the hero above y 0.8 within 6 frames.
            Step<PlayerJumpNew>(hero.playerJumpUp = new[] { Skill(hero, "JumpUp0").MidSkill }).jumpSpeed = 10f;
            // The animator maps state names to behaviours. The names are the ones the tests pass
            // to animator.Play, such as "Attack0" and "Move".
            Animator animator = hero.gameObject.AddComponent<Animator>();
            animator.AddStateBehaviour("ComeIn", new AnimatorPlayerComeIn());
            animator.AddStateBehaviour("Move", new AnimatorPlayerMove());
            animator.AddStateBehaviour("Attack0", new AnimatorPlayerNormalAttack());
            animator.AddStateBehaviour("JumpUp1", new AnimatorPlayerJump());
            animator.AddStateBehaviour("ChangeWolfMan", new AnimatorPlayerWlofMan());
            animator.AddStateBehaviour("WolfToNormal", new AnimatorPlayerWlofToNormal());
            // The "Open1" state's behaviour takes the hero through OpenDoor in the laser test.
            animator.AddStateBehaviour("Open1", new AnimatorPlayerOpenDoor());
            animator.AddStateBehaviour("Skill0", new AnimatorPlayerSkill());
            return hero.gameObject;
        }

        /// <summary>A skill of the prefab, played at normal speed.</summary>
        private static CommonSkill Skill(RoleBase role, string name)
        {
            // The skill sits on the prefab's child of that name. It stays switched off until
            // played; the tests check activeSelf to see it shown and hidden.
            NormalSkill skill = role.transform.Find(name).gameObject.AddComponent<NormalSkill>();
            skill.gameObject.SetActive(false);
            skill.SkillAnimSpeed = Flat();
            // Only MidSkill is set, so the skill has no pre stage unless a caller adds one, as the
            // enemy skill test does.
            return new CommonSkill { MidSkill = skill };
        }

        private static AnimationCurve Flat()
        {
            // A one-key curve of value 1. The enemy skill test builds the same shape with value 2
            // and reads 2 back from animator.speed.
            return new AnimationCurve { keys = new[] { new Keyframe { value = 1f } } };
        }

        /// <summary>The skill's one step, starting with its clip.</summary>
        private static T Step<T>(NormalSkill[] skills) where T : Component
        {
            // Only the first skill of the array gets a step, and the callers pass one-element
            // arrays.
            Transform step = skills[0].transform.Find("Step");
            step.gameObject.SetActive(false);
            // The step is auto-hidden (HideWithAnim 1). The attack test checks that the attack's
            // object is switched off again after 35 frames.
            skills[0].SkillSteps = new[] { new NormalSkill.SkillStep { skillStepTF = step, HideWithAnim = 1f, isAutoHide = true } };
            // The component added to the step is returned so that the caller can set its data,
            // such as the hit box's damage or the jump speed.
            return step.gameObject.AddComponent<T>();
        }

        /// <summary>An enemy prefab: the Enemy placeholder with the data and animator states its missing asset would have.</summary>
        private static T Foe<T>(EnemyType type) where T : Enemy
        {
            // The path comes from the enum name. For example, EnemyType.ChuShou loads
            // "Enemy/ChuShou"; the flying and turret tests load that same path as other Enemy
            // types.
            T foe = Resources.Load<T>("Enemy/" + type);
            foe.gameObject.tag = "Enemy";
            foe.enemyType = type;
            // Every Enemy.StateType value, in enum order.
            foe.allTypes = Enum.GetValues(typeof(Enemy.StateType)).Cast<Enemy.StateType>().ToList();
            foe.normalDeadIs = new[] { 0 };
            foe.backRate = 0f;
            foe.gameObject.AddComponent<Ground>();
            // Body becomes the first child and the enemy's animatorTF, and the Animator goes on
            // Body, not on the root.
            Transform body = foe.transform.Find("Body");
            body.SetSiblingIndex(0);
            foe.animatorTF = body;
            Animator animator = body.gameObject.AddComponent<Animator>();
            animator.AddStateBehaviour("Come", new ComeNormalEnemy());
            animator.AddStateBehaviour("Move", new MoveNormalEnemy());
            // Four hurt states, Hurt0 to Hurt3, share one HurtNormalEnemy type.
            for (int i = 0; i < 4; i++)
            {
                animator.AddStateBehaviour("Hurt" + i, new HurtNormalEnemy());
            }
            animator.AddStateBehaviour("Dead", new DeadNormalEnemy());
            // WakeUp, Defense, DizzinessOver, Provocative and Provoke each need a state under
            // exactly their StateType name. The theory test plays them through state.ToString().
            animator.AddStateBehaviour("WakeUp", new WakeUpNormalEnemy());
            animator.AddStateBehaviour("Defense", new DefenseNormalEnemy());
            animator.AddStateBehaviour("DizzinessOver", new DizzinessOverNormalEnemy());
            animator.AddStateBehaviour("Provocative", new ProvocativeNormalEnemy());
            animator.AddStateBehaviour("Provoke", new ProvokeNormalEnemy());
            // The pre stage and the skill itself both use SkillNormalEnemy, under the names of the
            // child skills that the enemy skill test builds.
            animator.AddStateBehaviour("SkillPre0", new SkillNormalEnemy());
            animator.AddStateBehaviour("Skill0", new SkillNormalEnemy());
            return foe;
        }

        private static EnemyClass Spawn(Enemy foe, float z)
        {
            // A spawn entry at a fresh marker at z, with enemy levels of 1 and three zero buff
            // levels. The flying test overrides NextTime on one entry.
            return new EnemyClass { Obj = foe.gameObject, CreatPos = Point(z), NextTime = 1000000f, enemyLevel = new[] { 1, 1, 1 },
                enemyBuffLevel = new int[3], enemyCome = EnemyComeAnimation.ComeAnimation };
        }

        /// <summary>The engine's call when another collider enters a trigger: OnTriggerEnter on the trigger's scripts.</summary>
        private static void Touch(GameObject trigger, Component other)
        {
            // Each script on the trigger is checked on its own, and scripts without an
            // OnTriggerEnter are skipped.
            foreach (MonoBehaviour script in trigger.GetComponents<MonoBehaviour>())
            {
                System.Reflection.MethodInfo enter = script.GetType().GetMethod("OnTriggerEnter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (enter != null)
                {
                    // The argument is the other object's Collider. The tests pass Player.Instance,
                    // or an Enemy, as that object.
                    enter.Invoke(script, new object[] { other.GetComponent<Collider>() });
                }
            }
        }

        /// <summary>A fight room with its two doors and waves, as a chapter holds it.</summary>
        private static EnemyCreat Room(params EnemyCreat.Wave[] waves)
        {
            GameObject room = Engine.CreateSceneObject("EnemyCreat", null, typeof(EnemyCreat));
            EnemyCreat creat = room.GetComponent<EnemyCreat>();
            // The room's own doors at z -10 and 10, apart from the level's doors at -20 and 20.
            // The wave test checks them switched on while fighting and off once cleared.
            creat.DoorTFs = new[] { Point(-10f), Point(10f) };
            // The waves are set before the room is switched on, so they are in place when its
            // scripts start.
            creat.EnemyWaves = waves;
            room.SetActive(true);
            return creat;
        }

        private static EnemyCreat.Wave Wave(params EnemyClass[] enemies)
        {
            // A wave with no bosses and no creation delay. The boss test adds its boss by
            // replacing BossEnemys.
            return new EnemyCreat.Wave { Enemys = enemies, BossEnemys = new EnemyCreat.BossClass[0], creatDelayTm = 0f };
        }

        /// <summary>An enemy entering as EnemyCreat spawns one.</summary>
        private static Enemy Enter(Enemy foe, float z)
        {
            EnemyClass spawn = Spawn(foe, z);
            // The enemy comes from ResourcePool at the entry's marker and gets the entry through
            // SpawnInit, without a room, doors or waves around it.
            Enemy enemy = ResourcePool.Instance.Spawn(foe.gameObject, spawn.CreatPos.position, Quaternion.identity).GetComponent<Enemy>();
            enemy.SpawnInit(spawn);
            return enemy;
        }

        /// <summary>
        /// A bare attack with only a hurt type and an amount, handed straight to the role. The
        /// tests kill with RotHurt or NormalHurt at 1000 or more.
        /// </summary>
        private static void Hit(RoleBase role, HurtType hurt, float damage)
        {
            AttackParam attack = new AttackParam();
            attack.SetHurtType(hurt);
            attack.SetDamage(damage);
            role.ReceiveAttack(attack);
        }

        /// <summary>A boss prefab, with one QTE at half its hp.</summary>
        private static Boss BossFoe()
        {
            Boss boss = Foe<Boss>(EnemyType.GeErZanBoss);
            boss.roleBaseType = RoleBaseType.Boss;
            // One QTE level at 0.5. The QTE tests hit for 0.6 of the current hp: from a full hp h
            // the boss drops to 0.4h, below the 0.5h level.
            boss.qteHpLevels = new[] { 0.5f };
            return boss;
        }

        [Fact]
        public void WavesSpawnWhenTheHeroEntersTheRoomAndItsDoorsOpenOnceTheLastIsCleared()
        {
            using (Play play = Level())
            {
                Enemy foe = Foe<Enemy>(EnemyType.ChuShou);
                EnemyCreat room = Room(Wave(Spawn(foe, 5f)), Wave(Spawn(foe, -5f)));
                // Entering the room's trigger starts only the first wave. The second wave waits
                // until the first is cleared.
                Touch(room.gameObject, Player.Instance);
                play.Frames(2);
                LevelManger level = LevelManger.Instance;
                Assert.True(level.isInAttackRoom);
                Assert.True(room.DoorTFs[0].gameObject.activeSelf);
                Assert.Equal(CameraFollowType.LockScreen, CameraManager.Instance.followType);
                Enemy first = Assert.Single(level.LevelEnemys);
                Assert.Equal(1, level.curAttackNormalEnemyNum);
                // A freshly spawned ChuShou has 300 hp. The chase test's bar ratio of 200/300
                // rests on the same figure.
                Assert.Equal(300f, first.curHp);
                play.Frames(40);
                // After 40 frames the enemy has left its entrance. A RotHurt of 1000 is more than
                // its 300 hp.
                Hit(first, HurtType.RotHurt, 1000f);
                play.Frames(40);
                Enemy second = Assert.Single(level.LevelEnemys);
                Assert.NotSame(first, second);
                // The second wave's enemy stands at its own marker, z -5.
                Assert.Equal(-5f, second.transform.position.z);
                Assert.Equal(1, level.curKillEnemyWaveNum);
                Assert.True(level.isInAttackRoom);
                play.Frames(40);
                Hit(second, HurtType.RotHurt, 1000f);
                play.Frames(40);
                Assert.Empty(level.LevelEnemys);
                Assert.Equal(2, level.curKillEnemyWaveNum);
                Assert.False(level.isInAttackRoom);
                // Both room doors switch off once the last wave is cleared, and the level leaves
                // the fight room.
                Assert.False(room.DoorTFs[0].gameObject.activeSelf);
                Assert.False(room.DoorTFs[1].gameObject.activeSelf);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void NormalEnemyComesChasesTheHeroAndDiesDroppingCoinsTheHeroPicksUp()
        {
            using (Play play = Level())
            {
                // The coin count before the fight. The test expects exactly 2 more coins after the
                // kill.
                int coins = ItemManager.Instance.GetItem(ItemIdEnum.JinBi);
                Enemy foe = Enter(Foe<Enemy>(EnemyType.ChuShou), 5f);
                // After 35 frames the enemy has finished coming in and is in Move.
                play.Frames(35);
                Assert.Equal(Enemy.StateType.Move, foe.curStateType);
                // The missing controller's transition on StateI.
                foe.animator.Play("Move");
                play.Frames(10);
                // The hero starts near z 0, so moving towards him lowers the enemy's z from 5.
                Assert.True(foe.transform.position.z < 5f);
                Hit(foe, HurtType.NormalHurt, 100f);
                BiontHp bar = foe.myHp.GetComponent<BiontHp>();
                play.Frames(1);
                // 300 hp minus a 100 hit leaves 200, so the bar's fill is 200/300, about 0.667,
                // checked to 3 decimals.
                Assert.Equal(200f / 300f, bar.imgHp.fillAmount, 3);
                play.Frames(35);
                Hit(foe, HurtType.NormalHurt, 1000f);
                play.Frames(35);
                Assert.Equal(Enemy.StateType.Dead, foe.curStateType);
                foe.animator.Play("Dead");
                play.Frames(60);
                // A dead enemy and its hp bar are switched off rather than kept in the scene.
                Assert.False(foe.gameObject.activeSelf);
                Assert.False(bar.gameObject.activeSelf);
                LevelManger level = LevelManger.Instance;
                Assert.Empty(level.LevelEnemys);
                Assert.Equal(1, level.curLevelEnemyKillCnt);
                Assert.Equal(1, level.CurKillEnemyTypes[EnemyType.ChuShou]);
                Assert.Equal(2, DataManager.Instance.coinsGetInGame);
                Assert.Equal(coins + 2, ItemManager.Instance.GetItem(ItemIdEnum.JinBi));
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void HeroRunsAttacksAndJumpsThroughTheGameControls()
        {
            using (Play play = Level())
            {
                Player hero = Player.Instance;
                Assert.Equal(PlayerStateType.Move, hero.stateType);
                Assert.True(hero.isGround);
                // The game's own key controls (Player.getKey): D held runs right, A turns left.
                for (int i = 0; i < 15; i++)
                {
                    // A key press lasts one frame, so it is repeated once per frame for 15 frames.
                    Engine.PressKey(KeyCode.D);
                    play.Frames(1);
                }
                Assert.True(hero.transform.position.z > 3f);
                Assert.True(hero.isLookRight);
                // One frame of A is enough to turn the hero left.
                Engine.PressKey(KeyCode.A);
                play.Frames(1);
                Assert.False(hero.isLookRight);

                // The enemy enters 2 units behind the hero's z, on the side the hero now faces
                // after A turned him left.
                Enemy foe = Enter(Foe<Enemy>(EnemyType.ChuShou), hero.transform.position.z - 2f);
                // A block wall whose BoxCollider the test expects to be switched off once the hero
                // is back in Move.
                GameObject wall = Engine.CreateSceneObject("Block", null, typeof(BoxCollider), typeof(BlockCollider));
                wall.SetActive(true);
                play.Frames(35);
                BtnControlGame buttons = UIManager.mInstance.panelGame.GetComponent<BtnControlGame>();
                // Pressing and then releasing the attack button starts the attack at once, before
                // any frame runs.
                buttons.OnClickButtonEnter();
                buttons.OnClickButtonUp();
                Assert.Equal(PlayerStateType.Attack, hero.stateType);
                // The missing controller's transition on StateI and NormalAttackI.
                hero.animator.Play("Attack0");
                play.Frames(2);
                Assert.True(hero.attacks[0].gameObject.activeSelf);
                // The hit box is the step of the first attack. Touching it with the enemy lands
                // one hit.
                Touch(hero.attacks[0].SkillSteps[0].skillStepTF.gameObject, foe);
                // Attack 110 (hero 100, sword 10) times 1, plus 10; more on a critical hit.
                Assert.True(foe.curHp <= 300f - 120f);
                play.Frames(2);
                Assert.Equal(Enemy.StateType.Hurt, foe.curStateType);
                // That single hit makes a combo of 1.
                Assert.Equal(1, LevelManger.Instance.curPlayerCombo);
                play.Frames(35);
                Assert.False(hero.attacks[0].gameObject.activeSelf);
                Assert.Equal(PlayerStateType.Move, hero.stateType);
                // Back in Move the level's block walls fall.
                hero.animator.Play("Move");
                play.Frames(1);
                Assert.False(wall.GetComponent<BoxCollider>().enabled);

                // The jump comes after the attack has ended and the hero is back in Move. Ground
                // only acts at y 0 or below, so it does not stop the take-off.
                UIManager.mInstance.panelGame.OnClickJump();
                play.Frames(6);
                Assert.Equal(PlayerStateType.Jump, hero.stateType);
                Assert.True(hero.transform.position.y > 0.8f);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void BossQtePromptsTappedInTimeStartTheHerosQteAndScreenTapsHurtTheBoss()
        {
            using (Play play = Level())
            {
                // The QTE's inspector data: one prompt for 5 s, a 3 s QTE.
                GamePanel panel = UIManager.mInstance.panelGame;
                panel.qteButtonTime = new[] { new QTEButtonTime { ContinueTime = 5f } };
                panel.QTETime = 3f;
                Boss boss = (Boss)Enter(BossFoe(), 3f);
                play.Frames(35);
                // A hit takes the boss past its QTE level.
                Hit(boss, HurtType.NormalHurt, boss.curHp * 0.6f);
                play.Frames(3);
                // A time scale of 0 means the game is paused while the QTE prompt waits.
                Assert.Equal(0f, Time.timeScale);
                ButtonQTE prompt = panel.tfQteArea.GetComponentInChildren<ButtonQTE>();
                // Tapping the prompt within its 5 seconds starts the hero's QTE and sets the time
                // scale back to 1.
                prompt.OnClickQTE();
                play.Frames(25);
                Player hero = Player.Instance;
                Assert.Equal(1f, Time.timeScale);
                Assert.Equal(PlayerStateType.QTE, hero.stateType);
                Assert.Equal(QTEStateType.QTEStart, hero.CurQTEState);
                Assert.Same(boss, hero.CurQTEs.CurQTEBoss);
                float hp = boss.curHp;
                // A screen tap during the QTE hurts the boss straight away, before any frame runs.
                panel.OnClickSky(new UnityEngine.EventSystems.PointerEventData(null));
                Assert.True(boss.curHp < hp);
                // After 95 frames the 3-second QTE has ended.
                play.Frames(95);
                Assert.Equal(QTEStateType.QTEEnd, hero.CurQTEState);
                Assert.True(boss.isQteOver);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void KoWithAFullDodgeBarTurnsTheHeroIntoTheWolfManAndAnEmptyBarRefusesIt()
        {
            using (Play play = Level())
            {
                // The fight room fills the dodge bar by 50 a second (the level's inspector data).
                LevelManger level = LevelManger.Instance;
                level.dodgeAddIntervalTm = 1f;
                level.dodgeAddIntervalTmNum = 50f;
                Player hero = Player.Instance;
                GamePanel panel = UIManager.mInstance.panelGame;
                // With the dodge bar still empty, KO is refused and the hero stays in Move.
                panel.OnClickKO(true);
                Assert.Equal(PlayerStateType.Move, hero.stateType);
                // A room with no waves, touched only to put the level into a fight room, where the
                // dodge bar fills.
                Touch(Room().gameObject, hero);
                play.Frames(40);
                Assert.Equal(100f, level.CurDodgeRate);
                panel.OnClickKO(true);
                // With a full bar, KO starts the change to wolf man and empties the bar.
                Assert.Equal(PlayerStateType.ChangeWolfMan, hero.stateType);
                Assert.Equal(0f, level.CurDodgeRate);
                play.Frames(40);
                // After the change, Player.Instance is the pet spawned from petPrefabs[0], and the
                // hero object is switched off.
                Player wolf = Player.Instance;
                Assert.NotSame(hero, wolf);
                Assert.True(wolf.BeSpecialPlayerOnPet);
                Assert.True(level.CurIsUsePet);
                Assert.False(hero.gameObject.activeSelf);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void HeroSwapsToThePetWithDoubleStatsAndBackWhenThePetTimeRunsOut()
        {
            using (Play play = Level())
            {
                Player hero = Player.Instance;
                // The swap takes effect at once: Player.Instance changes before any frame runs.
                UIManager.mInstance.panelGame.SetChangePlayer(true);
                Player pet = Player.Instance;
                LevelManger level = LevelManger.Instance;
                Assert.NotSame(hero, pet);
                Assert.True(pet.BeSpecialPlayerOnPet);
                Assert.True(level.CurIsUsePet);
                Assert.True(level.HaveUsePetAttack);
                Assert.False(hero.gameObject.activeSelf);
                play.Frames(40);
                Assert.Equal(PlayerStateType.Move, pet.stateType);
                // The pet's HP is twice the hero's.
                Assert.Equal(2f * hero.HP, pet.HP);
                // The pet's time has run out by here. The hero is active again and plays
                // WolfToNormal.
                play.Frames(60);
                Assert.Same(hero, Player.Instance);
                Assert.False(level.CurIsUsePet);
                Assert.True(hero.gameObject.activeSelf);
                Assert.False(pet.gameObject.activeSelf);
                Assert.Equal(PlayerStateType.WolfToNormal, hero.stateType);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void SpringCarriesTheHeroAlongItsPathAndHeLandsRunning()
        {
            using (Play play = Level())
            {
                GameObject path = Engine.CreateSceneObject("SpringPath", null, typeof(SpringPath));
                Transform spring = path.transform.Find("Spring");
                spring.gameObject.AddComponent<Spring>();
                spring.position = new Vector3(0f, 0f, 1f);
                SpringPath springPath = path.GetComponent<SpringPath>();
                // The path runs from the spring at z 1 up to a top at z 4, y 3, and down to z 8, y
                // 0. The straight legs between these points measure √18 ≈ 4.24 and 5 units, taken
                // at speed 10.
                springPath.pathPointTFs = new[] { spring, Point(4f, 3f), Point(8f) };
                springPath.speed = 10f;
                path.SetActive(true);
                Player hero = Player.Instance;
                // Touching the spring puts the hero on the path: he rolls with gravity off and
                // rises.
                Touch(spring.gameObject, hero);
                play.Frames(5);
                Assert.Equal(PlayerStateType.RollLoop, hero.stateType);
                Assert.False(hero.isGravity);
                Assert.True(hero.transform.position.y > 0.5f);
                play.Frames(40);
                Assert.Equal(PlayerStateType.Move, hero.stateType);
                Assert.True(hero.isGravity);
                Assert.Null(hero.pathTF);
                // The check passes when both values match after rounding to one decimal place, so
                // 7.97 passes and 7.9 does not.
                Assert.Equal(8f, hero.transform.position.z, 1);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void LaserSwitchAsksForTheOrganButtonThenTheHeroTurnsTheLaserOff()
        {
            using (Play play = Level())
            {
                GameObject laser = Engine.CreateSceneObject("Laser", null, typeof(DamageOrgan));
                GameObject lever = Engine.CreateSceneObject("Switch", null, typeof(Organ));
                Organ organ = lever.GetComponent<Organ>();
                organ.organType = OrganType.LaserOrgan;
                organ.OrganTf = laser.transform;
                // OpenType is used as given.
                organ.OpenType = 1;
                laser.SetActive(true);
                lever.SetActive(true);
                // After one frame the laser's damage zone is showing.
                play.Frames(1);
                DamageOrgan zone = laser.GetComponent<DamageOrgan>();
                Assert.True(zone.zoneObj.activeSelf);
                Player hero = Player.Instance;
                // Touching the switch opens the organ prompt and pauses the game with a time scale
                // of 0.
                Touch(lever, hero);
                GamePanel panel = UIManager.mInstance.panelGame;
                Assert.True(panel.OrganRect.gameObject.activeSelf);
                Assert.Equal(0f, Time.timeScale);
                // The prompt's button resumes time and sets the hero to OpenDoor, the state the
                // "Open1" behaviour handles.
                panel.OrganButtonClick();
                Assert.Equal(1f, Time.timeScale);
                Assert.Equal(PlayerStateType.OpenDoor, hero.stateType);
                play.Frames(40);
                Assert.False(zone.isZoneShow);
                Assert.False(zone.zoneObj.activeSelf);
                Assert.Equal(PlayerStateType.Move, hero.stateType);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void BossWaveSoundsTheAlarmShowsTheBossBarAndTheBossDeathKillsItsEscort()
        {
            using (Play play = Level())
            {
                Boss prefab = BossFoe();
                EnemyCreat.Wave wave = Wave(Spawn(Foe<Enemy>(EnemyType.ChuShou), -5f));
                EnemyClass boss = Spawn(prefab, 5f);
                // The boss entry copies its fields from an ordinary spawn entry and adds a
                // first-wave delay of 3.
                wave.BossEnemys = new[] { new EnemyCreat.BossClass { Obj = boss.Obj, CreatPos = boss.CreatPos, enemyLevel = boss.enemyLevel,
                    enemyBuffLevel = boss.enemyBuffLevel, enemyCome = boss.enemyCome, firstWaveDelay = 3f } };
                EnemyCreat room = Room(wave);
                Touch(room.gameObject, Player.Instance);
                play.Frames(2);
                GamePanel panel = UIManager.mInstance.panelGame;
                LevelManger level = LevelManger.Instance;
                // The boss alarm shows two frames after the hero enters, while no enemy has
                // spawned yet.
                Assert.True(panel.bossAlarm.activeSelf);
                Assert.Empty(level.LevelEnemys);
                play.Frames(62);
                // After 62 more frames the boss is the only enemy, and the boss hp bar is shown.
                Boss spawned = (Boss)Assert.Single(level.LevelEnemys);
                Assert.Equal(1, level.curAttackBossEnemyNum);
                Assert.True(panel.goMonstHp.activeSelf);
                play.Frames(35);
                // Its escort from the wave has joined the fight after a further 35 frames.
                Assert.Equal(1, level.curAttackNormalEnemyNum);
                Hit(spawned, HurtType.NormalHurt, 5000f);
                play.Frames(35);
                Assert.Equal(Enemy.StateType.Dead, spawned.curStateType);
                Assert.Equal(0, level.curAttackBossEnemyNum);
                play.Frames(40);
                Assert.Empty(level.LevelEnemys);
                // Two kills: the boss and its escort. The escort is killed by the boss's death,
                // since only the boss was hit.
                Assert.Equal(2, level.curLevelEnemyKillCnt);
                Assert.False(panel.goMonstHp.activeSelf);
                Assert.False(level.isInAttackRoom);
                Assert.Empty(play.Exceptions);
            }
        }

        [Theory]
        [InlineData(Enemy.StateType.WakeUp, 100f, Enemy.StateType.Move)]
        [InlineData(Enemy.StateType.WakeUp, 0f, Enemy.StateType.Dead)]
        [InlineData(Enemy.StateType.Defense, 100f, Enemy.StateType.Move)]
        [InlineData(Enemy.StateType.Defense, 0f, Enemy.StateType.Dead)]
        [InlineData(Enemy.StateType.DizzinessOver, 100f, Enemy.StateType.Move)]
        [InlineData(Enemy.StateType.DizzinessOver, 0f, Enemy.StateType.Dead)]
        [InlineData(Enemy.StateType.Provocative, 100f, Enemy.StateType.Move)]
        [InlineData(Enemy.StateType.Provoke, 100f, Enemy.StateType.Move)]
        public void EnemyStateEndsInDeathWithoutHpElseGoesBackToTheFight(Enemy.StateType state, float hp, Enemy.StateType next)
        {
            using (Play play = Level())
            {
                Enemy foe = Enter(Foe<Enemy>(EnemyType.ChuShou), 5f);
                play.Frames(35);
                // The hp is set before the state change. The state then ends in Dead at 0 hp and
                // in Move at 100.
                foe.curHp = hp;
                foe.ChangeState(state);
                // The missing controller's transition on StateI.
                foe.animator.Play(state.ToString());
                // After 20 frames the enemy is still in the state. By 15 frames later it has moved
                // on to the expected next state.
                play.Frames(20);
                Assert.Equal(state, foe.curStateType);
                play.Frames(15);
                Assert.Equal(next, foe.curStateType);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void EnemySkillPlaysItsPreStageThenItsSkillAtTheCurvesSpeedThenFightsOn()
        {
            using (Play play = Level())
            {
                Enemy prefab = Foe<Enemy>(EnemyType.ChuShou);
                prefab.skills = new[] { Skill(prefab, "Skill0") };
                // The skill gets a pre stage built from the prefab's SkillPre0 child.
                prefab.skills[0].isHavePre = true;
                prefab.skills[0].PreSkill = Skill(prefab, "SkillPre0").MidSkill;
                // The Pre stage plays at double speed.
                prefab.skills[0].PreSkill.SkillAnimSpeed = new AnimationCurve { keys = new[] { new Keyframe { value = 2f } } };
                Enemy foe = Enter(prefab, 5f);
                play.Frames(35);
                foe.ChangeState(Enemy.StateType.Skill);
                // The pre stage plays first, at the curve's speed of 2.
                foe.animator.Play("SkillPre0");
                play.Frames(2);
                Assert.True(foe.skills[0].PreSkill.gameObject.activeSelf);
                Assert.Equal(2f, foe.animator.speed);
                play.Frames(16);
                // Once the pre stage is over it is hidden, and the main skill is shown in its
                // place.
                Assert.True(foe.isOverPreSkill);
                Assert.False(foe.skills[0].PreSkill.gameObject.activeSelf);
                Assert.True(foe.skills[0].MidSkill.gameObject.activeSelf);
                Assert.Equal(Enemy.StateType.Skill, foe.curStateType);
                // When the skill ends the enemy goes back to Move. Playing Move hides the skill
                // and puts the animator speed back to 1.
                play.Frames(32);
                Assert.Equal(Enemy.StateType.Move, foe.curStateType);
                foe.animator.Play("Move");
                play.Frames(1);
                Assert.False(foe.skills[0].MidSkill.gameObject.activeSelf);
                Assert.Equal(1f, foe.animator.speed);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void QtePromptLeftUntappedFailsTheQteAndTheFightResumes()
        {
            using (Play play = Level())
            {
                GamePanel panel = UIManager.mInstance.panelGame;
                // The prompt lasts only 1 second, and it is never tapped in this test.
                panel.qteButtonTime = new[] { new QTEButtonTime { ContinueTime = 1f } };
                Boss boss = (Boss)Enter(BossFoe(), 3f);
                play.Frames(35);
                Hit(boss, HurtType.NormalHurt, boss.curHp * 0.6f);
                play.Frames(3);
                Assert.Equal(0f, Time.timeScale);
                // Once the prompt times out, time resumes, the failure panel shows, the QTE button
                // hides and the hero stays in Move.
                play.Frames(40);
                Assert.Equal(1f, Time.timeScale);
                Assert.True(panel.qteFalseRect.gameObject.activeSelf);
                Assert.False(panel.btnQte.activeSelf);
                Assert.Equal(PlayerStateType.Move, Player.Instance.stateType);
                Assert.Null(panel.tfQteArea.GetComponentInChildren<ButtonQTE>());
                // The next QTE shows its prompt again.
                panel.SetQte(true);
                play.Frames(2);
                Assert.NotNull(panel.tfQteArea.GetComponentInChildren<ButtonQTE>());
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void FlyingEnemiesOfAWaveStartMovingTogetherOnceAllHaveReachedTheirPoints()
        {
            using (Play play = Level())
            {
                FlyShootEnemy foe = Foe<FlyShootEnemy>(EnemyType.ChuShou);
                EnemyClass a = Spawn(foe, 5f), b = Spawn(foe, 6f);
                // Only the first entry's NextTime is set to 0. Both fliers are in the level 5
                // frames after the room is entered.
                a.NextTime = 0f;
                a.isTeam = b.isTeam = true;
                EnemyCreat room = Room(Wave(a, b));
                Touch(room.gameObject, Player.Instance);
                play.Frames(5);
                FlyShootEnemy[] fliers = LevelManger.Instance.LevelEnemys.OfType<FlyShootEnemy>().ToArray();
                Assert.Equal(2, fliers.Length);
                foreach (FlyShootEnemy flier in fliers)
                {
                    // Marking both fliers as having reached their points lets them start moving;
                    // the test expects every flier to move within 30 frames.
                    flier.isReachTarget = true;
                }
                play.Frames(30);
                Assert.All(fliers, flier => Assert.True(flier.isCanMove));
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void TurretShellHitsTheHeroOnceForTheTurretsDamage()
        {
            using (Play play = Level())
            {
                PaoTai prefab = Foe<PaoTai>(EnemyType.ChuShou);
                // With shootCD at 100, the exact hp - 45 check confirms that a single shell landed
                // within the 40 frames.
                prefab.shootCD = 100f;
                PaoTaiBullet shell = Resources.Load<PaoTaiBullet>("Effect/PaoTaiBullet");
                shell.value = 5f;
                shell.force = new Vector3(0f, 0f, 5f);
                prefab.bullet = shell.gameObject;
                PaoTai turret = (PaoTai)Enter(prefab, 6f);
                Player hero = Player.Instance;
                float hp = hero.curHp;
                play.Frames(40);
                // Monster_Data ChuShou level 1: attack 40, so 40 * 1 + 5.
                Assert.Equal(hp - 45f, hero.curHp);
                Assert.Equal(PlayerStateType.Hurt, hero.stateType);
                // The hero is at a lower z than the turret at 6, and lower z is left (D runs right
                // towards higher z), so the turret looks left.
                Assert.False(turret.IsLookRight);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void SkillButtonStartsTheSkillOnlyOffCooldown()
        {
            using (Play play = Level())
            {
                GamePanel panel = UIManager.mInstance.panelGame;
                Player hero = Player.Instance;
                // With the skill off cooldown, clicking it starts it at once.
                panel.OnClickSkill(0);
                Assert.Equal(PlayerStateType.Skill, hero.stateType);
                play.Frames(40);
                Assert.Equal(PlayerStateType.Move, hero.stateType);
                // Still within the 5-second cooldown set in Hero, the click is refused and the
                // hero stays in Move.
                panel.OnClickSkill(0);
                Assert.Equal(PlayerStateType.Move, hero.stateType);
                play.Frames(120);
                // After 120 more frames the cooldown is over and the click starts the skill again.
                panel.OnClickSkill(0);
                Assert.Equal(PlayerStateType.Skill, hero.stateType);
                Assert.Empty(play.Exceptions);
            }
        }
    }
}
