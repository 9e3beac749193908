/*
 * Expects a fresh boot from GameTest to end on the start window at mission 1, with Setting and
 * Collect saves written and no error logged.
 */
using UnityEngine.UI;
using Xunit;

namespace ShopOL.Tests
{
    public class BootTests : GameTest
    {
        [Fact]
        public void BootReachesTheStartWindowShowingTheFirstMission()
        {
            Assert.True(IsOpen(WindowName.Window_Start));
            Assert.Equal("Mission 1", Window<Window_Start>(WindowName.Window_Start).m_MissionText.text);
            Assert.NotNull(SaveFile("Setting"));
            Assert.NotNull(SaveFile("Collect"));
            Assert.DoesNotContain("[Error]", Output.ToString());
        }
    }
}
