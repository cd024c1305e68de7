/*
 * Checks that the game's data layer loads its config tables and pools its objects the way the
 * running screens expect. Each test opens a Play session in a using block, drives the game through
 * named clicks, direct calls or Tap, then reads panels, singletons and the session's recorded
 * exceptions. Tap sends a pointer click through the event system, so a UI object's click handler
 * runs as it would on a real tap. The UI pool test sets up the private members of Pool by
 * reflection, and does so before the pool's object is activated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class DataTests
    {
        /// <summary>A tap on a UI object, as the event system delivers it to its EventTriggerListener.</summary>
        internal static void Tap(GameObject go)
        {
            // ExecuteEvents.Execute reaches only the handlers on go itself and does not walk up to
            // parents, so the tapped object must carry the click handler.
            ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }

        [Fact]
        public void BootLoadsTheConfigTablesThatTheHeroScreenShows()
        {
            using (Play play = new Play())
            {
                // A saved game at hero level 10, whose Hero_Data row is a stage-up: 900 coins, 5 crystals.
                DataManager.Instance._savePlayers[0].level = 10;
                // The level goes into the save before the restart, so the rebooted game reads
                // level 10 and not the level it first booted with.
                DataManager.Instance.SetSaveData();
                // Restart boots again from the save just written, so the hero screen is built from
                // the level-10 row.
                play.Restart();
                play.Do("click PanelMain.OnClickStart");

                PanelSelectAoteman panel = Play.Panel<PanelSelectAoteman>(EnumUIType.PanelSelectAoteman);
                Assert.Equal("900", panel.textCoin.text);
                Assert.Equal("5", panel.textCryStal.text);
                Assert.Equal("Stage Up", panel.textLevelUp.text);
                // A key the English file lacks reads as null, not an exception.
                Assert.Null(LocalizationManager.GetInstance.GetValue("NoSuchKey"));
                // GiftData row 1 "2,5000;1,50", read by DataManager.Start.
                List<itemGet> gift = DataManager.Instance.giftDataConfig[1];
                // The row splits on ';' into two "id,count" items, kept in string order: the test
                // expects id 2 to become JinBi and id 1 to become ZuanShi.
                Assert.Equal(new[] { ItemIdEnum.JinBi, ItemIdEnum.ZuanShi }, gift.Select(g => g.itemEnum));
                Assert.Equal(new[] { 5000, 50 }, gift.Select(g => g.cnt));
                // An empty list means boot, restart and the click all ran without a recorded
                // exception.
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void ConfigTablesSitAtTheIndexesTheirCallersUse()
        {
            // No click is made, so every table checked here is the one loaded at boot.
            using (new Play())
            {
                ConfigData data = ConfigData.Instance();
                DataManager dm = DataManager.Instance;

                // [hero][level]: the index is the level itself, up to levelLimit.
                Assert.Equal(5, data.roleConfigData[0][5].level);
                // Row 1's levelLimit is 50, so the list has a slot at index 50 whose row says
                // level 50: index and stored level agree up to the cap.
                Assert.Equal(50, data.roleConfigData[0][data.roleConfigData[0][1].levelLimit].level);
                // [hero * 3 + weapon][stage][level]
                Equip_Data weapon2 = data.equipConfigData[0 * 3 + 2][1][1];
                Assert.Equal(new[] { 2, 1, 1 }, new[] { weapon2.id, weapon2.stars, weapon2.level });
                // The level cap read from weapon 2 (10) also indexes weapon 0's stage-3 rows, so
                // both share that cap.
                Equip_Data stage3 = data.equipConfigData[0][3][weapon2.levelLimit];
                Assert.Equal(new[] { 0, 3, 10 }, new[] { stage3.id, stage3.stars, stage3.level });
                // Skill ids 1000 + hero * 6 + i and 10000 + pet * 3 + i; Count is one past the highest id.
                for (int i = 0; i < 6; i++)
                {
                    // For hero 0, GetSkillDamageId gives 1000 + i, and row 1 at that index repeats
                    // the same id.
                    Assert.Equal(1000 + i, data.skillDamageConfigData[dm.GetSkillDamageId(0, i)][1].id);
                }
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(10000 + i, data.skillDamageConfigData[dm.GetPetSkillDamageId(0, i)][1].id);
                }
                // Pet 0's last skill id is 10002, so a list indexed by id has Count 10003, and
                // indexes with no row hold null.
                Assert.Equal(10003, data.skillDamageConfigData.Count);
                // Hero 1's first skill lands at 1006, an index inside the list that has no row, so
                // it reads null and not out of range.
                Assert.Null(data.skillDamageConfigData[dm.GetSkillDamageId(1, 0)]);
                // [chapter][difficulty], from rows with id 10000 + chapter.
                StageProduce_Data last = data.levelProduceConfigData[19][2];
                // Chapter 19 at difficulty 2 comes from the row whose id is 10000 + 19.
                Assert.Equal(new[] { 10019, 2 }, new[] { last.id, last.level });
                Assert.Equal("SSR", last.stageMode);
                // [(int)EnemyType][level] for every enemy type; pets up to level 20; hallows up to levelLimit.
                foreach (EnemyType type in Enum.GetValues(typeof(EnemyType)))
                {
                    // Enemy rows are indexed by the enum's integer value, and each type's level-1
                    // row carries the enum member's name.
                    Assert.Equal(type.ToString(), data.enemyConfigdata[(int)type][1].name);
                }
                Assert.Equal(20, data.petConfigData[0][20].level);
                Assert.Equal(5, data.hallowConfigData.Count);
                // Hallow 4's levelLimit from row 1 is 10, and its row at that index says level 10.
                Assert.Equal(10, data.hallowConfigData[4][data.hallowConfigData[4][1].levelLimit].level);
            }
        }

        [Fact]
        public void XmlTestSceneRegistersTwelveItemsAndATileClickShowsItsName()
        {
            // The session is built with false, and the Xml scene is then started by hand.
            using (Play play = new Play(false))
            {
                // The scene as the host starts it with --scene Xml.
                Scenes.Start(Scenes.Xml);
                // One frame passes so the scene's startup code has run before anything is read.
                play.Frames(1);
                for (int id = 10001; id <= 10012; id++)
                {
                    // The item number is id - 10000: for example 10003 gives "Sword3".
                    Assert.Equal("Sword" + (id - 10000), Singleton<GoodManager>.mInstance.Get<TestGood>(id).mName);
                }
                // 10013 is one past the last registered id, and Get returns null for it instead of
                // throwing.
                Assert.Null(Singleton<GoodManager>.mInstance.Get<TestGood>(10013));

                One one = UnityEngine.Object.FindObjectOfType<One>();
                Transform parent = one.transform.Find("parent");
                Assert.Equal(12, parent.childCount);
                // Child order follows id order, so child 11 shows Sword12.
                Assert.Equal("Sword12", parent.GetChild(11).GetComponent<Image>().sprite.name);

                // Child 2 is the third tile, Sword3, and tapping it opens the Msg panel with that
                // name.
                Tap(parent.GetChild(2).gameObject);
                Transform msg = Play.UI.GetUIObject(EnumUIType.Msg).transform;
                Assert.Equal("Sword3", msg.Find("bg/Text").GetComponent<Text>().text);

                // The close tap hides the panel; one frame later the log holds "Log: Sword3", and
                // the scene's own object stays active.
                Tap(msg.Find("bg/Close").gameObject);
                play.Frames(1);
                Assert.Contains("Log: Sword3", play.Log);
                Assert.False(Play.IsOpen(EnumUIType.Msg));
                Assert.True(one.gameObject.activeInHierarchy);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void ResourcePoolReusesHiddenEffectsAndCopiesUnlistedOnes()
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickStart");
                play.Do("click PanelSelectAoteman.OnClickStart");
                // PlayerManager.Start in the "Data" scene has read the "PrefabName" list; spawners hold the prefabs.
                ResourcePool pool = ResourcePool.Instance;
                GameObject listed = Resources.Load<GameObject>("Prefab/Effect/deadEffect");
                GameObject unlisted = Resources.Load<GameObject>("Prefab/Effect/NotInTheList");

                // While the first copy is still active, a second spawn must give a different
                // instance; copies of a listed prefab are parented under a group named after its
                // path.
                Transform first = pool.Spawn(listed, Vector3.one, Quaternion.identity);
                Transform second = pool.Spawn(listed, Vector3.zero, Quaternion.identity);
                Assert.NotSame(first, second);
                Assert.Equal("Effect/deadEffect", first.parent.name);
                Assert.Equal(Vector3.one, first.position);

                // SetHideAll deactivates every copy handed out, which makes them available again.
                pool.SetHideAll();
                Assert.False(first.gameObject.activeSelf);
                Assert.False(second.gameObject.activeSelf);
                // Reuse takes the first hidden copy, not the second, then reactivates it and moves
                // it to the new position.
                Transform again = pool.Spawn(listed, Vector3.up, Quaternion.identity);
                Assert.Same(first, again);
                Assert.True(again.gameObject.activeSelf);
                Assert.Equal(Vector3.up, again.position);

                // A prefab absent from the list gets a new copy on each call, parented outside the
                // pool.
                Transform copy = pool.Spawn(unlisted, Vector3.zero, Quaternion.identity);
                Assert.NotSame(copy, pool.Spawn(unlisted, Vector3.zero, Quaternion.identity));
                Assert.NotEqual(pool.transform, copy.parent);
                // Only exceptions whose text mentions "Pool" fail this test; any others from the
                // session are ignored.
                Assert.DoesNotContain(play.Exceptions, e => e.Contains("Pool"));
            }
        }

        [Fact]
        public void UIPoolHandsOutPreSpawnedCopiesTakesRecycledOnesBackAndDestroysOthers()
        {
            using (Play play = new Play())
            {
                // The UI pool as the scene holds it (a UI object): one target, the tip prefab, two copies made ahead.
                GameObject root = Engine.CreateSceneObject("UIPool", null, typeof(RectTransform), typeof(Pool));
                // Target is a private nested type, found with NonPublic and built through its
                // non-public constructor.
                Type targetType = typeof(Pool).GetNestedType("Target", BindingFlags.NonPublic);
                object target = Activator.CreateInstance(targetType, true);
                targetType.GetField("Obj").SetValue(target, DataManager.Instance.TipsPrefab);
                // Obj is the prefab to pool, and preSpawnNum asks for two copies made ahead.
                targetType.GetField("preSpawnNum").SetValue(target, 2);
                Array targets = Array.CreateInstance(targetType, 1);
                targets.SetValue(target, 0);
                typeof(Pool).GetField("targets", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(root.GetComponent<Pool>(), targets);
                // Pointing DataManager's UIPool at this pool makes the rest of the test use it.
                DataManager.Instance.UIPool = root.GetComponent<Pool>();
                root.SetActive(true);
                // Five frames give the pool time to make its copies before the count is checked.
                play.Frames(5);

                Pool pool = DataManager.Instance.UIPool;
                Transform container = root.transform.GetChild(0);
                Assert.Equal(2, container.childCount);
                // The first two spawns take the two copies made ahead, so the container still has
                // two children afterwards.
                GameObject a = pool.SetSpawn(DataManager.Instance.TipsPrefab, Vector3.zero, Quaternion.identity, null, true);
                GameObject b = pool.SetSpawn(DataManager.Instance.TipsPrefab, Vector3.zero, Quaternion.identity, null, true);
                Assert.Equal(2, container.childCount);
                // A third spawn has no spare copy, so it makes a new one and the count rises to 3.
                GameObject c = pool.SetSpawn(DataManager.Instance.TipsPrefab, Vector3.zero, Quaternion.identity, null, true);
                Assert.Equal(3, container.childCount);
                Assert.True(a.activeSelf && b.activeSelf && c.activeSelf);

                // For a prefab the pool holds, SetRecycleOrDestroy only deactivates the copy, and
                // the next spawn hands that same copy back.
                Pool.SetRecycleOrDestroy(b);
                Assert.False(b.activeSelf);
                Assert.Same(b, pool.SetSpawn(DataManager.Instance.TipsPrefab, Vector3.zero, Quaternion.identity, null, true));
                // A copy handed to the caller's parent sits where it was asked for.
                Transform holder = new GameObject("Holder").transform;
                holder.position = new Vector3(10, 20, 0);
                // The holder sits at (10, 20, 0), yet the copy ends at (1, 2, 0): the requested
                // position is a world position, not an offset from the parent (which would give
                // 11, 22).
                Assert.Equal(new Vector3(1, 2, 0), pool.SetSpawn(DataManager.Instance.TipsPrefab, new Vector3(1, 2, 0), Quaternion.identity, holder, true).transform.position);

                pool.SetHideAll();
                Assert.False(a.activeSelf || b.activeSelf || c.activeSelf);

                // A prefab the pool does not hold (the video tip, with its script as ShowVideoTip uses it) is destroyed.
                GameObject other = pool.SetSpawn(DataManager.Instance.videoTip, new Vector3(1, 2, 0), Quaternion.identity, holder, true);
                Assert.Equal(new Vector3(1, 2, 0), other.transform.position);
                other.GetComponent<VideoTip>().Init("tip");
                // A copy of a prefab the pool does not hold is destroyed rather than kept.
                Pool.SetRecycleOrDestroy(other);
                // Unity destroys objects at the end of the frame, so its overloaded == reports
                // null only after a frame has run.
                play.Frames(1);
                Assert.True(other == null);
                // Destroying the other copy leaves the pooled copies alive.
                Assert.True(a != null);
                Assert.Empty(play.Exceptions);
            }
        }
    }
}
