/*
 * Checks how the player's rank selects the current stage and how the stage views, skins and the
 * two stage selectors use it. The first test sets GuiManager.rank, builds the views and asserts
 * after one frame. The second starts matches from StageSetter and QuickStageSetter and checks the
 * loaded scene, the round counter and the game mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StageTests : Play
{
    /// <summary>
    /// Returns the stage definition at that index in GuiManager.stages.
    /// </summary>
    static StageInfo Stage(int index) { return GuiManager.stages[index]; }

    [Fact]
    public void TheRankSetsTheCurrentStageWhichTheStageViewsShow()
    {
        // Rank 12 places the player in stage index 1, Rookie Tournament, shows the new-stage panel
        // and unlocks item 1. The view for stage index 2 shows 30+ required, and the current-stage
        // label reads +10.
        GuiManager.rank = 12;
        NewStageSetter newStage = Wired<NewStageSetter>(n => n.items.Add(Make<Image>()));
        StageViewSetter view = Wired<StageViewSetter>(v => { v.stage = Stage(2); v.items = new List<Image> { Make<Image>(), Make<Image>(), Make<Image>() }; });
        Text rank = Make<CurrentStageRankSetter>(null, typeof(Text)).GetComponent<Text>();
        var textures = new List<Texture> { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        StageSkinSetter skin = Make<StageSkinSetter>(s =>
        {
            s.meshAdri = new GameObject("Adri");
            s.meshBruno = new GameObject("Bruno");
            s.matAdri = new Material();
            s.matBruno = new Material();
            s.skins = textures;
        });
        Frames();

        Assert.Equal(1, StageManager.currentStage);
        Assert.True(newStage.newStagePanel.activeSelf);
        Assert.Equal("Rookie Tournament", newStage.stageName.text);
        Assert.True(GuiManager.items[1].unlocked);
        Assert.Equal("30+", view.rankRequired.text);
        // Of stage 2's three item images, the first two are active.
        Assert.Equal(new[] { true, true, false }, view.items.ConvertAll(i => i.gameObject.activeSelf));
        Assert.Equal("+10", rank.text);
        // Stage index 1 selects the Adri mesh and the texture at index 1.
        Assert.True(skin.meshAdri.activeSelf && !skin.meshBruno.activeSelf);
        Assert.Same(textures[1], skin.matAdri.mainTexture);
    }

    [Fact]
    public void StageSetterStartsAChampionshipMatchAndQuickStageSetterAQuickOneOnAnyStage()
    {
        // The round starts at 3, so both loads below can be seen resetting it to 1.
        RoundManager.currentRound = 3;
        StageSetter stage = Wired<StageSetter>();
        Frames();
        Assert.Equal("Noob Tournament", stage.stageName.text);

        // LoadStage loads the stage's scene (its name without spaces), picks a CPU opponent and
        // sets Championship mode.
        stage.LoadStage();
        Frames();
        Assert.Equal("NoobTournament", SceneManager.GetActiveScene().name);
        Assert.NotNull(GuiManager.currentCPU);
        Assert.Equal(1, RoundManager.currentRound);
        Assert.Equal(GuiManager.GameModes.Championship, GuiManager.currentGameMode);

        QuickStageSetter quick = Wired<QuickStageSetter>();
        Frames();
        // Left moves from the starting stage to Champion Tournament, and two presses right go on
        // to Rookie Tournament; starting from there selects QuickRace mode instead of
        // Championship.
        quick.leftButton.onClick.Invoke();
        Assert.Equal("Champion Tournament", quick.stageName.text);
        quick.rightButton.onClick.Invoke();
        quick.rightButton.onClick.Invoke();
        Assert.Equal("Rookie Tournament", quick.stageName.text);
        RoundManager.currentRound = 3;
        quick.stageButton.onClick.Invoke();
        Frames();
        Assert.Equal("RookieTournament", SceneManager.GetActiveScene().name);
        Assert.Equal(1, RoundManager.currentRound);
        Assert.Equal(GuiManager.GameModes.QuickRace, GuiManager.currentGameMode);
    }
}
