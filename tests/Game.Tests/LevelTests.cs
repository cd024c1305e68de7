/*
 * Plays chapter 0 from hero select through the test host and checks the level flow: loading and
 * intro, goals, win rewards, deaths and revives, pause, tutorial, story dialog, music and camera.
 * StartLevel boots a Play session, hooks Scenes.Loaded so a test can replace the level goal or
 * edit scene data as each scene loads, then clicks through to the chapter start. Most tests then
 * run 60 frames so the intro ends and the hero exists, and assert on singletons, timeScale and
 * open panels. AddDeathStates must run after the hero exists and before SetDead, so the death clip
 * reaches the revive flow. Land marks the hero as grounded and runs one frame, so the goal check
 * can act.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A chapter played from hero select: loading, intro cutscene, hero, goals, win, death, pause and exit, with the
    /// level data that the game's scenes and prefabs ship (the host's table and src/Resources).
    /// </summary>
    public class LevelTests
    {
        /// <summary>
        /// This is the scene name Scenes.Loaded reports for chapter 0; the story test matches it to
        /// edit the cutscene.
        /// </summary>
        private const string ChapterScene = "Chapter0";

        /// <summary>Boots, claims the day's login reward, goes to chapter select and starts chapter 0: after this the
        /// intro cutscene plays. A test's own goal for the level, and its own scene data, are set as the scenes load.</summary>
        private static Play StartLevel(LevelGoal goal = null, Action<string> data = null)
        {
            Play play = new Play();
            // The handler is assigned, which replaces any earlier one, and it is set before the
            // clicks so it sees the Data and chapter scenes load.
            Scenes.Loaded = name =>
            {
                // Only levelInfors[0], chapter 0's entry, gets the test's goal, and only when the
                // Data scene loads.
                if (name == "Data" && goal != null)
                {
                    UnityEngine.Object.FindObjectOfType<LevelManger>().levelInfors[0].levelGoals = new[] { goal };
                }
                if (data != null)
                {
                    data(name);
                }
            };
            // The clicks follow the screens in order: daily reward, main menu, hero select,
            // chapter select.
            play.Do("click PanelSevenLogin.BtnReceive");
            play.Do("click PanelMain.OnClickStart");
            play.Do("click PanelSelectAoteman.OnClickStart");
            play.Do("click PanelSelectChapter.OnClickStart");
            // The caller owns the returned session and disposes it through its using block.
            return play;
        }

        /// <summary>The hero's animator controller is missing: its death and revive states get their behaviours.</summary>
        private static void AddDeathStates()
        {
            // Behaviours are attached by state name on the hero's animator, so Player.Instance
            // must already exist.
            Player.Instance.animator.AddStateBehaviour("Dead2", new AnimatorPlayerDead());
            Player.Instance.animator.AddStateBehaviour("WillDead", new AnimatorPlayerWillDead());
            Player.Instance.animator.AddStateBehaviour("Relive", new AnimatorPlayerRelive());
        }

        /// <summary>The stand-in's physics has no ground: the hero is put on it for the next frame's goal check.</summary>
        private static void Land(Play play)
        {
            // Marking the hero as grounded lets the next frame's goal check act.
            Player.Instance.isGround = true;
            play.Frames(1);
        }

        [Fact]
        public void LoadGameLevel_PlaysTheIntroThenSpawnsTheHeroAndOpensGamePanel()
        {
            using (Play play = StartLevel())
            {
                // Straight after StartLevel the state is already GameRun while the intro plays,
                // the hero is not yet spawned and the game panel is still closed.
                Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
                Assert.True(Play.IsOpen(EnumUIType.PanelPassCG));
                Assert.NotNull(LevelManger.Instance.cinemaMgrPlaying);
                Assert.Null(Player.Instance);
                Assert.False(Play.IsOpen(EnumUIType.GamePanel));

                play.Frames(60);
                string output = play.Output.ToString();
                // LastIndexOf takes the last time the loading panel opened, so the order checked
                // is final loading, then intro, then game panel.
                Assert.True(output.LastIndexOf("panel opened: PanelLoading") < output.IndexOf("panel opened: PanelPassCG"));
                Assert.True(output.IndexOf("panel opened: PanelPassCG") < output.IndexOf("panel opened: GamePanel"));
                Assert.False(Play.IsOpen(EnumUIType.PanelLoading));
                Assert.False(Play.IsOpen(EnumUIType.PanelPassCG));
                Assert.Null(LevelManger.Instance.cinemaMgrPlaying);
                // At the birth point (falling: the ground is missing).
                Assert.Equal(0, Player.Instance.transform.position.x);
                Assert.Equal(5, Player.Instance.transform.position.z);
                Assert.Equal(19, EnargyManager.self.CurEnargy);
            }
        }

        [Theory]
        [InlineData(ChapterGoalType.TimeLimit, GameState.Failed)]
        [InlineData(ChapterGoalType.HpHave, GameState.Failed)]
        [InlineData(ChapterGoalType.EnemyWaveMutiple, GameState.GameRun)]
        [InlineData(ChapterGoalType.PetNoDead, GameState.Win)]
        public void LevelGoals_BrokenGoalFailsKeptGoalWinsAndNoWaveYetIsNoWin(ChapterGoalType type, GameState expected)
        {
            // 1 s allowed; half HP to keep; no wave to kill, but none was made yet; no pet to lose.
            using (Play play = StartLevel(new LevelGoal { chapterGoalType = type, limitTm = 1, hpSurplus = 0.5f }))
            {
                // After 60 frames the hero exists; for HpHave alone, HP then drops to 30% of base,
                // which is under the 50% that hpSurplus asks to keep.
                play.Frames(60);
                if (type == ChapterGoalType.HpHave)
                {
                    Player.Instance.curHp = Player.Instance.HpBase * 0.3f;
                }
                // The extra frames let the one-second TimeLimit run out before the state is read.
                play.Frames(45);
                Land(play);
                Assert.Equal(expected, GameManager.Instance.gamestate);
                // The failure panel is open exactly when the expected state is Failed.
                Assert.Equal(expected == GameState.Failed, Play.IsOpen(EnumUIType.PanelFailure));
                if (type == ChapterGoalType.EnemyWaveMutiple)
                {
                    // The blank enemies that the missing hero prefab's enemy references got leave the list, as dead
                    // enemies do: none is left, but no wave was made yet. Then EnemyCreat marks the first wave made.
                    foreach (Enemy enemy in LevelManger.Instance.LevelEnemys.ToArray())
                    {
                        LevelManger.Instance.RemoveEnemyInList(enemy);
                    }
                    // With no enemies left but no wave made yet, the level must not count as won.
                    Land(play);
                    Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
                    // Once isWaveCreate is set, an empty enemy list meets the goal on the next
                    // check.
                    LevelManger.Instance.isWaveCreate = true;
                    Land(play);
                    Assert.Equal(GameState.Win, GameManager.Instance.gamestate);
                }
            }
        }

        [Fact]
        public void Win_FirstClearRaisesProgressGrantsRewardsAndContinueGoesToHeroSelect()
        {
            using (Play play = StartLevel())
            {
                play.Frames(60);
                int coins = Payment.Instance.GetItem(ItemIdEnum.JinBi);
                // -1 means no chapter has been passed yet, so this clear is the first one.
                Assert.Equal(-1, DataManager.Instance.savePassChapterI);
                // Ten enemies die: the level's goal.
                for (int i = 0; i < 10; i++)
                {
                    // Each call counts one ChuShou kill, and ten reach the level's goal.
                    LevelManger.Instance.SetEnemyComboNum(EnemyType.ChuShou);
                }
                Land(play);
                Assert.Equal(GameState.Win, GameManager.Instance.gamestate);
                // 300 frames give the win sequence time to end on the success panel.
                play.Frames(300);
                Assert.True(Play.IsOpen(EnumUIType.PanelSuccess));
                Assert.False(Play.IsOpen(EnumUIType.GamePanel));
                Assert.Equal(0, DataManager.Instance.savePassChapterI);
                // Kill and no-death stars, not the combo one.
                Assert.Equal(2, DataManager.Instance.chapterStars[0]);
                // Chapter 0's first-clear drop: 500 to 749 coins, always.
                Assert.InRange(Payment.Instance.GetItem(ItemIdEnum.JinBi) - coins, 500, 749);

                play.Do("click PanelSuccess.OnClickContinue");
                Assert.Equal(GameState.ChooseRole, GameManager.Instance.gamestate);
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectAoteman));
                Assert.False(Play.IsOpen(EnumUIType.PanelSuccess));
                int won = Payment.Instance.GetItem(ItemIdEnum.JinBi);
                // Restart boots from the save, so matching progress and coins show the win was
                // saved, not only held in memory.
                play.Restart();
                Assert.Equal(0, DataManager.Instance.savePassChapterI);
                Assert.Equal(won, Payment.Instance.GetItem(ItemIdEnum.JinBi));
            }
        }

        [Fact]
        public void Death_FreeReviveOnceThenDiamondsByStepsThenFailureAndRepeatGoesToHeroSelect()
        {
            using (Play play = StartLevel())
            {
                play.Frames(60);
                AddDeathStates();
                // 1000 diamonds covers the five revives, which cost 0 + 100 + 200 + 300 + 300 =
                // 900.
                Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 1000);
                // The first revive is free, the price then rises by 100 per death and stays at 300
                // from the fourth paid one.
                foreach (int price in new[] { 0, 100, 200, 300, 300 })
                {
                    // A lethal hit; the death clip ends in WillDead, which starts the revive screen.
                    Player.Instance.SetDead(true);
                    play.Frames(90);
                    if (price > 0)
                    {
                        // Past the first death the "get stronger" upgrade panel comes first.
                        Assert.True(Play.IsOpen(EnumUIType.PanelAotemanUpdate2));
                        play.Do("click PanelOfUpdate.OnClickBack");
                    }
                    Assert.True(Play.Panel<GamePanel>(EnumUIType.GamePanel).tfRevive.gameObject.activeSelf);
                    int diamonds = Payment.Instance.GetItem(ItemIdEnum.ZuanShi);
                    play.Do("click GamePanel.OnClickRevive");
                    // The revive takes exactly that step's price from the diamonds.
                    Assert.Equal(diamonds - price, Payment.Instance.GetItem(ItemIdEnum.ZuanShi));
                    Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
                    Assert.False(Player.Instance.isDead);
                }
                // Any death clears the no-death flag, even when the hero is revived.
                Assert.False(DataManager.Instance.isNoDead);

                // A sixth death with no revive click: after closing the upgrade panel, nothing
                // else is done.
                Player.Instance.SetDead(true);
                play.Frames(90);
                play.Do("click PanelOfUpdate.OnClickBack");
                // No revive: the ten-second countdown runs out.
                play.Frames(300);
                Assert.Equal(GameState.Failed, GameManager.Instance.gamestate);
                Assert.True(Play.IsOpen(EnumUIType.PanelFailure));
                Assert.False(Play.IsOpen(EnumUIType.GamePanel));

                // A trial hero (not owned) goes back to level 1.
                DataManager.Instance._savePlayers[0].isHave = false;
                DataManager.Instance._savePlayers[0].level = 5;
                play.Do("click PanelFailure.OnClickRepeat");
                Assert.Equal(1, (int)DataManager.Instance._savePlayers[0].level);
                Assert.Equal(GameState.ChooseRole, GameManager.Instance.gamestate);
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectAoteman));
                Assert.False(Play.IsOpen(EnumUIType.PanelFailure));
            }
        }

        [Fact]
        public void Pause_StopsTimeCountsPausesAndExitGoesToHeroSelectWithTrialRollback()
        {
            using (Play play = StartLevel())
            {
                play.Frames(60);
                play.Do("click GamePanel.OnClickPause");
                // Pausing sets timeScale to 0, and the level's used time then holds still over 30
                // frames.
                Assert.Equal(0, Time.timeScale);
                float used = LevelManger.Instance.curLevelUsedTm;
                play.Frames(30);
                Assert.Equal(used, LevelManger.Instance.curLevelUsedTm);
                // Paused twice (a second tap) needs two resumes.
                play.Do("click GamePanel.OnClickPause");
                play.Do("click GamePanel.OnClickPauseContinue");
                Assert.Equal(0, Time.timeScale);
                play.Do("click GamePanel.OnClickPauseContinue");
                Assert.Equal(1, Time.timeScale);
                // Once resumed, the level's used time moves past the value held during the pause.
                Assert.True(LevelManger.Instance.curLevelUsedTm > used);

                // A trial of a higher level: the scene keeps the hero's own level to restore.
                SceneManager.Instance.isShiYongX = true;
                SceneManager.Instance.OriOuBuLevel = 1;
                DataManager.Instance._savePlayers[0].level = 5;
                play.Do("click GamePanel.OnClickPause");
                play.Do("click GamePanel.OnClickPauseExit");
                play.Do("click GamePanel.OnClickExitSure");
                // Exiting while paused sets timeScale back to 1, so hero select does not run
                // frozen.
                Assert.Equal(1, Time.timeScale);
                // The trial level 5 rolls back to the kept level 1.
                Assert.Equal(1, (int)DataManager.Instance._savePlayers[0].level);
                Assert.Equal(GameState.ChooseRole, GameManager.Instance.gamestate);
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectAoteman));
                Assert.False(Play.IsOpen(EnumUIType.GamePanel));
            }
        }

        [Fact]
        public void Tutorial_FirstDeathTeachesTheFreeReviveAndEndsWithIt()
        {
            using (Play play = StartLevel())
            {
                play.Frames(60);
                AddDeathStates();
                // This first death in a fresh game starts the tutorial, which freezes time and
                // shows the localized free-revive text on the revive button.
                Player.Instance.SetDead(true);
                play.Frames(90);
                Assert.True(Play.Panel<PanelTutorial>(EnumUIType.PanelTutorial).isTeaching);
                Assert.Equal(0, Time.timeScale);
                Assert.Equal(LocalizationManager.GetInstance.GetValue("FreeRevive"), Play.Panel<GamePanel>(EnumUIType.GamePanel).textRevive.text);

                // The free revive both ends the tutorial and sets time running again.
                play.Do("click GamePanel.OnClickRevive");
                Assert.False(Play.IsOpen(EnumUIType.PanelTutorial));
                Assert.Equal(1, Time.timeScale);
                Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
            }
        }

        [Fact]
        public void Story_StartDialogPausesUntilSkippedAndSkippingTheIntroStartsTheLevel()
        {
            // The test's own scene data: a two-line dialog of StoryDialogMgr at the start of chapter 0 (Awake sized the
            // flags to it), and an intro long enough to skip.
            using (Play play = StartLevel(null, name =>
            {
                if (name == "Data")
                {
                    // One dialog with two lines, bound to chapter 0's start.
                    StoryDialogMgr.self.storyDialog = new[] { new StroyDialog { chapterI = 0, dialogPath = DialogPath.Path_ChapterStart,
                        dialogList = new[] { new DialogDetails { dialogTx = "one", delaytime = 60 }, new DialogDetails { dialogTx = "two", delaytime = 60 } } } };
                    // The shown-flags array holds one entry, one per dialog, matching the single
                    // dialog set above.
                    StoryDialogMgr.beShowDialogFlag = new int[1];
                }
                if (name == ChapterScene)
                {
                    // A 60-length cutscene gives the intro enough time for the skip button to act.
                    UnityEngine.Object.FindObjectOfType<SceneManager>().transform.Find("CinemaMgr/cutscene").GetComponent<CinemaDirector.Cutscene>().Duration = 60;
                }
            }))
            {
                Assert.True(Play.IsOpen(EnumUIType.PanelPassCG));
                // Skipping the intro opens the game panel and spawns the hero at once, without
                // waiting for frames.
                play.Do("click PanelPassCG.OnClickPassCG");
                Assert.True(Play.IsOpen(EnumUIType.GamePanel));
                Assert.NotNull(Player.Instance);

                PanelJuqing dialog = Play.Panel<PanelJuqing>(EnumUIType.PanelJuqing);
                Assert.Equal("one", dialog.textDialog.text);
                // The dialog freezes time until it is skipped.
                Assert.Equal(0, Time.timeScale);
                play.Do("click PanelJuqing.OnClickNext");
                Assert.Equal("two", dialog.textDialog.text);
                // Skip closes the dialog from its second line, sets time running again and moves
                // on to the mode panel.
                play.Do("click PanelJuqing.OnClickSkip");
                Assert.False(Play.IsOpen(EnumUIType.PanelJuqing));
                Assert.Equal(1, Time.timeScale);
                Assert.True(Play.IsOpen(EnumUIType.PanelChangeMode));
                // Once shown, the dialog is not offered again for chapter 0's start.
                Assert.Null(StoryDialogMgr.self.beShowDialog(0, DialogPath.Path_ChapterStart));
            }
        }

        [Fact]
        public void Sound_IntroMusicThenLevelMusicStopsOnDeathAndHeroSelectMusicAfterExit()
        {
            using (Play play = StartLevel())
            {
                AudioSource bg = SoundManager.self.bgAS;
                // During the intro, the background source plays the cutscene manager's clip.
                Assert.Equal(UnityEngine.Object.FindObjectOfType<CinemaMgr>().bgAC, bg.clip);
                Assert.True(bg.isPlaying);
                play.Frames(60);
                // The level's own fight music.
                Assert.Equal(LevelManger.Instance.levelInfors[0].level_bgfight, bg.clip);
                Assert.True(bg.isPlaying);
                AddDeathStates();
                Player.Instance.SetDead(true);
                play.Frames(90);
                // Death stops the music, and a revive starts it again.
                Assert.False(bg.isPlaying);
                play.Do("click GamePanel.OnClickRevive");
                Assert.True(bg.isPlaying);
                play.Do("click GamePanel.OnClickPause");
                // Exit is confirmed from the pause menu directly, and hero select's music then
                // plays.
                play.Do("click GamePanel.OnClickExitSure");
                Assert.Equal(SoundManager.self.bg_miracal, bg.clip);
                Assert.True(bg.isPlaying);
            }
        }

        [Fact]
        public void Camera_FollowsTheHeroAtItsOffsetsAndAShakeDiesDown()
        {
            using (Play play = StartLevel())
            {
                play.Frames(60);
                CameraManager camera = CameraManager.Instance;
                // The camera follows the hero at +10 in x and +1 in z.
                Assert.Equal(Player.Instance.transform.position.x + 10, camera.transform.position.x);
                Assert.Equal(Player.Instance.transform.position.z + 1, camera.transform.position.z);

                // An attack shakes the screen sideways: 1, then -1, 0, and down by half each swing.
                camera.CameraShake(CameraShakeType.HorizontalShark, 1, 0.5f, 0.2f, 0.1f);
                float high = 0;
                float low = 0;
                for (int i = 0; i < 90; i++)
                {
                    play.Frames(1);
                    // The main camera's local z is tracked frame by frame to catch the highest and
                    // lowest points of the swing.
                    high = Math.Max(high, camera.MainCamera.transform.localPosition.z);
                    low = Math.Min(low, camera.MainCamera.transform.localPosition.z);
                }
                // Checked to three decimal places: the swing reaches +1 and -1.
                Assert.Equal(1, high, 3);
                Assert.Equal(-1, low, 3);
                // After 90 frames the shake has died down and the camera is back at its local
                // origin.
                Assert.Equal(Vector3.zero, camera.MainCamera.transform.localPosition);
            }
        }
    }
}
