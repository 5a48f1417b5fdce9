/*
 * Plays full boxing matches. StartFight boots the game, sets up a championship against the second
 * item and loads NoobTournament, whose builder BuildStage creates the camera, both boxers, HUD,
 * round logic and reward managers and keeps them in static fields. Tests then press keys, set
 * axes, fire animation events and deal damage while advancing simulated time. They check life,
 * energy, animator flags, round messages, rewards and scene changes. RoundManager.OnGetRoundMsg is
 * listened to only while a test needs the announcer's lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DynamicShadowProjector;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FightTests : Play
{
    /// <summary>
    /// Filled by the static BuildStage when the stage scene loads, and reassigned on every
    /// StartFight.
    /// </summary>
    static BoxerController player, cpu;
    static RoundSetter round;
    static RevivalTap revival;
    static EndPanelSetter endPanel;
    static GameObject camera, inputs;
    static Text cpuName, timer;
    static Image cpuLife, playerEnergy;
    static AudioSource announcer;
    readonly List<string> said = new List<string>();

    /// <summary>
    /// Holding the key for exactly one frame makes a single press; the release comes after that
    /// frame.
    /// </summary>
    static void Press(KeyCode key)
    {
        EngineHost.SetKey(key, true);
        Frames();
        EngineHost.SetKey(key, false);
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>A boxer as the stage scene holds it, with its skins and markers under an animated rig.</summary>
    static BoxerController Boxer(string name, float z)
    {
        // The CPU's shadow is later expected to target the object named BoxerSkin, so these names
        // are part of what the stage relies on.
        GameObject rig = new GameObject(name + "Rig", typeof(Animator)), ufc = new GameObject("UFC"), boxer = new GameObject("BoxerModel");
        GameObject ufcSkin = new GameObject("UFCSkin"), boxerSkin = new GameObject("BoxerSkin"), left = new GameObject("Left"), right = new GameObject("Right");
        foreach (GameObject part in new[] { ufc, boxer, left, right }) part.transform.SetParent(rig.transform);
        ufcSkin.transform.SetParent(ufc.transform);
        boxerSkin.transform.SetParent(boxer.transform);
        return Make<BoxerController>(b =>
        {
            b.name = name;
            // Only the boxer named Boxer is tagged Player and played by hand; any other name makes
            // a CPU.
            b.tag = name == "Boxer" ? "Player" : "Untagged";
            b.isCPU = name != "Boxer";
            b.transform.position = new Vector3(0, 0, z);
            rig.transform.SetParent(b.transform, false);
            SkinSetter skin = b.GetComponent<SkinSetter>();
            skin.skin = GuiManager.skins[0];
            skin.models = new List<GameObject> { ufc, boxer };
            skin.subModels1 = new List<GameObject> { ufcSkin };
            skin.subModels2 = new List<GameObject> { boxerSkin };
            AudioBoxer sound = b.GetComponent<AudioBoxer>();
            sound.hit = Clip("hit"); sound.miss = Clip("miss"); sound.block = Clip("block"); sound.hurt = Clip("hurt"); sound.die = Clip("die");
            b.sound = sound;
            FxManager fx = b.GetComponent<FxManager>();
            fx.prefabMove1 = fx.prefabMove2 = fx.prefabMove3 = new GameObject("Hit");
            fx.lefts.Add(left);
            fx.rights.Add(right);
            // The shadow starts inactive; once the fight is up it is expected active and aimed at
            // the chosen skin.
            b.dto = Inactive("Shadow", typeof(DrawTargetObject)).GetComponent<DrawTargetObject>();
        }, typeof(CharacterController), typeof(SkinSetter), typeof(FxManager), typeof(AudioSource), typeof(AudioBoxer));
    }

    static void BuildStage()
    {
        camera = Make<ShakeGO>(s => { s.tag = "MainCamera"; s.duration = 0.3f; s.magnitude = 0.2f; s.transform.position = new Vector3(0, 2, -6); }, typeof(Camera)).gameObject;
        player = Boxer("Boxer", -1f);
        cpu = Boxer("BoxerCPU", 1f);
        announcer = Make<AudioRounds>(a => { a.fight = Clip("fight"); a.round1 = Clip("round1"); a.round2 = Clip("round2"); a.round3 = Clip("round3"); }, typeof(AudioSource)).GetComponent<AudioSource>();
        Wired<RoundMsg>();
        // The clock starts at 40 seconds, the round length the time-out test waits past.
        ClockInGame clock = Make<TimerSetter>(t => t.GetComponent<ClockInGame>().secs = 40, typeof(Text), typeof(ClockInGame)).GetComponent<ClockInGame>();
        timer = clock.GetComponent<Text>();
        GameObject revivalPanel = Inactive("Revival", typeof(Button));
        round = Wired<RoundSetter>(r => { r.player = player; r.cpu = cpu; r.clock = clock; r.playerBalls = Several<Toggle>(2); r.cpuBalls = Several<Toggle>(2); r.revivalPanel = revivalPanel; });
        revival = revivalPanel.AddComponent<RevivalTap>();
        revival.roundSetter = round;
        revival.bar = Make<Image>(i => i.fillAmount = 0f);
        revival.playerPoints.Add(player.gameObject);
        Make<NoStaminaMsg>(n => n.msg = Inactive("NoStamina"));
        foreach (BoxerController boxer in new[] { player, cpu })
        {
            Image life = Make<LifeBar>(l => l.boxer = boxer, typeof(Image)).GetComponent<Image>();
            Image energy = Make<EnergyBar>(e => e.boxer = boxer, typeof(Image)).GetComponent<Image>();
            if (boxer.isCPU) cpuLife = life;
            else playerEnergy = energy;
            // cpuName is overwritten on each pass; the CPU comes second, so it ends as the CPU's
            // name label.
            cpuName = Make<InGameNameSetter>(n => n.isCPU = boxer.isCPU, typeof(Text)).GetComponent<Text>();
        }
        inputs = new GameObject("Inputs");
        Make<HideInStopMode>(h => h.itemsToHide.Add(inputs));
        Make<RewardManager>(r =>
        {
            r.commonPack = r.rarePack = r.epicPack = GuiManager.GetBoosterPackById("common");
            // Rates of 100 and one pack for every rarity make the common pack the drop. The
            // factors are the bases the end test multiplies: 1st place with three stars pays 30
            // experience, 60 coins, 3 hard coins and 6 rank, three times each factor.
            r.commonRate = r.rareRate = r.epicRate = 100;
            r.pxFactor = 10; r.coinsFactor = 20; r.hardCoinsFactor = 1; r.rankFactor = 2;
        });
        Make<GloryRewardManager>(g => { g.boosterPack = GuiManager.GetBoosterPackById("epic"); g.GetComponent<ClockManager>().clockName = "Glory"; }, typeof(ClockManager));
        Make<SlotManager>(s => { s.slotId = "Slot0"; s.GetComponent<ClockManager>().clockName = "Slot0"; }, typeof(ClockManager));
        endPanel = Wired<EndPanelSetter>(e => e.stars = Several<Toggle>(3));
    }

    /// <summary>The boot, then a championship match on the first stage against the second boxer, up to FIGHT.</summary>
    void StartFight()
    {
        Booted(new[] { "admob" }, new[] { "unityAds" }, new[] { "admob" });
        RoundManager.OnGetRoundMsg += said.Add;
        GuiManager.currentCPU = GuiManager.items[1];
        GuiManager.currentGameMode = GuiManager.GameModes.Championship;
        RoundManager.InitCombat();
        EngineHost.RegisterScene("NoobTournament", BuildStage);
        SceneManager.LoadScene("NoobTournament");
        // 2.8 s covers the ROUND 1 and FIGHT announcements. The listener is removed right after,
        // so later messages are caught only where a test adds it again.
        Seconds(2.8f);
        RoundManager.OnGetRoundMsg -= said.Add;
    }

    static Animator Anim(BoxerController boxer) { return boxer.GetComponentInChildren<Animator>(); }

    [Fact]
    public void BoxersFightWithTheirStatsKeysAndEnergyAndTheCpuWalksInToAttack()
    {
        GuiManager.rank = 4;
        StartFight();
        Assert.Equal(GuiManager.items[0].life, player.life);
        // With rank 4, the CPU gets 100 + 4 × 5 = 120 life over its item's value.
        Assert.Equal(GuiManager.items[1].life + 100 + 4 * 5, cpu.life);
        Assert.Equal(GuiManager.items[0].move1.damageBonus + 2, player.move1.damageBonus);
        Assert.Equal("BLUE BOXER", cpuName.text);
        Assert.True(cpu.dto.gameObject.activeSelf);
        Assert.Equal("BoxerSkin", cpu.dto.target.name);

        float z = player.transform.position.z;
        // Holding Vertical at -1 for 0.5 s sets the animator's v to -1. It also moves the player
        // more than 0.5 back in z, away from the CPU at +1.
        EngineHost.SetAxis("Vertical", -1f);
        Seconds(0.5f);
        Assert.Equal(-1f, Anim(player).GetFloat("v"));
        EngineHost.SetAxis("Vertical", 0f);
        Assert.True(player.transform.position.z < z - 0.5f);

        Press(KeyCode.Z);
        Assert.True(Anim(player).GetBool("JabLeft"));
        // After the jab, energy sits between 900 and 905, and the bar shows the exact ratio one
        // frame later.
        Assert.InRange(player.currentEnergy, 900, 905);
        Frames();
        Assert.Equal((float)player.currentEnergy / player.energy, playerEnergy.fillAmount);
        Press(KeyCode.E);
        Assert.True(player.dodgeFront && Anim(player).GetBool("DodgeFront"));
        EngineHost.SetKey(KeyCode.Q, true);
        Frames();
        Assert.True(player.guard);
        // Holding Q raises the guard and sets the second animator layer to full weight.
        Assert.Equal(1f, Anim(player).GetLayerWeight(1));
        EngineHost.SetKey(KeyCode.Q, false);

        int energy = player.currentEnergy;
        // Three idle seconds refill energy and let the CPU walk to within its range and start one
        // of its attacks.
        Seconds(3f);
        Assert.True(player.currentEnergy > energy);
        Assert.True(Vector3.Distance(player.transform.position, cpu.transform.position) <= cpu.range + 0.1f);
        Assert.Contains(new[] { "JabLeft", "JabRight", "Combo1", "HookLeft", "HookRight", "Combo2" }, id => Anim(cpu).GetBool(id));

        player.currentEnergy = 0;
        // With no energy, a punch shows the NoStamina message.
        Press(KeyCode.X);
        Assert.True(GameObject.Find("NoStamina") != null);
        NoErrors();
    }

    [Fact]
    public void AClimaxHitsInRangeGuardLetsFivePercentThroughADodgeAvoidsItAndNoLifeIsAKnockout()
    {
        StartFight();
        AnimEvents events = player.GetComponentInChildren<AnimEvents>();
        Press(KeyCode.Z);
        int bonus = player.move1.damageBonus, life = cpu.currentLife;
        Vector3 view = camera.transform.localPosition;

        // OnClimax is the animation event for the moment a punch lands; the side decides which
        // dodge avoids it.
        events.OnClimax((int)BoxerController.Sides.Left);
        Assert.Equal(life - player.damage - bonus, cpu.currentLife);
        Frames();
        Assert.Equal((float)cpu.currentLife / cpu.life, cpuLife.fillAmount);
        Assert.True(Anim(cpu).GetBool("PunchedLeft"));
        Assert.Equal("hurt", cpu.GetComponent<AudioSource>().clip.name);
        Assert.Equal("hit", player.GetComponent<AudioSource>().clip.name);
        Assert.NotNull(GameObject.Find("Hit(Clone)"));
        Frames();
        // The hit shakes the camera. After DoShake and 0.5 s, longer than the 0.3 s duration, the
        // camera is back in place.
        Assert.NotEqual(view, camera.transform.localPosition);
        ShakeGO.DoShake();
        Seconds(0.5f);
        Assert.Equal(view, camera.transform.localPosition);

        life = cpu.currentLife;
        cpu.guard = true;
        events.OnClimax((int)BoxerController.Sides.Front);
        // Guard lets 5 percent through, rounded by Convert.ToInt32 to the nearest whole number
        // with halves going to even. Damage plus bonus of 40 takes 2, and 50 gives 2.5, which also
        // takes 2.
        Assert.Equal(life - System.Convert.ToInt32((player.damage + bonus) * 0.05f), cpu.currentLife);
        Assert.Equal("block", player.GetComponent<AudioSource>().clip.name);
        cpu.guard = false;

        life = cpu.currentLife;
        // A right dodge avoids a right-side climax entirely.
        cpu.dodgeRight = true;
        events.OnClimax((int)BoxerController.Sides.Right);
        Assert.Equal(life, cpu.currentLife);
        cpu.dodgeRight = false;

        // Five units farther away, the punch is out of range: no damage, and the miss sound plays.
        cpu.transform.position += new Vector3(0, 0, 5);
        events.OnClimax((int)BoxerController.Sides.Front);
        Assert.Equal(life, cpu.currentLife);
        Assert.Equal("miss", player.GetComponent<AudioSource>().clip.name);

        cpu.transform.position -= new Vector3(0, 0, 5);
        // At 1 life the next hit is a knockout, which stops the round.
        cpu.currentLife = 1;
        events.OnClimax((int)BoxerController.Sides.Front);
        Assert.True(Anim(cpu).GetBool("KnockOut"));
        Assert.Equal("die", cpu.GetComponent<AudioSource>().clip.name);
        Assert.True(RoundManager.stop);
    }

    [Fact]
    public void RoundsAreAnnouncedWonByKnockoutOrOnTimeAndTwoWinsEndTheMatch()
    {
        StartFight();
        Assert.Equal(new[] { "ROUND 1", "FIGHT" }, said);
        Assert.Equal("fight", announcer.clip.name);
        Assert.InRange(int.Parse(timer.text), 36, 40);
        Assert.True(inputs.activeSelf);
        // Damage equal to full life knocks the CPU out. The display reads KO, the inputs hide, and
        // the player's first win ball turns on.
        cpu.DoDamage(cpu.life);
        Frames();
        Assert.Equal("KO", GameObject.Find("roundDisplay").GetComponent<Text>().text);
        Assert.False(inputs.activeSelf);
        Assert.Equal(1, RoundManager.playerWins);
        Assert.True(round.playerBalls[0].isOn);

        said.Clear();
        RoundManager.OnGetRoundMsg += said.Add;
        Seconds(5f);
        // Taking 10 damage puts the player behind on life, so when the 40 s clock runs out the CPU
        // wins on time.
        player.DoDamage(10);
        Seconds(40f);
        Assert.Equal(new[] { "ROUND 2", "FIGHT", "TIME OUT" }, said);
        Assert.Equal(1, RoundManager.cpuWins);
        Seconds(5f);
        Assert.Equal("FINAL ROUND", said[3]);
        RoundManager.OnGetRoundMsg -= said.Add;

        cpu.DoDamage(cpu.life);
        Seconds(5f);
        Assert.Equal("YOU WIN", endPanel.result.text);
        // Winning the match after losing a round is expected to place 2nd.
        Assert.Equal("2nd", endPanel.posText.text + endPanel.posOrdinal.text);
    }

    [Fact]
    public void AKnockedOutPlayerCanTapOrWatchAnAdToReviveOrMissIt()
    {
        StartFight();
        // After a knockout the revival panel shows within 1.5 s. Two taps close it and open the
        // rewarded-ad offer.
        player.DoDamage(player.life);
        Seconds(1.5f);
        Assert.True(revival.gameObject.activeSelf);
        revival.GetComponent<Button>().onClick.Invoke();
        revival.GetComponent<Button>().onClick.Invoke();
        Frames(2);
        Assert.False(revival.gameObject.activeSelf);
        Assert.True(round.revivalRewardPanel.activeSelf);

        round.GetRevival();
        Seconds(3f);
        // GetRevival restores 25 life and restarts play.
        Assert.Equal(25, player.currentLife);
        Assert.False(RoundManager.stop);
        var skipped = (System.Delegate)typeof(EasyMobile.Advertising).GetField("RewardedAdSkipped", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Reads the private static RewardedAdSkipped event and expects exactly one RoundSetter
        // among its handlers.
        Assert.Equal(new[] { round }, skipped.GetInvocationList().Select(handler => handler.Target).OfType<RoundSetter>());

        player.DoDamage(player.life);
        Seconds(1.5f);
        // Watching the rewarded ad instead restores full life.
        round.ShowRewardedAd();
        Seconds(3f);
        Assert.Equal(player.life, player.currentLife);

        player.DoDamage(player.life);
        Seconds(1.5f);
        // Letting the revival time run out gives the round to the CPU and leaves
        // RoundManager.revival set.
        revival.EndTime();
        Assert.Equal(1, RoundManager.cpuWins);
        Assert.True(RoundManager.revival);
    }

    [Fact]
    public void TheMatchEndPaysRewardsByGameModeAndTheEndPanelShowsThem()
    {
        StartFight();
        Seconds(2f);
        // Forcing 2 wins and calling SetEnd ends the match without playing the other rounds.
        RoundManager.playerWins = 2;
        round.SetEnd();
        Assert.Equal(new[] { "YOU WIN", "1", "st" }, new[] { endPanel.result, endPanel.posText, endPanel.posOrdinal }.Select(t => t.text));
        Assert.All(endPanel.stars, star => Assert.True(star.isOn));
        Assert.Equal(new[] { 30, 60, 3, 6, 3 }, new[] { GuiManager.playerPx, GuiManager.coins, GuiManager.hardCoins, GuiManager.rank, GloryRewardManager.instance.gloryPoints });
        Assert.Equal("common", SlotManager.slotList[0].boosterPackInfoId);
        Assert.True(endPanel.resourcePack.activeSelf);
        // The Slot0 slot holds the common pack, and the log shows the Rank report and the FirstWin
        // unlock.
        Assert.True(Logged("reports 6 to Rank") && Logged("unlocks FirstWin"));

        RoundManager.cpuWins = 1;
        RoundManager.revival = true;
        round.SetEnd();
        // A round lost plus a revival drops the place to 3rd, and coins grow by 20 + 50 to 130.
        Assert.Equal("3rd", endPanel.posText.text + endPanel.posOrdinal.text);
        Assert.Equal(60 + 20 + 50, GuiManager.coins);

        GuiManager.currentGameMode = GuiManager.GameModes.QuickRace;
        RoundManager.playerWins = 0;
        round.SetEnd();
        Assert.Equal("YOU LOSE", endPanel.result.text);
        // A QuickRace loss leaves coins at 130.
        Assert.Equal(130, GuiManager.coins);

        endPanel.button.onClick.Invoke();
        Frames();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InTheMatchRefillsRestoreEnergyPauseSlowsTimeAndBackMenuLeaves()
    {
        StartFight();
        EnergySetter refill = Wired<EnergySetter>(e => e.player = player, typeof(Button), typeof(Image));
        player.currentEnergy = 0;
        // The refill fills energy to its maximum and leaves the refill count and its label at 0.
        refill.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(player.energy, player.currentEnergy);
        Assert.Equal(0, EnergySetter.energyAmount);
        Assert.True(refill.description.activeSelf);
        Assert.Equal("0", refill.amountLab.text);

        GameObject pause = Make<PauseSetter>(p => p.inputsPanel = inputs).gameObject;
        // Enabling the pause menu sets the time scale to 0.0001 rather than 0 and hides the
        // inputs; disabling it restores 1.
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.False(inputs.activeSelf);
        pause.SetActive(false);
        Assert.Equal(1f, Time.timeScale);

        Time.timeScale = 0.0001f;
        // Leaving from a paused state must reset the time scale to 1 before MainMenu loads;
        // InitCombat then leaves the next combat stopped.
        Make<InGameButtons>().BackMenu();
        Frames();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        RoundManager.InitCombat();
        Assert.True(RoundManager.stop);
    }
}
