/*
 * Checks the startup order from a Play's output log: the loading panel opens before the main menu
 * and then closes, leaving the main menu open and the game state at Logic.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void BootOpensTheLoadingPanelThenTheMainMenu()
        {
            // The using block disposes the Play when it ends, so every assertion runs before
            // disposal.
            using (Play play = new Play())
            {
                string output = play.Output.ToString();
                Assert.True(output.IndexOf("panel opened: PanelLoading") < output.IndexOf("panel opened: PanelMain"));
                Assert.Contains("panel closed: PanelLoading", output);
                Assert.True(Play.IsOpen(EnumUIType.PanelMain));
                Assert.False(Play.IsOpen(EnumUIType.PanelLoading));
                Assert.Equal(GameState.Logic, GameManager.Instance.gamestate);
            }
        }
    }
}
