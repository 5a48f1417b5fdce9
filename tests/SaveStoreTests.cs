/*
 * Checks that coin changes are saved and announced: each addition fires OnChangeCoins once, and
 * after EngineHost.Reset 200 still reads back from the save file and GuiManager.
 */
using UnityEngine;
using Xunit;

public class SaveStoreTests : Play
{
    [Fact]
    public void CoinsAddedThroughGuiManagerAreSavedAndAnnounced()
    {
        int changes = 0;
        GuiManager.EventHandler count = () => changes++;
        GuiManager.OnChangeCoins += count;
        GuiManager.coins += 150;
        GuiManager.coins += 50;
        GuiManager.OnChangeCoins -= count;

        EngineHost.Reset();

        Assert.Equal(2, changes);
        Assert.Equal(200, SerializationManager.ReadFileInt("coins"));
        Assert.Equal(200, GuiManager.coins);
    }
}
