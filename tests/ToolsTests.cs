/*
 * Exercises small UI, event and visual-effect components one at a time. Each test builds a
 * component with its fields set, then lets frames or seconds pass or sends events directly, and
 * asserts on active flags, transforms, scroll values, counters or the log. Checks on movement use
 * tolerances, since angles and positions depend on elapsed time. The last two tests flip inspector
 * booleans on developer tools and read back their effects in PlayerPrefs, a written file, the log
 * and the managers' state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsTests : Play
{
    /// <summary>
    /// Creates count GameObjects named Item0, Item1 and so on, used as titles and animation frames.
    /// </summary>
    static List<GameObject> Objects(int count)
    {
        var list = new List<GameObject>();
        for (int i = 0; i < count; i++) list.Add(new GameObject("Item" + i));
        return list;
    }

    [Fact]
    public void BottonBarIconsShowTheTitleForTheScrollbarsThird()
    {
        List<GameObject> titles = Objects(3);
        Scrollbar bar = Make<Scrollbar>();
        Make<BottonBarIcons>(b => { b.scrollbar = bar; b.titles = titles; });
        // Right after creation the middle title shows; a value of 0.9 falls in the scrollbar's
        // last third, so the next frame shows only the third.
        Assert.Equal(new[] { false, true, false }, titles.ConvertAll(t => t.activeSelf));

        bar.value = 0.9f;
        Frames();
        Assert.Equal(new[] { false, false, true }, titles.ConvertAll(t => t.activeSelf));
    }

    [Fact]
    public void ScrollPositionSliderAndScrollRectFollowEachOther()
    {
        ScrollRect scroll = Make<ScrollRect>(s => { s.verticalScrollbar = Make<Scrollbar>(); s.horizontalScrollbar = Make<Scrollbar>(); });
        // With setPos and vertical, pos 0.3 goes to both the vertical position and its scrollbar,
        // and horizontal stays at 0.
        SetScrollPosition setter = Make<SetScrollPosition>(s => { s.scroll = scroll; s.pos = 0.3f; s.vertical = true; s.setPos = true; });
        Frames();
        Assert.Equal(0.3f, scroll.verticalNormalizedPosition);
        Assert.Equal(0.3f, scroll.verticalScrollbar.value);
        Assert.Equal(0f, scroll.horizontalNormalizedPosition);

        Slider slider = Make<Slider>(s => s.value = 0.2f);
        SliderAsScrollbar sync = Make<SliderAsScrollbar>(s => { s.slider = slider; s.scrollRect = scroll; });
        // The vertical sync inverts the slider: 0.2 gives a position of 1 − 0.2 = 0.8. In
        // horizontal mode the position copies straight across, 0.6 to 0.6.
        sync.ChangeScrollPos();
        Assert.Equal(0.8f, scroll.verticalNormalizedPosition, 4);
        sync.orient = SliderAsScrollbar.orientations.Horizontal;
        scroll.horizontalNormalizedPosition = 0.6f;
        sync.ChangeSliderPos();
        Assert.Equal(0.6f, slider.value);
    }

    [Fact]
    public void CustomAnchorFollowsItsReferencesPositionAndSize()
    {
        RectTransform reference = new GameObject("Reference", typeof(RectTransform)).GetComponent<RectTransform>();
        reference.position = new Vector3(3, 4, 0);
        reference.sizeDelta = new Vector2(100, 50);
        // The anchor takes the reference's position and width × widthFactor, 100 × 0.5 = 50. The
        // height ends at 20, which is heightFactor 2 times the 10 the own rect started with, not a
        // multiple of the reference's height of 50.
        CustomAnchor anchor = Make<CustomAnchor>(a => { a.positionReference = a.widthReference = reference; a.widthFactor = 0.5f; a.heightFactor = 2f; a.GetComponent<RectTransform>().sizeDelta = new Vector2(10, 10); }, typeof(RectTransform));
        RectTransform own = anchor.GetComponent<RectTransform>();
        Frames(3);

        Assert.Equal(reference.position, own.position);
        Assert.Equal(50f, own.sizeDelta.x);
        Assert.Equal(20f, own.sizeDelta.y);
    }

    [Fact]
    public void EnableSyncAndMagicEventFollowTheirObjectsLifeCycle()
    {
        GameObject target = Inactive("Target");
        var calls = new List<string>();
        // The inactive target is activated as soon as the syncing object exists and deactivated
        // when that object is disabled.
        GameObject go = Make<EnableSync>(e => e.target = target, typeof(MagicEvent)).gameObject;
        Assert.True(target.activeSelf);

        // The listeners record lifecycle order: Awake and Enable on creation, Start after a frame,
        // Disable on deactivation.
        MagicEvent magic = Make<MagicEvent>(m =>
        {
            m.OnAwakeThis.AddListener(() => calls.Add("Awake"));
            m.OnEnableThis.AddListener(() => calls.Add("Enable"));
            m.OnStartThis.AddListener(() => calls.Add("Start"));
            m.OnDisableThis.AddListener(() => calls.Add("Disable"));
        });
        Frames();
        magic.gameObject.SetActive(false);
        go.SetActive(false);
        Assert.False(target.activeSelf);
        Assert.Equal(new[] { "Awake", "Enable", "Start", "Disable" }, calls);
    }

    [Fact]
    public void CollisionEventFiresOnEveryHitWithoutAFilterAndOnTaggedHitsWithOne()
    {
        // Both components get a collision and a trigger from each collider. The unfiltered one
        // counts both hits at 1 each, the Player-filtered one only the player at 10, so each
        // counter ends at 2 + 10 = 12.
        int collisions = 0, triggers = 0;
        CollisionEvent any = Make<CollisionEvent>(c => { c.OnCollisionEnterThis.AddListener(() => collisions++); c.OnTriggerEnterThis.AddListener(() => triggers++); });
        CollisionEvent filtered = Make<CollisionEvent>(c => { c.tagFilter = "Player"; c.OnCollisionEnterThis.AddListener(() => collisions += 10); c.OnTriggerEnterThis.AddListener(() => triggers += 10); });
        Collider ball = new GameObject("Ball", typeof(Collider)).GetComponent<Collider>();
        Collider player = new GameObject("Player", typeof(Collider)).GetComponent<Collider>();
        player.tag = "Player";

        foreach (CollisionEvent target in new[] { any, filtered })
            foreach (Collider other in new[] { ball, player })
            {
                target.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = other });
                target.gameObject.SendMessage("OnTriggerEnter", other);
            }

        Assert.Equal(12, collisions);
        Assert.Equal(12, triggers);
    }

    [Fact]
    public void DragRotationSpinsByItselfAndADragTurnsIt()
    {
        // After one second of spinning on its own, yaw is expected at 360 − 2 × 1.01 × 10 = 339.8
        // degrees, within one decimal.
        DragRotation drag = Make<DragRotation>(d => d.transform.position = new Vector3(0, 2, 0), typeof(Camera));
        Seconds(1f);
        Assert.Equal(360f - 2 * 1.01f * 10, drag.transform.eulerAngles.y, 1);

        // OnDown holds the rotation through ten frames, a drag with the mouse at x = 100 turns it,
        // and after OnUp the spin resumes.
        drag.OnDown();
        Quaternion held = drag.transform.rotation;
        Frames(10);
        Assert.Equal(held, drag.transform.rotation);
        EngineHost.mousePosition = new Vector3(100, 0, 0);
        drag.OnDrag();
        Assert.NotEqual(held, drag.transform.rotation);
        drag.OnUp();
        held = drag.transform.rotation;
        Frames();
        Assert.NotEqual(held, drag.transform.rotation);
    }

    [Fact]
    public void AudienceAnimShowsItsFramesInTurn()
    {
        List<GameObject> frames = Objects(2);
        frames.ForEach(f => f.SetActive(false));
        // With time 0.5 the first frame shows at once, the second after 0.5 s, and the first again
        // after another 0.5 s.
        Make<AudienceAnim>(a => { a.frames = frames; a.time = 0.5f; });
        Frames();
        Assert.Equal(new[] { true, false }, frames.ConvertAll(f => f.activeSelf));
        Seconds(0.5f);
        Assert.Equal(new[] { false, true }, frames.ConvertAll(f => f.activeSelf));
        Seconds(0.5f);
        Assert.Equal(new[] { true, false }, frames.ConvertAll(f => f.activeSelf));
    }

    [Fact]
    public void EffectsGoOnceTheirParticlesOrChildrenAreGone()
    {
        // Each effect survives while its particles play or its child exists. Stopping particles
        // destroys the plain one and only deactivates the OnlyDeactivate one, and destroying the
        // child removes the parent; Unity's bool conversion reads destroyed objects as false.
        CFX_AutoDestructShuriken destroyed = Make<CFX_AutoDestructShuriken>();
        CFX_AutoDestructShuriken pooled = Make<CFX_AutoDestructShuriken>(c => c.OnlyDeactivate = true);
        CFX_AutodestructWhenNoChildren parent = Make<CFX_AutodestructWhenNoChildren>();
        GameObject child = new GameObject("Child");
        child.transform.SetParent(parent.transform);
        Seconds(1f);
        Assert.True(destroyed && pooled.gameObject.activeSelf && parent);

        destroyed.GetComponent<ParticleSystem>().Stop();
        pooled.GetComponent<ParticleSystem>().Stop();
        UnityEngine.Object.Destroy(child);
        Seconds(1f);
        Assert.False(destroyed);
        Assert.False(pooled.gameObject.activeSelf);
        Assert.False(parent);
    }

    [Fact]
    public void RotatorsTurnAtTheirSpeedInDegreesPerSecond()
    {
        // A rotation of 45 on y gives 45 degrees after one second, and the sample Rotate reaches
        // 90. The orbit camera starts 10 units out on −z and turns 30 degrees about the centre: z
        // = −10 cos 30° ≈ −8.66, distance still 10.
        CFX_AutoRotate auto = Make<CFX_AutoRotate>(r => r.rotation = new Vector3(0, 45, 0));
        DynamicShadowProjector.Sample.Rotate sample = Make<DynamicShadowProjector.Sample.Rotate>();
        Transform center = new GameObject("Center").transform;
        CFX_Demo_RotateCamera orbit = Make<CFX_Demo_RotateCamera>(c => { c.rotationCenter = center; c.transform.position = new Vector3(0, 0, -10); });
        Seconds(1f);

        Assert.Equal(45f, auto.transform.eulerAngles.y, 1);
        Assert.Equal(90f, sample.transform.eulerAngles.y, 1);
        Assert.Equal(-10f * (float)Math.Cos(Math.PI / 6), orbit.transform.position.z, 2);
        Assert.Equal(10f, orbit.transform.position.magnitude, 2);
    }

    [Fact]
    public void RandomDirectionsStayWithinTheirRangesAndTranslateMoves()
    {
        // The random direction keeps pitch at 0 with yaw in 0 to 360; the translator with gravity
        // moves along +z, not sideways, and falls below 0 on y.
        CFX_Demo_RandomDir dir = Make<CFX_Demo_RandomDir>();
        CFX_Demo_RandomDirectionTranslate mover = Make<CFX_Demo_RandomDirectionTranslate>(m => m.gravity = true);
        Seconds(1f);

        Assert.Equal(0f, dir.transform.eulerAngles.x);
        Assert.InRange(dir.transform.eulerAngles.y, 0f, 360f);
        Assert.True(mover.transform.position.z > 0f);
        Assert.Equal(0f, mover.transform.position.x);
        Assert.True(mover.transform.position.y < 0f);
    }

    [Fact]
    public void ShurikenThreadFixHoldsEmissionForOneFrameThenPlays()
    {
        // Enabling the inactive holder turns emission off on the stopped child system at once;
        // after one frame emission is on again and the system plays.
        GameObject fx = Inactive("Fx", typeof(CFX_ShurikenThreadFix));
        ParticleSystem particles = new GameObject("Particles", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        particles.Stop();
        particles.transform.SetParent(fx.transform);
        fx.SetActive(true);
        Assert.False(particles.enableEmission);

        Frames();
        Assert.True(particles.enableEmission && particles.isPlaying);
    }

    [Fact]
    public void IsSameOrSubclassOfTellsAComponentsType()
    {
        Button button = Make<Button>();

        // A null component yields false rather than throwing.
        Assert.True(button.IsSameOrSubclassOf<Selectable>());
        Assert.False(button.IsSameOrSubclassOf<Text>());
        Assert.False(((Component)null).IsSameOrSubclassOf<Button>());
    }

    [Fact]
    public void DeveloperTogglesDeletePrefsCaptureTheScreenAndGrantBoostersAndGloryPoints()
    {
        // RateValue is stored so that its deletion by DeletePPs can be observed.
        PlayerPrefs.SetInt("RateValue", 1);
        string shot = Path.Combine(Application.persistentDataPath, "shot");
        Make<DeletePPs>(d => d.delete = true);
        Make<CaptureScreenshot>(c => { c.captureName = shot; c.capture = true; });
        SlotManager slot = Make<SlotManager>(s => { s.slotId = "Slot0"; s.GetComponent<ClockManager>().clockName = "Slot0"; }, typeof(ClockManager));
        GloryRewardManager glory = Make<GloryRewardManager>(g => { g.boosterPack = GuiManager.GetBoosterPackById("epic"); g.GetComponent<ClockManager>().clockName = "Glory"; }, typeof(ClockManager));
        Frames();
        // The hack components are created only after a frame, once the slot and glory managers
        // exist; one puts the rare pack into Slot0, the other adds 4 glory points.
        Make<HackGetBooster>(h => { h.booster = GuiManager.GetBoosterPackById("rare"); h.getBooster = true; });
        Make<HackGetGloryPoints>(h => { h.gloryPoints = 4; h.getPoints = true; });
        Frames(2);

        Assert.False(PlayerPrefs.HasKey("RateValue"));
        Assert.True(Logged("All PPs Deleted"));
        // A PNG stores its width big-endian in bytes 16 to 19; the test compares the low two bytes
        // with the screen width.
        byte[] png = File.ReadAllBytes(shot + ".png");
        Assert.Equal(Screen.width, png[18] << 8 | png[19]);
        Assert.Equal("rare", slot.boosterPackInfoId);
        Assert.Equal(4, glory.gloryPoints);
    }

    [Fact]
    public void ClockManagerAndSentencesReaderInspectorTogglesLogAndChange()
    {
        int restarts = 0;
        // Just started with hours 1, the clock logs 59mins remaining and 01:00:00 total, its
        // notified state logs False, and restartTime raises OnRestart once.
        ClockManager clock = Make<ClockManager>(c => { c.clockName = "Tool"; c.hours = 1; });
        clock.OnRestart += () => restarts++;
        SentencesReader reader = Make<SentencesReader>(r => { r.idPhrase = 3; r.idLanguage = 2; });
        Frames();
        clock.getCurrentTime = clock.getTotalTime = clock.getStartedTime = clock.getNotifiedState = clock.restartTime = true;
        // The dictionary test logs phrase 3 in language 2 as Iniciando..., and the language change
        // leaves Translation(3) returning it.
        reader.testDictionary = reader.testModifyLanguage = true;
        Frames();

        Assert.True(Logged("59mins"));
        Assert.True(Logged("01:00:00"));
        Assert.True(Logged("False"));
        Assert.Equal(1, restarts);
        Assert.True(Logged("Translation: Iniciando..."));
        Assert.Equal("Iniciando...", reader.Translation(3));
    }
}
