/*
 * Drives the game through the Play host and checks hero, weapon and skill upgrades, chapter
 * selection, stamina, login and online rewards, and save data. Each test boots a Play and sets up
 * state by writing straight into the singletons (Payment, DataManager, EnargyManager,
 * SceneManager). It then sends commands through Do, such as "click Panel.Method args", "tap path"
 * or "key Escape", and asserts on those singletons, on open panels and on PlayerPrefs. Persistence
 * checks follow a fixed order: change the state, call Restart to quit and boot on the same data
 * folder, then assert inside a nested using. In that nested block Coins, Hero and
 * DataManager.Instance are looked up again, because they now belong to the new run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Hero, weapon and skill upgrades, chapter choice, stamina, daily rewards and the save data.</summary>
    public class ProgressTests
    {
        /// <summary>The stamina cap and regeneration time that the boot scene's EnargyManager holds.</summary>
        private const int MaxStamina = 20;
        /// <summary>
        /// Used in the stamina theory's InlineData, so the elapsed times there are whole multiples
        /// of this period plus a remainder.
        /// </summary>
        private const int RegenSeconds = 300;

        /// <summary>
        /// Passing a folder reuses an earlier run's data, which is what Restart does. Tests that
        /// call Boot without one assert first-start values such as level 1 and a full stamina bar,
        /// so they depend on that start being fresh.
        /// </summary>
        private static Play Boot(string folder = null)
        {
            return new Play(true, folder);
        }

        /// <summary>Quits (PlayerPrefs written) and boots again on the same folder.</summary>
        private static Play Restart(Play play)
        {
            // The quit comes before the new boot so that the old run's PlayerPrefs are written
            // before the new Play reads the same folder. The caller must dispose the returned
            // Play, which is why every restart sits in its own nested using.
            Application.Quit();
            return Boot(play.DataFolder);
        }

        /// <summary>
        /// Reads Payment.Instance on each access, so after a restart it reports the new run's
        /// balance and not a value cached from the old one.
        /// </summary>
        private static int Coins
        {
            get { return Payment.Instance.GetItem(ItemIdEnum.JinBi); }
        }

        private static DataManager.SavePlayer Hero
        {
            // Slot 0 of _savePlayers, looked up on each access; assignments such as Hero.level = 5
            // write into the live record that the panels read.
            get { return DataManager.Instance._savePlayers[0]; }
        }

        private static string ShortfallTitle()
        {
            // The title text of the PanelTanChu popup, which the tests compare against "Not enough
            // " plus the currency that ran short.
            return Play.Panel<PanelTanChu>(EnumUIType.PanelTanChu).textTitle.text;
        }

        [Fact]
        public void HeroLevelUpSpendsCoinsAndIsSaved()
        {
            using (Play first = Boot())
            {
                // With 1000 added and 100 spent, the balance check below expects exactly 900, so a
                // fresh boot holds no coins of its own here.
                Payment.Instance.AddItem(ItemIdEnum.JinBi, 1000);
                first.Do("click PanelMain.OnClickStart");
                // The screen's own buttons: the panel shows btnLevelUp2 after the first level, its listener takes it.
                first.Do("tap btnLevelUp");
                first.Do("tap btnLevelUp2");
                // Level 1 -> 2 is free, level 2 -> 3 costs the 100 coins of row 2.
                Assert.Equal(3, (int)Hero.level);
                Assert.Equal(900, Coins);
                Assert.Empty(first.Exceptions);
                // Both the raw "Player0Level" key and the reloaded Hero are checked, so the
                // assertions cover the write to PlayerPrefs and the read back into DataManager.
                using (Play play = Restart(first))
                {
                    Assert.Equal(3, PlayerPrefs.GetInt("Player0Level"));
                    Assert.Equal(3, (int)Hero.level);
                    Assert.Equal(900, Coins);
                }
            }
        }

        /// <summary>
        /// Level 2 is an ordinary coin level-up, while level 10 is a stage-up that needs crystals;
        /// with nothing added, each one hits its own currency's shortfall.
        /// </summary>
        [Theory]
        [InlineData(2, "Gold")]
        [InlineData(10, "Crystals")]
        public void HeroLevelUpShortOfCurrencyOpensItsShortfallPopupAndKeepsTheLevel(int level, string currency)
        {
            using (Play play = Boot())
            {
                play.Do("click PanelMain.OnClickStart");
                // Set after the hero screen has opened and before its level-up handler runs, so
                // the handler prices the chosen level.
                Hero.level = level;
                play.Do("click PanelSelectAoteman.OnClickLevelUp");
                Assert.Equal("Not enough " + currency, ShortfallTitle());
                // A shortfall must leave the level unchanged; only the popup appears.
                Assert.Equal(level, (int)Hero.level);
            }
        }

        /// <summary>
        /// Both hero screens run the same stage-up pricing, so the same numbers are expected from
        /// each of them.
        /// </summary>
        [Theory]
        [InlineData(EnumUIType.PanelSelectAoteman, "PanelSelectAoteman.OnClickLevelUp")]
        [InlineData(EnumUIType.PanelAotemanUpdate2, "PanelOfUpdate.OnClickLevelUp")]
        public void MissingCrystalsOfAStageUpAreBoughtAtFiftyDiamondsEach(EnumUIType screen, string levelUp)
        {
            using (Play play = Boot())
            {
                // Level 10 goes up a stage for 5 crystals: 2 held, the 3 missing cost 150 diamonds.
                Hero.level = 10;
                Payment.Instance.AddItem(ItemIdEnum.AoTeShuiJing, 2);
                Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 200);
                Play.UI.OpenUI(screen);
                // Advances one frame after opening, so the panel has been through a frame before
                // its handler is clicked.
                play.Frames(1);
                play.Do("click " + levelUp);
                // The buy button on the shortfall popup makes the purchase; no second level-up
                // click follows it.
                play.Do("click PanelTanChu.OnClickBuy");
                Assert.Equal(new[] { 11, 2 }, new[] { (int)Hero.level, (int)Hero.stageI });
                Assert.Equal(0, Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing));
                // Diamonds: 200 held minus 3 crystals × 50 = 150, which leaves 50. The crystals
                // held go to 0 and the stage counter to 2.
                Assert.Equal(50, Payment.Instance.GetItem(ItemIdEnum.ZuanShi));
                Assert.Empty(play.Exceptions);
            }
        }

        [Theory]
        [InlineData(EnumUIType.PanelSelectAoteman, "PanelSelectAoteman.OnClickLevelUp")]
        [InlineData(EnumUIType.PanelAotemanUpdate2, "PanelOfUpdate.OnClickLevelUp")]
        public void AStageUpWithCrystalsAndCoinsHeldSpendsBoth(EnumUIType screen, string levelUp)
        {
            using (Play play = Boot())
            {
                // Level 10 goes up a stage for 5 crystals and 900 coins.
                Hero.level = 10;
                Payment.Instance.AddItem(ItemIdEnum.AoTeShuiJing, 5);
                // Tops the balance up to exactly 1000 whatever the boot left. The stage-up costs
                // 900 of it, so 100 remains.
                Payment.Instance.AddItem(ItemIdEnum.JinBi, 1000 - Coins);
                Play.UI.OpenUI(screen);
                play.Frames(1);
                play.Do("click " + levelUp);
                // Level 11, crystals 5 − 5 = 0 and coins 1000 − 900 = 100, compared in a single
                // array assert.
                Assert.Equal(new[] { 11, 0, 100 }, new[] { (int)Hero.level, Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing), Coins });
            }
        }

        [Fact]
        public void WeaponUpgradeStageUpAndPurchaseSpendTheirPriceAndAreSaved()
        {
            using (Play first = Boot())
            {
                // The PanelWeapon prefab prices weapon 1 at 4500 coins and weapon 2 at 100 diamonds.
                int stageUpPrice = ConfigData.Instance().equipConfigData[0][1][10].costCoin;
                Payment.Instance.AddItem(ItemIdEnum.JinBi, 4600 + stageUpPrice);
                first.Do("click PanelMain.OnClickStart");
                first.Do("click PanelSelectAoteman.OnClickWeapon");
                // The tests pass False to upgrade the selected owned weapon and True to buy the
                // selected unowned one.
                first.Do("click PanelWeapon.OnClickBuy False");
                first.Do("click PanelWeapon.OnClickBuy False");
                // Level 1 -> 2 is free, level 2 -> 3 costs the 100 coins of row 2.
                Assert.Equal(3, (int)Hero.saveWeapons[0].weaponLevel);
                Assert.Equal(4500 + stageUpPrice, Coins);
                // At level 10 weapon 0 goes up a stage instead, for the coins of its level-10 row.
                Hero.saveWeapons[0].weaponLevel = 10;
                first.Do("click PanelWeapon.OnClickBuy False");
                Assert.Equal(2, (int)Hero.saveWeapons[0].weaponStageI);
                // A stage-up resets the weapon level to 1 and moves it to stage 2. Coins fall from
                // 4500 + price to 4500.
                Assert.Equal(1, (int)Hero.saveWeapons[0].weaponLevel);
                Assert.Equal(4500, Coins);
                // Selecting weapon 1 and buying it also makes it the hero's weapon: after the
                // restart weaponI is 1. Its 4500 coins empty the balance.
                first.Do("click PanelWeapon.OnClickChangeWeapon 1");
                first.Do("click PanelWeapon.OnClickBuy True");
                Assert.True((bool)Hero.saveWeapons[1].isHave);
                Assert.Equal(0, Coins);
                // Weapon 2 is priced in diamonds, and there are none: the diamond shortfall popup, nothing bought.
                first.Do("click PanelWeapon.OnClickChangeWeapon 2");
                first.Do("click PanelWeapon.OnClickBuy True");
                Assert.Equal("Not enough Diamonds", ShortfallTitle());
                Assert.False((bool)Hero.saveWeapons[2].isHave);
                Assert.Empty(first.Exceptions);
                using (Play play = Restart(first))
                {
                    // The per-weapon keys follow the pattern Player0SaveWeaponI<index><Field>,
                    // read back directly.
                    Assert.Equal(2, PlayerPrefs.GetInt("Player0SaveWeaponI0StageI"));
                    Assert.Equal(1, PlayerPrefs.GetInt("Player0SaveWeaponI1IsHave"));
                    Assert.Equal(1, (int)Hero.weaponI);
                    Assert.False((bool)Hero.saveWeapons[2].isHave);
                }
            }
        }

        [Fact]
        public void SkillLevelUpSpendsStarDustAndCoinsAndIsSaved()
        {
            using (Play first = Boot())
            {
                // These amounts are exactly the row 2 price, so both balances must end at 0 and
                // the third click runs short.
                Payment.Instance.AddItem(ItemIdEnum.JinBi, 200);
                Payment.Instance.AddItem(ItemIdEnum.XingZhiChen, 10);
                first.Do("click PanelMain.OnClickStart");
                first.Do("click PanelSelectAoteman.OnclickSkill");
                first.Do("click PanelSkill.OnClickLevelUp 0");
                first.Do("click PanelSkill.OnClickLevelUp 0");
                // Level 1 -> 2 is free, level 2 -> 3 costs the 200 coins and 10 star dust of row 2.
                Assert.Equal(3, (int)Hero.saveSkills[0].skillLevel);
                Assert.Equal(0, Coins);
                Assert.Equal(0, Payment.Instance.GetItem(ItemIdEnum.XingZhiChen));
                first.Do("click PanelSkill.OnClickLevelUp 0");
                // Coins and star dust are both 0 here, but the popup names star dust.
                Assert.Equal("Not enough Star Dust", ShortfallTitle());
                Assert.Equal(3, (int)Hero.saveSkills[0].skillLevel);
                // Dismisses the shortfall popup through its own handler before the next skill
                // button is clicked.
                first.Do("click PanelTanChu.OnClickBack");
                // The second skill is locked below hero level 3: the hero upgrade popup opens instead, and levels the hero.
                first.Do("click PanelSkill.OnClickLevelUp 1");
                Assert.Equal(1, (int)Hero.saveSkills[1].skillLevel);
                Assert.True(Play.IsOpen(EnumUIType.PanelAotemanUpdate2));
                // Coins are 0 here, so only the free 1 → 2 step can succeed, which the level check
                // of 2 confirms.
                first.Do("click PanelOfUpdate.OnClickLevelUp");
                Assert.Equal(2, (int)Hero.level);
                Assert.Empty(first.Exceptions);
                using (Play play = Restart(first))
                {
                    Assert.Equal(3, PlayerPrefs.GetInt("Player0SaveSkillI0Level"));
                    // The skill level and the hero level are both saved, and each is checked by
                    // its own key.
                    Assert.Equal(2, PlayerPrefs.GetInt("Player0Level"));
                }
            }
        }

        /// <summary>The scenes loaded from now on, in order.</summary>
        private static List<string> RecordLoads()
        {
            List<string> loaded = new List<string>();
            Scenes.Loaded = loaded.Add;
            return loaded;
        }

        [Fact]
        public void ChapterStartSpendsOneStaminaAndLoadsTheChosenChapter()
        {
            using (Play play = Boot())
            {
                List<string> loaded = RecordLoads();
                // Chapters 0 to 2 passed: chapter select offers chapter 3.
                DataManager.Instance.passChapters[0] = 2;
                play.Do("click PanelMain.OnClickStart");
                play.Do("click PanelSelectAoteman.OnClickStart");
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectChapter));
                Assert.Equal(3, DataManager.Instance.selectChapterI);
                play.Do("click PanelSelectChapter.OnClickChapter 1");
                play.Do("click PanelSelectChapter.OnClickStart");
                // Starting costs one point: 20 → 19. The scene name is "Chapter" plus the chosen
                // index.
                Assert.Equal(MaxStamina - 1, EnargyManager.self.CurEnargy);
                Assert.Equal("Chapter1", loaded.Last());
                Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
                Assert.False(Play.IsOpen(EnumUIType.PanelSelectChapter));
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void ChapterChoiceStopsAfterTheLastPassedChapterOfEachDifficultyAndNeedsStamina()
        {
            using (Play play = Boot())
            {
                List<string> loaded = RecordLoads();
                // Chapters 0 to 2 passed on the first two difficulties, none on the third.
                DataManager.Instance.passChapters = new[] { 2, 2, -1 };
                play.Do("click PanelMain.OnClickStart");
                play.Do("click PanelSelectAoteman.OnClickStart");
                play.Do("click PanelSelectChapter.OnClickChapter 0");
                // Chapter 4 lies two past the last passed chapter, so the click is ignored and the
                // selection stays at the 0 chosen just before.
                play.Do("click PanelSelectChapter.OnClickChapter 4");
                Assert.Equal(0, DataManager.Instance.selectChapterI);
                play.Do("click PanelSelectChapter.OnClickChapter 3");
                Assert.Equal(3, DataManager.Instance.selectChapterI);
                // A higher difficulty goes no further than the first one's progress.
                play.Do("click PanelSelectChapter.OnClickChapterDiff 1");
                play.Do("click PanelSelectChapter.OnClickChapter 3");
                // Difficulty 1's own progress (2) would allow chapter 3, but the selection stops
                // at 2, the first difficulty's passed count.
                Assert.Equal(2, DataManager.Instance.selectChapterI);
                play.Do("click PanelSelectChapter.OnClickChapterDiff 2");
                play.Do("click PanelSelectChapter.OnClickChapter 1");
                // With -1 passed on difficulty 2, clicking chapter 1 falls back to 0.
                Assert.Equal(0, DataManager.Instance.selectChapterI);
                // Out of stamina: the stamina page of the popup, and no level.
                EnargyManager.self.updateEnargy(-MaxStamina);
                play.Do("click PanelSelectChapter.OnClickStart");
                // Index 2 of gObjPopUp is the page the stamina button also opens, shown here in
                // place of a level load.
                Assert.True(Play.Panel<PanelTanChu>(EnumUIType.PanelTanChu).gObjPopUp[2].activeSelf);
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectChapter));
                // The last recorded load is still "Data" and not a chapter, and stamina stays at
                // 0.
                Assert.Equal("Data", loaded.Last());
                Assert.Equal(0, EnargyManager.self.CurEnargy);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void FirstChapterSelectTeachesStartAndTappingItEndsTheLessonAndFreesEscape()
        {
            using (Play play = Boot())
            {
                List<string> loaded = RecordLoads();
                play.Do("click PanelMain.OnClickStart");
                play.Do("click PanelSelectAoteman.OnClickStart");
                PanelTutorial lesson = Play.Panel<PanelTutorial>(EnumUIType.PanelTutorial);
                // Nothing has been passed on a fresh boot, so the first visit to chapter select
                // starts the lesson.
                Assert.True(lesson.isTeaching);
                Assert.Equal("Tap Start to play the chapter", lesson.explainText.text);
                // The lesson holds the back key.
                play.Do("key Escape");
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectChapter));

                // Tapped by path on the real button, so the lesson's listener runs as well as the
                // panel's start handler.
                play.Do("tap PanelSelectChapter/btnStart");
                Assert.False(Play.IsOpen(EnumUIType.PanelTutorial));
                Assert.Equal("Chapter0", loaded.Last());
                play.Do("click PanelPassCG.OnClickPassCG");
                play.Do("click GamePanel.OnClickPause");
                play.Do("click GamePanel.OnClickExitSure");
                // After the lesson has ended and the chapter has been left, Escape is handled
                // again and the main menu shows.
                play.Do("key Escape");
                Assert.True(Play.IsOpen(EnumUIType.PanelMain));
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void RepeatAfterFailurePutsBackTheLevelATrialHeroHadBeforeTheLevel()
        {
            using (Play play = Boot())
            {
                play.Do("click PanelMain.OnClickStart");
                play.Do("click PanelSelectAoteman.OnClickStart");
                play.Do("click PanelSelectChapter.OnClickStart");
                // The level scene's SceneManager marks its hero as a trial and holds the level to put back (inspector data).
                SceneManager.Instance.isShiYongX = true;
                SceneManager.Instance.OriOuBuLevel = 2;
                Hero.level = 5;
                Play.UI.OpenUI(EnumUIType.PanelFailure);
                play.Do("click PanelFailure.OnClickRepeat");
                // Repeat writes OriOuBuLevel back over the level 5 the hero reached, giving 2, and
                // returns to the hero screen.
                Assert.Equal(2, (int)Hero.level);
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectAoteman));
                Assert.Empty(play.Exceptions);
            }
        }

        /// <summary>
        /// 3 × 300 + 10 = 910 seconds holds three whole periods, so 10 + 3 = 13. 100 × 300 seconds
        /// would add 100 points, but the result is capped at 20.
        /// </summary>
        [Theory]
        [InlineData(3 * RegenSeconds + 10, 13)]
        [InlineData(100 * RegenSeconds, MaxStamina)]
        public void StaminaRegainsOnePointPerRegenTimeWhileClosedUpToTheCap(int secondsPassed, int expected)
        {
            using (Play first = Boot())
            {
                // A fresh boot starts at the cap; the prefs below overwrite the saved value before
                // the restart reads it.
                Assert.Equal(MaxStamina, EnargyManager.self.CurEnargy);
                // 10 points left, the regeneration timer started secondsPassed ago.
                PlayerPrefs.SetInt("curEnargy", 10);
                // Written with DateTime's default ToString, in the current culture's format.
                PlayerPrefs.SetString("startEnargyTime", DateTime.Now.AddSeconds(-secondsPassed).ToString());
                PlayerPrefs.SetString("beEnaryTime", "1");
                using (Play play = Restart(first))
                {
                    Assert.Equal(expected, EnargyManager.self.CurEnargy);
                }
            }
        }

        [Fact]
        public void BuyingStaminaCostsHundredDiamondsForTwentyPoints()
        {
            using (Play first = Boot())
            {
                Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 100);
                first.Do("click PanelMain.OnClickStart");
                first.Do("click TopCompent.OnClickEnergy");
                Assert.True(Play.Panel<PanelTanChu>(EnumUIType.PanelTanChu).gObjPopUp[2].activeSelf);
                first.Do("click PanelTanChu.OnClickBuyEnergy");
                Assert.Equal(MaxStamina + 20, EnargyManager.self.CurEnargy);
                Assert.Equal(0, Payment.Instance.GetItem(ItemIdEnum.ZuanShi));
                Assert.False(Play.IsOpen(EnumUIType.PanelTanChu));
                using (Play play = Restart(first))
                {
                    Assert.Equal(MaxStamina + 20, EnargyManager.self.CurEnargy);
                }
            }
        }

        [Fact]
        public void SevenDayLoginOpensOverTheMainMenuAndGrantsOneRewardPerCalendarDay()
        {
            using (Play first = Boot())
            {
                // The login panel opens by itself on a fresh boot, over the main menu.
                Assert.True(Play.IsOpen(EnumUIType.PanelSevenLogin));
                first.Do("click PanelSevenLogin.BtnReceive");
                // Day 1 of the prefab's rewards: 2000 coins.
                Assert.Equal(2000, Coins);
                Assert.False(Play.IsOpen(EnumUIType.PanelSevenLogin));
                Assert.True(Play.IsOpen(EnumUIType.PanelMain));
                Assert.Empty(first.Exceptions);
                using (Play play = Restart(first))
                {
                    // testA counts claimed days: 1 after the first claim. The restart on the same
                    // day does not reopen the panel.
                    Assert.Equal(1, PlayerPrefs.GetInt("testA"));
                    Assert.False(Play.IsOpen(EnumUIType.PanelSevenLogin));
                }
            }
        }

        [Fact]
        public void SevenDayLoginOffersTheNextDayAndStartsAgainTheDayAfterTheSeventhClaim()
        {
            using (Play first = Boot())
            {
                // Three days claimed, the last one yesterday: day 4's reward (5000 coins) is offered.
                int yesterday = DateTime.Now.AddDays(-1).DayOfYear;
                // Written in the first run and read by the restart's boot, which then offers day 3
                // + 1 = 4.
                PlayerPrefs.SetInt("testA", 3);
                PlayerPrefs.SetInt("saveGetLoginRewardDay", yesterday);
                using (Play play = Restart(first))
                {
                    play.Do("click PanelSevenLogin.BtnReceive");
                    Assert.Equal(5000, Coins);
                    Assert.Equal(4, PlayerPrefs.GetInt("testA"));
                    // All seven claimed, the last today: nothing; the last yesterday: a new cycle from day 1.
                    PlayerPrefs.SetInt("testA", 7);
                    // The claim at day 4 stored today as the claim day, so with all seven counted
                    // nothing opens.
                    using (Play today = Restart(play))
                    {
                        Assert.False(Play.IsOpen(EnumUIType.PanelSevenLogin));
                        PlayerPrefs.SetInt("saveGetLoginRewardDay", yesterday);
                        using (Play next = Restart(today))
                        {
                            Assert.True(GameManager.Instance.beGetFirstSevenDay);
                            next.Do("click PanelSevenLogin.BtnReceive");
                            // Coins persist across the restarts: 5000 from day 4 plus day 1's 2000
                            // gives 7000, and the count starts again at 1.
                            Assert.Equal(7000, Coins);
                            Assert.Equal(1, PlayerPrefs.GetInt("testA"));
                        }
                    }
                }
            }
        }

        [Fact]
        public void OnlineGiftGrantsTwoHundredCoinsAndCloses()
        {
            using (Play first = Boot())
            {
                // Captured before the tap so its active flag can be checked after the reward
                // closes it.
                Transform page = Play.Panel<PanelMain>(EnumUIType.PanelMain).panelOnline;
                // Tapped by path on the panelOnline page's own button. The 200 coins are saved
                // across the restart below.
                first.Do("tap panelOnline/getRewards");
                Assert.Equal(200, Coins);
                Assert.False(page.gameObject.activeSelf);
                using (Play play = Restart(first))
                {
                    Assert.Equal(200, Coins);
                }
            }
        }

        [Fact]
        public void SaveDataRoundTripsAcrossARestart()
        {
            using (Play first = Boot())
            {
                DataManager data = DataManager.Instance;
                // First start: hero 0 and its first weapon owned, level 1, nothing passed, the no-death tutorial on.
                Assert.True(Hero.isHave);
                Assert.True((bool)Hero.saveWeapons[0].isHave);
                Assert.Equal(1, (int)Hero.level);
                Assert.Equal(new[] { -1, -1, -1 }, data.passChapters);
                Assert.True((bool)data.isNoDead);
                Hero.level = 7;
                Hero.stageI = 2;
                Hero.weaponI = 2;
                Hero.isUse = true;
                Hero.saveWeapons[0].weaponStageI = 3;
                Hero.saveWeapons[1].isTempUse = true;
                Hero.saveWeapons[2].isHave = true;
                Hero.saveWeapons[2].weaponLevel = 4;
                Hero.saveSkills[5].skillLevel = 6;
                data._savePets[0].petLevel = 3;
                data._savePets[0].petStageI = 2;
                data._savePets[0].saveSkills[1].skillLevel = 4;
                data._saveHallows[4].isHave = true;
                data._saveHallows[4].hallowLevel = 5;
                data.passChapters = new[] { 5, 3, 1 };
                data.chapterStars[4] = 3;
                data.receiveBox[2] = true;
                data.controlKind = 2;
                data.isNoDead = false;
                data.isBuyQuanJueSeLiBao = true;
                data.isTeachLevelUp = true;
                data.isPlaySkill2[3] = true;
                // Writes the DataManager fields set above. The diamonds are added after this call,
                // yet the restarted run still finds 123.
                data.SetSaveData();
                Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 123);
                using (Play play = Restart(first))
                {
                    // The old reference belongs to the previous run, so the new DataManager is
                    // fetched before any field is compared.
                    data = DataManager.Instance;
                    Assert.Equal(new[] { 7, 2, 2 }, new[] { (int)Hero.level, (int)Hero.stageI, (int)Hero.weaponI });
                    Assert.True(Hero.isUse);
                    Assert.Equal(3, (int)Hero.saveWeapons[0].weaponStageI);
                    Assert.True((bool)Hero.saveWeapons[1].isTempUse);
                    Assert.True((bool)Hero.saveWeapons[2].isHave);
                    Assert.Equal(4, (int)Hero.saveWeapons[2].weaponLevel);
                    Assert.Equal(6, (int)Hero.saveSkills[5].skillLevel);
                    Assert.Equal(new[] { 3, 2 }, new[] { (int)data._savePets[0].petLevel, (int)data._savePets[0].petStageI });
                    Assert.Equal(4, (int)data._savePets[0].saveSkills[1].skillLevel);
                    Assert.True((bool)data._saveHallows[4].isHave);
                    Assert.Equal(5, (int)data._saveHallows[4].hallowLevel);
                    Assert.Equal(new[] { 5, 3, 1 }, data.passChapters);
                    Assert.Equal(3, data.chapterStars[4]);
                    Assert.True(data.receiveBox[2]);
                    Assert.Equal(2, data.controlKind);
                    Assert.False((bool)data.isNoDead);
                    Assert.True((bool)data.isBuyQuanJueSeLiBao);
                    Assert.True(data.isTeachLevelUp);
                    Assert.True(data.isPlaySkill2[3]);
                    Assert.Equal(123, Payment.Instance.GetItem(ItemIdEnum.ZuanShi));
                    // Not the first run any more: the hero still has a backpack.
                    Assert.True(SingleMono<GameItemManager>.Instance().AddGoodsToPacks(ConstData.RoleNames[0], new Equiptment()));
                    Assert.Empty(play.Exceptions);
                }
            }
        }
    }
}
