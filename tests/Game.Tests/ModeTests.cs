/*
 * Drives four game screens through fresh Play runs, using the host's click, tap and key commands
 * or calling panels directly, then checks panel visibility, transforms and Payment item counts.
 * The draw test shows its buttons toggle the reward and effect objects without changing the JinBi
 * or ZuanShi counts. The boss test swaps Engine.SceneBuilder so a level load is recorded by name
 * instead of built. The carousel test follows card positions after each move, and the sweep test
 * wires the reward cells by hand before tapping.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ModeTests
    {
        [Fact]
        public void DrawButtonsOnlyShowTheRewardAndRestartTheEffect()
        {
            using (Play play = new Play())
            {
                // Main menu start, then the hero-select draw button, is the path that opens
                // PanelDraw; the panel is fetched only after these clicks because Panel returns
                // null while it is closed.
                play.Do("click PanelMain.OnClickStart");
                play.Do("click PanelSelectAoteman.OnclickDraw");
                PanelDraw draw = Play.Panel<PanelDraw>(EnumUIType.PanelDraw);
                // The counts are read after the panel is open, so the equality checks below cover
                // only the draw buttons and not anything granted on the way in.
                int coins = Payment.Instance.GetItem(ItemIdEnum.JinBi);
                int diamonds = Payment.Instance.GetItem(ItemIdEnum.ZuanShi);

                play.Do("click PanelDraw.OnClickDrawLucky");
                Assert.True(draw.tfReward.gameObject.activeSelf);
                play.Do("click PanelDraw.OnClickExit");
                Assert.False(draw.tfReward.gameObject.activeSelf);
                // The effect is switched off by hand so the next assertion shows that OnClickAgain
                // turns it back on, rather than it having stayed active.
                draw.effectDraw.SetActive(false);
                play.Do("click PanelDraw.OnClickAgain");
                Assert.True(draw.tfReward.gameObject.activeSelf);
                Assert.True(draw.effectDraw.activeSelf);
                // No cost and no grant.
                Assert.Equal(coins, Payment.Instance.GetItem(ItemIdEnum.JinBi));
                Assert.Equal(diamonds, Payment.Instance.GetItem(ItemIdEnum.ZuanShi));

                // Close must both remove PanelDraw and leave PanelSelectAoteman open.
                play.Do("click PanelDraw.OnClickClose");
                Assert.False(Play.IsOpen(EnumUIType.PanelDraw));
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectAoteman));
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void BossChallengeCharacterLoadsThatLevel()
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickStart");
                play.Do("click PanelSelectAoteman.OnClickStart");
                // The level scene itself is not built here.
                string loaded = null;
                // SceneBuilder maps a scene name to a builder; this one builds nothing and only
                // records the name, so the assertion below can see which level was requested.
                Engine.SceneBuilder = name => () => loaded = name;
                // Nothing in code opens the panel; its button on the chapter screen would.
                Play.UI.OpenUI(EnumUIType.PanelBossChallenge);
                // One frame runs before the tap so the newly opened panel has been through a
                // frame.
                play.Frames(1);

                // btnCharacter[1] is the second character button, and the assertions expect it to
                // request scene Chapter1.
                DataTests.Tap(Play.Panel<BtnControlBossChallenge>(EnumUIType.PanelBossChallenge).btnCharacter[1].gameObject);
                // The load has to complete within these frames, or loaded is still null when the
                // assertions run.
                play.Frames(150);
                Assert.Equal("Chapter1", loaded);
                Assert.Equal(GameState.GameRun, GameManager.Instance.gamestate);
                Assert.Contains("panel opened: PanelLoading", play.Output.ToString());
                Assert.False(Play.IsOpen(EnumUIType.PanelSelectChapter));
                Assert.True(Play.IsOpen(EnumUIType.PanelBossChallenge));
            }
        }

        [Fact]
        public void ParadiseLostCarouselBringsTheChosenCardToTheCentre()
        {
            using (Play play = new Play())
            {
                // Nothing in code opens the panel; the scene's carousel has five cards.
                Play.UI.OpenUI(EnumUIType.PanelParadiseLost);
                PanelParadiseLost panel = Play.Panel<PanelParadiseLost>(EnumUIType.PanelParadiseLost);
                // Array.Resize keeps existing entries and pads with null, so indices 0 to 4 used
                // below all exist.
                Array.Resize(ref panel.tfPetCard, 5);
                Array.Resize(ref panel.goSelect, 5);
                Array.Resize(ref panel.imgBg, 5);

                // Next: card 3 moves to the centre slot (x 0.1, full size, clear background), card 2 to slot 1.
                play.Do("click PanelParadiseLost.OnClickNext");
                // Positions are compared to three decimal places, so small float drift from the
                // move does not fail the check.
                Assert.Equal(0.1f, panel.tfPetCard[3].position.x, 3);
                Assert.Equal(1f, panel.tfPetCard[3].localScale.x, 3);
                Assert.Equal(-6.4f, panel.tfPetCard[2].position.x, 3);
                // Alpha 0 on the background's CanvasGroup is the clear background of the centred
                // card.
                Assert.Equal(0f, panel.imgBg[3].GetComponent<CanvasGroup>().alpha);
                Assert.True(panel.goSelect[3].activeSelf);
                Assert.False(panel.goSelect[2].activeSelf);

                play.Do("click PanelParadiseLost.OnClickBefore");
                Assert.Equal(0.1f, panel.tfPetCard[2].position.x, 3);

                // Card 4 sits in the outer right slot: two steps bring it to the centre.
                play.Do("click PanelParadiseLost.OnClickCard 4");
                Assert.Equal(0.1f, panel.tfPetCard[4].position.x, 3);
                // Card 1 ends at x 12.4, right of centre, although its index is lower than the
                // centred card 4, so cards leaving the left end come back in on the right.
                Assert.Equal(12.4f, panel.tfPetCard[1].position.x, 3);
                Assert.True(panel.goSelect[4].activeSelf);

                play.Do("click PanelParadiseLost.OnClickBack");
                Assert.False(Play.IsOpen(EnumUIType.PanelParadiseLost));
                Assert.True(Play.IsOpen(EnumUIType.PanelSelectChapter));
            }
        }

        [Fact]
        public void SweepSpendsStaminaAndGivesTheStageRewards()
        {
            using (Play play = new Play())
            {
                // One point of stamina left.
                EnargyManager.self.CurEnargy = 1;
                // PanelSweep sits on the chapter goal panel, which has no class of its own; its reward cells
                // (ten rows of five Items) are scene wiring.
                Play.UI.OpenUI(EnumUIType.PanelChapterGoal);
                PanelSweep sweep = Play.UI.GetUIObject(EnumUIType.PanelChapterGoal).transform.Find("PanelSweep").gameObject.AddComponent<PanelSweep>();
                // cells[c][r] is Item c of Row r; for example, cells[1][3] is Row3/Item1, and each
                // column c becomes one of item1 to item5.
                Item[][] cells = new Item[5][];
                for (int c = 0; c < 5; c++)
                {
                    cells[c] = new Item[10];
                    for (int r = 0; r < 10; r++)
                    {
                        // Find returns null when no child has that path, and this line would then
                        // throw.
                        cells[c][r] = sweep.things.Find("Row" + r + "/Item" + c).gameObject.AddComponent<Item>();
                    }
                }
                sweep.item1 = cells[0]; sweep.item2 = cells[1]; sweep.item3 = cells[2]; sweep.item4 = cells[3]; sweep.item5 = cells[4];
                play.Frames(1);
                int coins = Payment.Instance.GetItem(ItemIdEnum.JinBi);
                int dust = Payment.Instance.GetItem(ItemIdEnum.XingZhiChen);

                // Chapter 0, difficulty 0 produces2 "2,0,250,375,1;5,0,10,15,1;...": coins and star dust always drop.
                DataTests.Tap(sweep.btnSweep.gameObject);
                Assert.Equal(0, EnargyManager.self.CurEnargy);
                // InRange is inclusive, so this admits 250 through 374; 375 from the data row is
                // not expected as a result.
                Assert.InRange(Payment.Instance.GetItem(ItemIdEnum.JinBi) - coins, 250, 374);
                Assert.InRange(Payment.Instance.GetItem(ItemIdEnum.XingZhiChen) - dust, 10, 14);
                // The first cell of the first column shows the same JinBi gain with an x prefix; a
                // gain of 300 shows as x300.
                Assert.Equal("x" + (Payment.Instance.GetItem(ItemIdEnum.JinBi) - coins), sweep.item1[0].textNum.text);
                Assert.True(sweep.sweepSuccess.gameObject.activeSelf);

                // No stamina: the stamina pop-up opens and nothing is given.
                coins = Payment.Instance.GetItem(ItemIdEnum.JinBi);
                DataTests.Tap(sweep.btnSweep.gameObject);
                Assert.True(Play.Panel<PanelTanChu>(EnumUIType.PanelTanChu).gObjPopUp[2].activeSelf);
                Assert.Equal(coins, Payment.Instance.GetItem(ItemIdEnum.JinBi));
                Assert.Equal(0, EnargyManager.self.CurEnargy);
                Assert.Empty(play.Exceptions);
            }
        }
    }
}
