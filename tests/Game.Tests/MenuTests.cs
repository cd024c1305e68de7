/*
 * Drives the menu screens through the Play harness, with a new session in each test. The tests act
 * through named clicks, taps, typed text, the Escape key and frame steps, then check which panels
 * are open with Play.IsOpen and the UI manager's PanelAction stack. Several tests call
 * play.Restart to check that a chosen layout or added items outlast the session. Several end by
 * asserting that play.Exceptions stayed empty. One test also scans the src folder two levels above
 * this file for every literal localization key.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Main menu, the back key, settings, texts, top bar, popups and the GM switches.</summary>
    public class MenuTests
    {
        /// <summary>
        /// Each main-menu entry is tried in turn, and the start button comes last because, as the
        /// final asserts show, it closes PanelMain.
        /// </summary>
        [Fact]
        public void MainMenuButtonsOpenTheirScreens()
        {
            using (Play play = new Play())
            {
                PanelMain main = Play.Panel<PanelMain>(EnumUIType.PanelMain);
                play.Do("click PanelMain.OnClickSetting");
                Assert.True(Play.IsOpen(EnumUIType.PanelGameSetting));
                play.Do("click PanelGameSetting.BtnBack");
                Assert.False(Play.IsOpen(EnumUIType.PanelGameSetting));

                // The code page is checked through the activeSelf of PanelMain's panelCode rather
                // than through Play.IsOpen.
                play.Do("click PanelMain.OnClickConvert");
                Assert.True(main.panelCode.gameObject.activeSelf);
                // The email entry opens no screen, so the check is the SDK call as it appears in
                // play.Log.
                play.Do("click PanelMain.OnClickEmail");
                Assert.Contains("Log: GMGSDK.showMailDialog()", play.Log);
                // The word after the method name is passed as its bool argument, and it sets
                // whether btnShowButton is shown.
                play.Do("click PanelMain.OnClickShowButton true");
                Assert.True(main.btnShowButton.gameObject.activeSelf);
                play.Do("click PanelMain.OnClickShowButton false");
                Assert.False(main.btnShowButton.gameObject.activeSelf);

                play.Do("click PanelMain.OnClickStart");
                Assert.False(Play.IsOpen(EnumUIType.PanelMain));
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectAoteman));
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void AGiftCodeTypedOnTheCodePageIsSentAndItsRefusalShowsTheCodeErrorText()
        {
            using (Play play = new Play())
            {
                PanelMain main = Play.Panel<PanelMain>(EnumUIType.PanelMain);
                play.Do("click PanelMain.OnClickConvert");
                // The word after "type" names the input field and the rest is the text typed into
                // it.
                play.Do("type cdkeyInput GIFT2026");
                play.Do("tap sure");
                // The SDK stand-in refuses every code.
                Assert.Contains("Log: GMGSDK.getCDKey(GIFT2026)", play.Log);
                // On a refused code the code page closes and the activity box shows the CodeError
                // text, which reads "Invalid code" in English.
                Assert.False(main.panelCode.gameObject.activeSelf);
                Assert.True(main.activityRect.gameObject.activeSelf);
                Assert.Equal("Invalid code", main.activityText.text);

                // An empty field is sent as it is.
                play.Do("click PanelMain.OnClickConvert");
                play.Do("type cdkeyInput");
                play.Do("tap sure");
                // The log entry has nothing between the parentheses, so no default code replaces
                // the empty field.
                Assert.Contains("Log: GMGSDK.getCDKey()", play.Log);

                // An accepted code's answer: five chapters unlocked.
                new SDKCallbackImpl().onGotCDKey("{\"status\":1,\"data\":[\"3_1_5\"]}");
                // The JSON answer goes straight to the SDK callback without any SDK call, and the
                // reward panel it opens is read through its first Item.
                Item reward = Play.Panel<PanelGetNew>(EnumUIType.PanelGetNew).itemFa.GetComponentInChildren<Item>();
                Assert.Equal("Unlock 5 chapters", reward.textNum.text);
                Assert.Empty(play.Exceptions);
            }
        }

        /// <summary>
        /// Escape walks back one screen at a time, and a quit is requested only when Escape is
        /// pressed on the main menu itself, as Engine.QuitRequested shows.
        /// </summary>
        [Fact]
        public void EscapeGoesBackOneScreenAndQuitsFromTheMainMenu()
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickStart");
                play.Do("key Escape");
                Assert.False(Play.IsOpen(EnumUIType.PanelSelectAoteman));
                Assert.True(Play.IsOpen(EnumUIType.PanelMain));

                play.Do("click PanelMain.OnClickSetting");
                play.Do("key Escape");
                Assert.False(Play.IsOpen(EnumUIType.PanelGameSetting));
                Assert.True(Play.IsOpen(EnumUIType.PanelMain));
                // This is checked before the last Escape, so the quit is known to come from the
                // main menu's own back action and not from the earlier presses.
                Assert.False(Engine.QuitRequested);

                // The main menu's back action is its exit button: Payment.ExitGame quits.
                play.Do("key Escape");
                Assert.True(Engine.QuitRequested);
            }
        }

        [Fact]
        public void BackStackClosesPanelsInReverseOrderAndClosingTwiceIsNoOp()
        {
            using (Play play = new Play())
            {
                // The starting depth is read first, and all later counts are compared with it
                // rather than with zero.
                int depth = Play.UI.PanelAction.Count;
                play.Do("click PanelMain.OnClickSetting");
                // PanelGongGao is opened directly, not by a click, yet it still joins the back
                // stack, as the count of depth + 2 shows.
                Play.UI.OpenUI(EnumUIType.PanelGongGao);
                Assert.Equal(depth + 2, Play.UI.PanelAction.Count);

                play.Do("key Escape");
                Assert.False(Play.IsOpen(EnumUIType.PanelGongGao));
                Assert.True(Play.IsOpen(EnumUIType.PanelGameSetting));
                play.Do("key Escape");
                Assert.False(Play.IsOpen(EnumUIType.PanelGameSetting));
                Assert.True(Play.IsOpen(EnumUIType.PanelMain));
                Assert.Equal(depth, Play.UI.PanelAction.Count);

                // Closing a panel that is already closed leaves the depth unchanged and its UI
                // object null, so a second close does nothing.
                Play.UI.CloseUI(EnumUIType.PanelGameSetting);
                Assert.Equal(depth, Play.UI.PanelAction.Count);
                Assert.Null(Play.UI.GetUIObject(EnumUIType.PanelGameSetting));
                Assert.Empty(play.Exceptions);
            }
        }

        /// <summary>
        /// Each case puts one blocker over the settings screen and checks that Escape leaves
        /// settings open. It then clears every blocker and checks that Escape works again, so the
        /// second press proves the blocker held the first.
        /// </summary>
        [Theory]
        [InlineData("loading")]
        [InlineData("tutorial")]
        [InlineData("paying")]
        [InlineData("stopBack")]
        public void EscapeIsIgnoredWhileLoadingTutorialPayingOrBackStopped(string blocker)
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickSetting");
                // Only the stopBack case creates an object, and it is kept here so it can be
                // deactivated below.
                GameObject stop = null;
                switch (blocker)
                {
                    case "loading":
                        Play.UI.OpenUI(EnumUIType.PanelLoading);
                        break;
                    case "tutorial":
                        Play.UI.OpenUI(EnumUIType.PanelTutorial);
                        break;
                    case "paying":
                        // As Payment.StartBuyItem leaves it until the SDK answers.
                        DataManager.Instance.isPaying = true;
                        break;
                    case "stopBack":
                        stop = new GameObject("StopBack");
                        stop.AddComponent<StopMobileBackEnter>();
                        break;
                }
                play.Do("key Escape");
                Assert.True(Play.IsOpen(EnumUIType.PanelGameSetting));

                // Both closes run in every case, even though at most one panel was opened, because
                // closing a panel that is not open does nothing.
                Play.UI.CloseUI(EnumUIType.PanelLoading);
                Play.UI.CloseUI(EnumUIType.PanelTutorial);
                DataManager.Instance.isPaying = false;
                if (stop != null)
                {
                    // Deactivating the object, without destroying it, is enough to let Escape
                    // through again.
                    stop.SetActive(false);
                }
                play.Do("key Escape");
                Assert.False(Play.IsOpen(EnumUIType.PanelGameSetting));
                Assert.True(Play.IsOpen(EnumUIType.PanelMain));
            }
        }

        [Fact]
        public void SettingsToggleSoundShowHelpAndSaveTheControlLayout()
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickSetting");
                PanelGameSetting setting = Play.Panel<PanelGameSetting>(EnumUIType.PanelGameSetting);
                Assert.True(setting.togForward.isOn);

                // BtnSound flips SoundManager.self.beAllSoundPlay and swaps which of musicOn and
                // musicOff is shown, so two clicks bring sound back on.
                play.Do("click PanelGameSetting.BtnSound");
                Assert.False(SoundManager.self.beAllSoundPlay);
                Assert.True(setting.musicOff.gameObject.activeSelf);
                Assert.False(setting.musicOn.gameObject.activeSelf);
                play.Do("click PanelGameSetting.BtnSound");
                Assert.True(SoundManager.self.beAllSoundPlay);
                Assert.True(setting.musicOn.gameObject.activeSelf);

                // The help and about pages replace panelOption while they are shown, and each
                // confirm button brings it back, as checked after the about page.
                play.Do("click PanelGameSetting.BtnHelp");
                Assert.True(setting.panelHelp.gameObject.activeSelf);
                Assert.False(setting.panelOption.gameObject.activeSelf);
                play.Do("click PanelGameSetting.BtnConfirmHelp");
                play.Do("click PanelGameSetting.BtnAbout");
                Assert.True(setting.panelAbout.gameObject.activeSelf);
                play.Do("click PanelGameSetting.BtnConfirmAbout");
                Assert.True(setting.panelOption.gameObject.activeSelf);
                Assert.False(setting.panelAbout.gameObject.activeSelf);

                // The toggles' group turns the other one off; a tap on the one that is on leaves it on.
                play.Do("tap togCross");
                // The repeated tap checks that a second press does not turn the layout off again
                // before Sure saves it.
                play.Do("tap togCross");
                Assert.False(setting.togForward.isOn);
                play.Do("click PanelGameSetting.OnClickSure");
                Assert.False(Play.IsOpen(EnumUIType.PanelGameSetting));

                // After the restart, controlKind reads 2 and the settings screen opens with
                // togCross on, so the choice was saved and not only held in the toggle.
                play.Restart();
                Assert.Equal(2, DataManager.Instance.controlKind);
                play.Do("click PanelMain.OnClickSetting");
                Assert.True(Play.Panel<PanelGameSetting>(EnumUIType.PanelGameSetting).togCross.isOn);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void ChangeModeSetsTheGamePadsAndSavesTheLayout()
        {
            using (Play play = new Play())
            {
                // The level's GamePanel, as its scene holds it.
                GamePanel game = Engine.CreateSceneObject("GamePanel", null, typeof(GamePanel)).GetComponent<GamePanel>();
                // panelGame is set by hand so that PanelChangeMode switches the pads of this
                // GamePanel, whose controlPad entries are checked below.
                Play.UI.panelGame = game;
                Play.UI.OpenUI(EnumUIType.PanelChangeMode);
                play.Frames(1);
                play.Do("tap togCross");
                play.Do("tap btnSure");
                Assert.False(Play.IsOpen(EnumUIType.PanelChangeMode));
                // With the cross layout chosen the first pad is hidden and the second is shown,
                // and after the restart controlKind reads 2, the same value the settings screen
                // saves.
                Assert.False(game.controlPad[0].activeSelf);
                Assert.True(game.controlPad[1].activeSelf);

                play.Restart();
                Assert.Equal(2, DataManager.Instance.controlKind);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void LocalizationGivesTheEnglishTextOfEveryKeyTheCodeUses()
        {
            using (Play play = new Play())
            {
                // The ID label is PanelMain's mainmenu_ID and reads "ID:" followed by the SDK
                // user's uid.
                Assert.Equal("ID:" + GMGSDK.user.getUid(), Play.Panel<PanelMain>(EnumUIType.PanelMain).mainmenu_ID.text);
                Assert.Equal("Invalid code", LocalizationManager.GetInstance.GetValue("CodeError"));
                // An unknown key gives null, so the IsNullOrEmpty check in the loop catches any
                // key that has no entry.
                Assert.Null(LocalizationManager.GetInstance.GetValue("NoSuchKey"));
                foreach (string file in Directory.GetFiles(SourceFolder(), "*.cs", SearchOption.AllDirectories))
                {
                    // The pattern matches GetValue called with a single string literal, allowing
                    // whitespace around the parentheses, so keys held in variables or built at run
                    // time are not checked. Group 1 is the key without its quotes.
                    foreach (Match key in Regex.Matches(File.ReadAllText(file), "GetValue\\s*\\(\\s*\"([^\"]+)\"\\s*\\)"))
                    {
                        string text = LocalizationManager.GetInstance.GetValue(key.Groups[1].Value);
                        Assert.False(string.IsNullOrEmpty(text), key.Groups[1].Value + " in " + file);
                        Assert.DoesNotContain("\r", text);
                    }
                }
            }
        }

        /// <summary>
        /// CallerFilePath fills self with this file's path at compile time, so the src folder is
        /// found from the source tree whatever the test's working directory is.
        /// </summary>
        private static string SourceFolder([CallerFilePath] string self = "")
        {
            return Path.Combine(Path.GetDirectoryName(self), "..", "..", "src");
        }

        [Fact]
        public void TopBarOpensOnHeroWeaponAndSkillScreensAndShowsTheCounts()
        {
            using (Play play = new Play())
            {
                // The top bar is closed on the main menu and is opened by the hero-select screen.
                Assert.False(Play.IsOpen(EnumUIType.Top));
                play.Do("click PanelMain.OnClickStart");
                TopCompent top = Play.Panel<TopCompent>(EnumUIType.Top);
                // nowType names the page the bar was opened for, and the hero page's value is kept
                // here to compare after each back step.
                string heroPage = top.nowType;
                Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 50);
                Payment.Instance.AddItem(ItemIdEnum.JinBi, 300);
                // The texts are compared with Payment's totals rather than with 50 and 300, so the
                // check holds whatever the totals were before the additions.
                Assert.Equal(Payment.Instance.GetItem(ItemIdEnum.ZuanShi).ToString(), top.diamondTX.text);
                Assert.Equal(Payment.Instance.GetItem(ItemIdEnum.JinBi).ToString(), top.coinsTX.text);
                // Setting CurEnargy to 5 updates the bar's text to "5/20".
                EnargyManager.self.CurEnargy = 5;
                Assert.Equal("5/20", top.enargyTX.text);

                // Each screen opens the bar again with its own page name for the shop logs.
                play.Do("click PanelSelectAoteman.OnClickWeapon");
                Assert.NotEqual(heroPage, Play.Panel<TopCompent>(EnumUIType.Top).nowType);
                // Escape from the weapon screen brings back the hero page's nowType, so the bar is
                // opened again by the screen returned to.
                play.Do("key Escape");
                Assert.Equal(heroPage, Play.Panel<TopCompent>(EnumUIType.Top).nowType);
                play.Do("click PanelSelectAoteman.OnclickSkill");
                Assert.NotEqual(heroPage, Play.Panel<TopCompent>(EnumUIType.Top).nowType);
                play.Do("key Escape");
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectAoteman));
                // The last Escape returns to the main menu and closes the top bar along with the
                // hero screen.
                play.Do("key Escape");
                Assert.True(Play.IsOpen(EnumUIType.PanelMain));
                Assert.False(Play.IsOpen(EnumUIType.Top));
            }
        }

        [Fact]
        public void AnnouncementOpensOverTheMainMenuWhenFlaggedAndBackClosesIt()
        {
            // The flag is set after Host.Scenes.Start but before any frame runs, and then three
            // times Host.Session.SettleFrames frames are stepped so the menus can open.
            using (Play play = new Play(boot: false))
            {
                Host.Scenes.Start();
                // The announcement flag is scene data of DataManager.
                DataManager.Instance.versionNumberPop = true;
                play.Frames(Host.Session.SettleFrames * 3);
                Assert.True(Play.IsOpen(EnumUIType.PanelGongGao));
                Assert.True(Play.IsOpen(EnumUIType.PanelMain));

                // The day's login reward opened over it, and back closes that first.
                play.Do("key Escape");
                // That the login reward was open is seen from Escape closing it while PanelGongGao
                // stays open.
                Assert.False(Play.IsOpen(EnumUIType.PanelSevenLogin));
                Assert.True(Play.IsOpen(EnumUIType.PanelGongGao));
                play.Do("key Escape");
                Assert.False(Play.IsOpen(EnumUIType.PanelGongGao));
                Assert.True(Play.IsOpen(EnumUIType.PanelMain));
                // The two presses close the two popups, and neither reaches the main menu's quit.
                Assert.False(Engine.QuitRequested);
            }
        }

        [Fact]
        public void RewardRevealShowsItsTipThenSureRunsTheActionAndCloses()
        {
            using (Play play = new Play())
            {
                bool done = false;
                Play.UI.OpenUI(EnumUIType.PanelGetNew);
                PanelGetNew getNew = Play.Panel<PanelGetNew>(EnumUIType.PanelGetNew);
                // The lambda records whether the closing action ran, and with these arguments the
                // reveal effect and tip at index 1 are the ones used.
                getNew.Init(1, () => done = true, 1);
                Assert.True(getNew.objEffect[1].activeSelf);
                // 45 frames are stepped so the reveal effect can end before its tip is checked.
                play.Frames(45);
                Assert.False(getNew.objEffect[1].activeSelf);
                Assert.True(getNew.objUpTips[1].activeSelf);
                Assert.False(getNew.objUpTips[0].activeSelf);

                // Escape on the reveal panel acts as Sure does: it runs the action passed to Init
                // and closes the panel.
                play.Do("key Escape");
                Assert.True(done);
                Assert.False(Play.IsOpen(EnumUIType.PanelGetNew));

                // Each answer of PanelLackFragment is tried on a freshly opened panel, and both
                // answers close it.
                Play.UI.OpenUI(EnumUIType.PanelLackFragment);
                play.Do("click PanelLackFragment.OnClickRefuse");
                Assert.False(Play.IsOpen(EnumUIType.PanelLackFragment));
                Play.UI.OpenUI(EnumUIType.PanelLackFragment);
                play.Do("click PanelLackFragment.OnClickAccept");
                Assert.False(Play.IsOpen(EnumUIType.PanelLackFragment));
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void GmSwitchesStayOffSoTheSaveIsKeptAndNothingIsUnlocked()
        {
            using (Play play = new Play())
            {
                Assert.False(InitSet.instance.isClearAll);
                Assert.False(InitSet.instance.isPassAllChapter);
                Assert.False(InitSet.instance.hideEnemyLog);
                // Object here is UnityEngine.Object, and no Test component may be present in the
                // scene.
                Assert.Null(Object.FindObjectOfType(typeof(Test)));
                Payment.Instance.AddItem(ItemIdEnum.JinBi, 123);
                int coins = Payment.Instance.GetItem(ItemIdEnum.JinBi);

                // The coins added before the restart must still be there after it, while the
                // chapter, layout and teaching fields keep their start values of -1, 0 and false.
                play.Restart();
                Assert.Equal(coins, Payment.Instance.GetItem(ItemIdEnum.JinBi));
                Assert.Equal(-1, DataManager.Instance.savePassChapterI);
                Assert.Equal(0, DataManager.Instance.controlKind);
                Assert.False(DataManager.Instance.isTeachLevelUp);
            }
        }
    }
}
