/*
 * Checks purchases, video rewards and analytics against the GMGSDK answers set with
 * TestOnlySetAnswers. It reads diamonds through Payment and traces calls by the log lines GMGSDK
 * leaves. Each test opens screens with host commands, triggers a charge, video or server push, and
 * asserts what was granted and what stayed the same when the answer was unpaid or unwatched. It
 * also checks what survives a Restart on the same save folder. Before any answers are set, charges
 * come back unpaid and videos unwatched, as the first attempt in several tests shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        private static int Diamonds
        {
            get { return Payment.Instance.GetItem(ItemIdEnum.ZuanShi); }
        }

        /// <summary>The video tips shown under a panel now (each lasts 0.6 s, so it is read before frames run).</summary>
        private static string[] Tips(Component panel)
        {
            // Passing true includes inactive children, so a tip already hidden still counts.
            return panel.GetComponentsInChildren<VideoTip>(true).Select(t => t.textContent.text).ToArray();
        }

        [Fact]
        public void ShopPackIsGrantedOnlyOnAPaidAnswerOnceAndSaved()
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickStart");
                play.Do("click TopCompent.OnClickShop");
                Assert.True(Play.IsOpen(EnumUIType.PanelShop));
                // The page shown before hero select was the day's login reward over the main menu.
                Assert.Contains("Log: GMGSDK.SendPageLog(False, 角色界面, 商城按钮, PanelSevenLogin)", play.Log);
                // The diamond page; its 165-diamond pack has charge id 4 in the pay table.
                play.Do("click PanelShop.OnClickMenu 1");
                play.Do("tap ZuanShi165/btnBuy");
                // Without answers the charge is sent but not paid: no diamonds, the paying flag
                // cleared, and no reward panel.
                Assert.Contains("Log: GMGSDK.DoCharge(4, True, 1, 8)", play.Log);
                Assert.Equal(0, Diamonds);
                Assert.False(DataManager.Instance.isPaying);
                Assert.False(Play.IsOpen(EnumUIType.PanelGetNew));

                GMGSDK.GMGSDK.TestOnlySetAnswers(true, false);
                // Answered as paid, the same tap grants exactly the 165 diamonds, once.
                play.Do("tap ZuanShi165/btnBuy");
                Assert.Equal(165, Diamonds);
                Assert.False(DataManager.Instance.isPaying);
                Assert.True(Play.IsOpen(EnumUIType.PanelGetNew));

                // Restart writes PlayerPrefs and boots again on the same folder, so 165 here shows
                // that the grant was saved.
                play.Restart();
                Assert.Equal(165, Diamonds);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void PendingChargeBlocksEscapeAndTheCallbackReleasesIt()
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickStart");
                play.Do("click TopCompent.OnClickShop");
                // The stand-in answers a charge at once, so a charge still pending is its flag set as StartBuyItem sets it.
                DataManager.Instance.isPaying = true;
                // Escape while a charge is pending must leave the shop open.
                play.Do("key Escape");
                Assert.True(Play.IsOpen(EnumUIType.PanelShop));
                // The unpaid callback clears the flag.
                play.Do("tap JinBi20000/btnBuy");
                play.Do("key Escape");
                Assert.False(Play.IsOpen(EnumUIType.PanelShop));
                // The log shows the tap really sent a charge, so the shop closed because the flag
                // cleared.
                Assert.Contains("Log: GMGSDK.DoCharge(1, True, 2, 8)", play.Log);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ShortfallPopupChargesTheDiamondPackAndSpendsOnlyWhenPaid(bool secondPopup)
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickStart");
                int energy = EnargyManager.self.CurEnargy;
                // Server data: with the second popup on, the pack is offered first; off, it is charged at once.
                DataManager.Instance.isShowSecondPopup = secondPopup;
                // Unpaid first, then paid, in one run, so diamonds are still 0 when the paid pass
                // starts.
                foreach (bool paid in new[] { false, true })
                {
                    // 100 diamonds buy 20 energy; short of all 100, the 165 pack is charged, then spent if paid.
                    GMGSDK.GMGSDK.TestOnlySetAnswers(paid, false);
                    play.Do("click TopCompent.OnClickEnergy");
                    play.Do("click PanelTanChu.OnClickBuyEnergy");
                    if (secondPopup)
                    {
                        Assert.True(Play.IsOpen(EnumUIType.PanelTanChu));
                        play.Do("click PanelTanChu.OnClickBuy");
                    }
                    Assert.False(Play.IsOpen(EnumUIType.PanelTanChu));
                    // Paid: 0 + 165 - 100 = 65 diamonds and energy up 20. Unpaid: nothing is
                    // charged or spent.
                    Assert.Equal(paid ? 65 : 0, Diamonds);
                    Assert.Equal(paid ? energy + 20 : energy, EnargyManager.self.CurEnargy);
                    Assert.False(DataManager.Instance.isPaying);
                }
                int path = (int)PanelType.PanelSelectAoteman;
                // Each pass sends one DoCharge whether paid or not, but the consume log appears
                // once, for the pass that spent the 100.
                Assert.Equal(2, play.Log.Count(l => l == "Log: GMGSDK.DoCharge(4, True, 1, " + path + ")"));
                Assert.Single(play.Log, "Log: GMGSDK.SendConsumeLog(True, 100, 1, 3, " + path + ")");
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void HeroIsOwnedAndSavedOnlyAfterAPaidCharge()
        {
            using (Play play = new Play())
            {
                // A hero not owned yet (the save holds one hero entry).
                DataManager.Instance._savePlayers[0].isHave = false;
                // Saving right away puts the unowned flag into PlayerPrefs, which the
                // Player0IsHave check below reads.
                DataManager.Instance.SetSaveData();
                play.Do("click PanelMain.OnClickStart");
                play.Do("click PanelSelectAoteman.OnClickStart");
                // Starting with an unowned hero first asks to buy it.
                Assert.True(Play.IsOpen(EnumUIType.PanelIsBuy));

                play.Do("click PanelIsBuy.OnclickBuy");
                Assert.Contains("Log: GMGSDK.DoCharge(7, True, " + (int)ItemIdEnum.LYX + ", " + (int)PanelType.PanelSelectAoteman + ")", play.Log);
                // An unpaid answer leaves both the in-memory flag and the saved Player0IsHave at
                // 0, and the confirmation stays open.
                Assert.False(DataManager.Instance._savePlayers[0].isHave);
                Assert.Equal(0, PlayerPrefs.GetInt("Player0IsHave"));
                Assert.True(Play.IsOpen(EnumUIType.PanelIsBuy));
                play.Do("click PanelIsBuy.OnclickCancel");

                // The buy button charges at once without the confirmation.
                GMGSDK.GMGSDK.TestOnlySetAnswers(true, false);
                play.Do("click PanelSelectAoteman.OnclickBuy");
                Assert.True(DataManager.Instance._savePlayers[0].isHave);
                Assert.Equal(1, PlayerPrefs.GetInt("Player0IsHave"));
                // A paid answer saves ownership and a level of 1 for the hero.
                Assert.Equal(1, PlayerPrefs.GetInt("Player0Level"));
                Assert.False(Play.IsOpen(EnumUIType.PanelIsBuy));
                Assert.True(Play.IsOpen(EnumUIType.PanelGetNew));
                Assert.False(DataManager.Instance.isPaying);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void AppointVideoPaysOnlyWhenWatchedWithinTheDailyCapWhichANewDayResets()
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickStart");
                PanelSelectAoteman panel = Play.Panel<PanelSelectAoteman>(EnumUIType.PanelSelectAoteman);
                // The daily cap is an inspector value of the DataManager scene root.
                DataManager.Instance.appointVideoCntConfig = 1;

                // No answers are set, so the video fails, a Video error tip shows and nothing is
                // given.
                panel.onClickAppoint();
                Assert.Equal(new[] { "Video error" }, Tips(panel));
                Assert.Equal(0, Diamonds);
                // Frames run here so the error tip is gone before later tips are read.
                play.Frames(30);

                GMGSDK.GMGSDK.TestOnlySetAnswers(false, true);
                panel.onClickAppoint();
                Assert.Equal(20, Diamonds);
                Assert.True(Play.IsOpen(EnumUIType.PanelGetNew));
                // With a cap of 1, this second watched call is refused.
                panel.onClickAppoint();
                Assert.Equal(new[] { "No more videos today" }, Tips(panel));
                Assert.Equal(20, Diamonds);
                // Only the failed call and the paid call log ShowAdAndVideo, so the refused call
                // is stopped before any video is asked for.
                Assert.Equal(2, play.Log.Count(l => l == "Log: GMGSDK.ShowAdAndVideo(-2)"));

                play.Restart();
                // A restart on the same day keeps the count of 1.
                Assert.Equal(1, DataManager.Instance.curAppointPanelShowCnt);
                // DayOfYear % 365 + 1 always differs from today: day 10 gives 11, day 365 gives 1,
                // day 366 gives 2. Saving it makes the next start see a new day and reset the
                // count.
                PlayerPrefs.SetInt("saveLastPayDayOfYear", DateTime.Now.DayOfYear % 365 + 1);
                play.Restart();
                Assert.Equal(0, DataManager.Instance.curAppointPanelShowCnt);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void ShopVideoItemGivesCoinsOnlyWhenWatched()
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickStart");
                play.Do("click TopCompent.OnClickShop");
                PanelShop shop = Play.Panel<PanelShop>(EnumUIType.PanelShop);
                ShopItem item = shop.transform.Find("Gold/Grid/VideoJinBi").GetComponent<ShopItem>();

                // Unwatched, so an error tip shows and no JinBi is given.
                item.OnClickBuy();
                Assert.Contains("Video error", Tips(shop));
                Assert.Equal(0, Payment.Instance.GetItem(ItemIdEnum.JinBi));
                GMGSDK.GMGSDK.TestOnlySetAnswers(false, true);
                item.OnClickBuy();
                Assert.Equal(2000, Payment.Instance.GetItem(ItemIdEnum.JinBi));
                // The watch count is saved to PlayerPrefs at once.
                Assert.Equal(1, PlayerPrefs.GetInt("curShopJinBiVideoCnt"));
            }
        }

        [Fact]
        public void ServerPushedRewardsAreAddedAndSaved()
        {
            using (Play play = new Play())
            {
                List<GRewardItem> items = new List<GRewardItem>
                {
                    new GRewardItem { type = GRewardType.ItemForUse, itemId = (int)ItemIdEnum.ZuanShi, count = 50 },
                    new GRewardItem { type = GRewardType.Idiomatic, itemId = (int)ItemIdEnum.Sword0_2, count = 1 },
                    new GRewardItem { type = GRewardType.Gift, itemId = 0, count = 3 },
                };
                // The callback is called directly, and the Restart below checks that its effects
                // were saved and not only held in memory.
                new SDKCallbackImpl().OnGotServerData("push", items);
                play.Restart();
                Assert.Equal(50, Diamonds);
                // The Gift count of 3 shows up as the stage of the first hero's first weapon.
                Assert.Equal(3, (int)DataManager.Instance._savePlayers[0].saveWeapons[0].weaponStageI);
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void EmptyCrossPromotionShowsNothing()
        {
            using (Play play = new Play())
            {
                Assert.Contains("Log: 内推游戏为空", play.Log);
                // A promotion button as the chapter page's prefab holds it.
                GameObject button = new GameObject("PromotionBtn");
                // The button is checked right after AddComponent, so with nothing to promote it
                // must hide itself during setup and send no promotion log.
                button.AddComponent<PromotionBtn>();
                Assert.False(button.activeSelf);
                Assert.DoesNotContain(play.Log, l => l.Contains("SendGamePromotionLog"));
                Assert.Empty(play.Exceptions);
            }
        }

        [Fact]
        public void AnalyticsLogPageFlowAndGameOver()
        {
            using (Play play = new Play())
            {
                play.Do("click PanelMain.OnClickStart");
                // The main menu is the page before the day's login reward over it.
                Assert.Contains("Log: GMGSDK.SendPageLog(False, 开始界面, 开始游戏, PanelMain)", play.Log);
                play.Do("click PanelSelectAoteman.OnClickStart");
                // The failure screen as the revive countdown opens it.
                Play.UI.OpenUI(EnumUIType.PanelFailure);
                play.Frames(5);
                // Five frames with the failure panel open must produce exactly one game-over log,
                // with False and zeros as its first arguments.
                Assert.Single(play.Log, l => l.StartsWith("Log: GMGSDK.SendGameOverLog(False, 0, 0, 0, "));
            }
        }

        [Fact]
        public void NewRoleAndGiftPanelsOnlyRunTheCallersActions()
        {
            using (Play play = new Play())
            {
                int sure = 0, cancel = 0;
                Play.UI.OpenUI(EnumUIType.PanelNewRoleBuyPanel);
                PanelNewRoleBuyPanel role = Play.Panel<PanelNewRoleBuyPanel>(EnumUIType.PanelNewRoleBuyPanel);
                // The counters record which caller action ran: buy on the role panel runs sure
                // once, and Escape on the gift panel runs cancel once.
                role.Init(0, () => sure++, () => cancel++);
                play.Frames(1);
                // The click goes straight to the button's listener with no event data.
                role.btnBuy.GetComponent<EventTriggerListener>().OnPointerClick(null);
                Play.UI.OpenUI(EnumUIType.PanelNewSecondGiftPanel);
                Play.Panel<PanelNewSecondGiftPanel>(EnumUIType.PanelNewSecondGiftPanel).Init(0, () => sure++, () => cancel++);
                play.Do("key Escape");
                Assert.Equal(new[] { 1, 1 }, new[] { sure, cancel });
                Assert.False(Play.IsOpen(EnumUIType.PanelNewRoleBuyPanel) || Play.IsOpen(EnumUIType.PanelNewSecondGiftPanel));
                // Neither panel charges by itself; each only runs the actions passed to Init.
                Assert.DoesNotContain(play.Log, l => l.Contains("DoCharge"));
                Assert.Empty(play.Exceptions);
            }
        }
    }
}
