/*
 * Checks that the content loaded from Resources reaches GuiManager's static lists, with references
 * stored as asset paths resolving to the very same objects. It also checks that the phrase table
 * answers in English and Spanish.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ContentTests : Play
{
    [Fact]
    public void ContentLoadsThroughGuiManagerWithItsReferencesJoined()
    {
        Assert.Equal(2, GuiManager.items.Count);
        Assert.Equal(8, GuiManager.cards.Count);
        Assert.Equal(2, GuiManager.skins.Count);
        Assert.Equal(new[] { "NoobTournament", "RookieTournament", "ChampionTournament" }, GuiManager.stages.Select(s => s.id));
        Assert.Equal(3, GuiManager.boosterPacks.Count);

        // The first item is the selected boxer and is unlocked. Its four cards point back to it
        // and all appear in the card list, and a random unlocked card of each rarity must be owned
        // by it.
        ItemInfo first = GuiManager.GetSelectedBoxer();
        Assert.Same(GuiManager.items[0], first);
        Assert.True(first.unlocked);
        Assert.False(GuiManager.items[1].unlocked);
        Assert.Contains(GuiManager.skins, s => s == first.skin);
        Assert.Equal(new[] { CardInfo.cardTypes.LEFT, CardInfo.cardTypes.RIGHT, CardInfo.cardTypes.COMBO, CardInfo.cardTypes.DODGE }, first.cards.Select(c => c.cardType));
        Assert.All(first.cards, c => Assert.Same(first, c.itemOwner));
        Assert.All(first.cards, c => Assert.Contains(c, GuiManager.cards));
        Assert.Same(GuiManager.items[1], GuiManager.stages[1].unlockedItems[0]);
        Assert.NotNull(GuiManager.GetBoosterPackById("epic").icon);
        foreach (CardInfo.Rarities rarity in new[] { CardInfo.Rarities.Common, CardInfo.Rarities.Rare, CardInfo.Rarities.Epic })
            Assert.Same(first, GuiManager.GetRandomUnlockedCardByRarity(rarity).itemOwner);
    }

    [Fact]
    public void SentencesReaderGivesAPhraseInEnglishAndInSpanish()
    {
        SentencesReader reader = Make<SentencesReader>();
        Frames();

        Assert.True(reader.dictLoaded);
        // Language 1 is English and 2 is Spanish; phrase 3 exists in both.
        Assert.Equal("Starting...", reader.Translation(3, 1));
        Assert.Equal("Iniciando...", reader.Translation(3, 2));
    }
}
