using System.Linq;
using UnityEngine;

// the components that only part 004 has
public class StandardAssetsTests : Scene
{
    static Animation Recorder(Component target, out LiveAnimation live)
    {
        var go = new GameObject("Recorder", typeof(Animation));
        go.SetActive(false);
        // One sample every 0.5 s, written to a clip named Walk.
        live = go.AddComponent<LiveAnimation>().Set("target", target).Set("interval", 0.5f).Set("clipOutputName", "Walk");
        go.SetActive(true);
        return go.GetComponent<Animation>();
    }

    [Fact]
    public void LiveAnimation_records_its_target_s_local_position_and_plays_the_clip_when_disabled()
    {
        var target = new GameObject("Target").transform;
        var animation = Recorder(target, out var live);
        target.localPosition = new Vector3(1, 2, 3);
        // Each 0.5 s step takes one sample, stamped 0.5 and then 1, with the position set just
        // before that step.
        Engine.Step(0.5f);
        target.localPosition = new Vector3(4, 5, 6);
        Engine.Step(0.5f);
        // Disabling the recorder finishes the clip and starts playing it.
        live.enabled = false;
        var curves = animation.GetClip("Walk").curves;
        Assert.Equal(new[] { 0.5f, 1f }, curves["localPosition.x"].keys.Select(k => k.time));
        // All x keys come first, then y, then z.
        Assert.Equal(new[] { 1f, 4f, 2f, 5f, 3f, 6f }, new[] { "x", "y", "z" }.SelectMany(a => curves["localPosition." + a].keys.Select(k => k.value)));
        Assert.True(animation.IsPlaying("Walk"));
    }

    [Fact]
    public void LiveAnimation_records_no_target_that_is_no_transform_or_is_destroyed()
    {
        // A Camera is not a Transform, so nothing gets sampled, but the curves still exist, empty.
        var camera = new GameObject("Camera", typeof(Camera)).GetComponent<Camera>();
        var gone = new GameObject("Gone");
        var cameraAnimation = Recorder(camera, out var cameraLive);
        var goneAnimation = Recorder(gone.transform, out var goneLive);
        // The target is destroyed before the first sample is due.
        Object.Destroy(gone);
        Engine.Step(0.5f);
        cameraLive.enabled = goneLive.enabled = false;
        Assert.Empty(cameraAnimation.GetClip("Walk").curves["localPosition.x"].keys);
        Assert.Empty(goneAnimation.GetClip("Walk").curves["localPosition.x"].keys);
    }

    [Fact]
    public void OnCollisionEmitParticlesAtContactPoint_emits_at_the_first_contact_only_when_there_is_one_and_enabled()
    {
        var dust = new GameObject("Dust", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        var emitter = (Behaviour)Add(typeof(OnCollisionEmitParticlesAtContactPoint), "collisionDust", dust, "emissionCount", 7);
        // With no contact points there is nothing to emit.
        emitter.SendMessage("OnCollisionEnter", Hit(new Vector3(), null));
        emitter.SendMessage("OnCollisionEnter", Hit(new Vector3(), null, new Vector3(1, 2, 3), new Vector3(4, 5, 6)));
        emitter.enabled = false;
        // A disabled emitter ignores this hit, so the dust stays at the first contact of the
        // earlier hit with a single burst of 7.
        emitter.SendMessage("OnCollisionEnter", Hit(new Vector3(), null, new Vector3(4, 5, 6)));
        Assert.Equal((new Vector3(1, 2, 3), 7), (dust.transform.position, dust.particleCount));
    }

    [Fact]
    public void RotateSelfOnKey_turns_only_while_its_key_is_held()
    {
        var turner = Add(typeof(RotateSelfOnKey), "key", KeyCode.Space, "rotateSpeed", new Vector3(0, 90, 0));
        // With the key up, a full second at 90°/s leaves forward unchanged.
        Engine.Step(1);
        Near(new Vector3(0, 0, 1), turner.transform.forward);
        Input.Press(KeyCode.Space);
        Engine.Step(0.5f);
        // Two half-second steps with the key held make 90° about y, turning forward from +z to +x.
        Engine.Step(0.5f);
        Input.Release(KeyCode.Space);
        // Once the key is released, further time adds nothing.
        Engine.Step(1);
        Near(new Vector3(1, 0, 0), turner.transform.forward);
    }

    [Fact]
    public void SimpleRotateUtility_turns_in_its_own_space_every_frame()
    {
        var spinner = Add(typeof(SimpleRotateUtility), "speed", new Vector3(0, 90, 0));
        // A world-space turn about y would give (0.707, 0, 0.707). The expected vector appears
        // only when the 45° (90°/s × 0.5 s) turn is about the axis tilted by this roll.
        spinner.transform.Rotate(new Vector3(0, 0, 90));
        Engine.Step(0.5f);
        Near(new Vector3(0, 0.70710677f, 0.70710677f), spinner.transform.forward);
    }

    [Fact]
    public void TransformMimicUtility_takes_its_target_s_position_and_rotation_when_it_has_one()
    {
        var mimic = (TransformMimicUtility)Add(typeof(TransformMimicUtility));
        // A frame without a target must leave the object alone and not throw.
        Engine.Step();
        var target = new GameObject("Target").transform;
        target.position = new Vector3(1, 2, 3);
        target.Rotate(new Vector3(0, 30, 0));
        mimic.target = target;
        Engine.Step();
        Assert.Equal((target.position, target.rotation), (mimic.transform.position, mimic.transform.rotation));
    }

    [Fact]
    public void OnCollisionPlayAnimation_plays_its_target_on_a_collision()
    {
        var door = new GameObject("Door", typeof(Animation)).GetComponent<Animation>();
        Add(typeof(OnCollisionPlayAnimation), "target", door).SendMessage("OnCollisionEnter", Hit(new Vector3(), null));
        Assert.True(door.isPlaying);
    }

    [Fact]
    public void CarHealth_loses_health_to_hits_and_detonates_at_zero()
    {
        GameObject wheels = new GameObject("Wheels"), healthy = new GameObject("Healthy"), burned = new GameObject("Burned");
        burned.SetActive(false);
        var car = (CarHealth)Add(typeof(CarHealth), "resistance", 10f, "sendDamageMessage", true,
            "wheels", wheels, "healthyBody", healthy, "burnedBody", burned);
        var owner = new GameObject("Owner").AddComponent<Catcher>();
        car.transform.parent = owner.transform;
        // The hits name this collider as the one struck, so they count as body hits.
        var body = car.gameObject.AddComponent<Collider>();
        // Damage is the relative speed over the resistance: |(3,4,0)| = 5, and 5 / 10 = 0.5 of
        // health.
        car.SendMessage("OnCollisionEnter", Hit(new Vector3(3, 4, 0), body, new Vector3(0, 0, 2)));
        Assert.Equal(0.5f, car.GetHealth(), 4);
        // Time passes so the next hit is not ignored as a quick repeat.
        Engine.Step(0.2f);
        // A speed of 10 over 10 would take 1, but health stops at 0 and the car detonates.
        car.SendMessage("OnCollisionEnter", Hit(new Vector3(6, 8, 0), body, new Vector3(0, 0, 2)));
        Assert.Equal((true, 0f), (car.IsDead, car.GetHealth()));
        Assert.Equal((false, false, true), (wheels.activeSelf, healthy.activeSelf, burned.activeSelf));
        // The owner gets a damage message only for the first hit; the fatal hit sends detonation
        // instead.
        Assert.Equal(new (string, object)[] { ("OnCarDamage", 0.5f), ("OnCarDetonated", car.gameObject) }, owner.got);
    }

    [Fact]
    public void CarHealth_spares_wheels_and_quick_second_hits_and_takes_triple_in_the_middle_and_wear_in_water()
    {
        var car = (CarHealth)Add(typeof(CarHealth), "resistance", 100f, "hasVulnerabilitySpots", true, "waterSensitivity", 0.1f);
        var body = car.gameObject.AddComponent<Collider>();
        var wheel = new GameObject("Wheel", typeof(WheelCollider)).GetComponent<WheelCollider>();
        // A hit on the wheel collider costs nothing.
        car.SendMessage("OnCollisionEnter", Hit(new Vector3(0, 0, 10), wheel, new Vector3(0, 0, 2)));
        Assert.Equal(1f, car.GetHealth());
        car.SendMessage("OnCollisionEnter", Hit(new Vector3(0, 0, 10), body, new Vector3(0, 0, 2)));
        // An immediate second hit is ignored, leaving 1 − 10/100 = 0.9.
        car.SendMessage("OnCollisionEnter", Hit(new Vector3(0, 0, 10), body, new Vector3(0, 0, 2)));
        Assert.Equal(0.9f, car.GetHealth(), 4);
        Engine.Step(0.2f);
        // A contact nearer the middle takes triple: 3 × 0.1, so 0.9 − 0.3 = 0.6.
        car.SendMessage("OnCollisionEnter", Hit(new Vector3(0, 0, 10), body, new Vector3(0, 0, 0.5f)));
        Assert.Equal(0.6f, car.GetHealth(), 4);
        car.SendMessage("OnBecomeWet");
        // One second wet at 0.1 per second wears 0.1, and the dry second after it costs nothing.
        Engine.Step(1);
        car.SendMessage("OnBecomeDry");
        Engine.Step(1);
        Assert.Equal(0.5f, car.GetHealth(), 4);
    }

    [Fact]
    public void CarWaterDrag_swaps_the_drag_once_when_wet_and_back_once_when_dry()
    {
        var car = Add(typeof(CarWaterDrag), "wetDrag", 3f);
        // This drag, set after wake, is the one restored when the car gets dry.
        car.rigidbody.drag = 0.5f;
        car.SendMessage("OnBecomeWet");
        Assert.Equal(3f, car.rigidbody.drag);
        // A second wet message must not overwrite the stored drag with the wet one.
        car.SendMessage("OnBecomeWet");
        car.SendMessage("OnBecomeDry");
        Assert.Equal(0.5f, car.rigidbody.drag);
        car.rigidbody.drag = 2;
        // Dry while already dry leaves a drag set by other code.
        car.SendMessage("OnBecomeDry");
        Assert.Equal(2f, car.rigidbody.drag);
    }

    [Fact]
    public void MusicSource_sets_every_enabled_source_and_gives_a_disabled_one_its_own_volume_back()
    {
        var first = new GameObject("First");
        first.AddComponent<AudioSource>().volume = 0.7f;
        var music = first.AddComponent<MusicSource>();
        var second = new GameObject("Second");
        second.AddComponent<AudioSource>().playOnAwake = false;
        second.AddComponent<MusicSource>();
        // The shared volume is clamped to 1 and pushed to every enabled source.
        MusicSource.volume = 2;
        Assert.Equal((1f, 1f, 1f), (MusicSource.volume, first.audio.volume, second.audio.volume));
        // Disabling gives the first source back its own 0.7 and keeps it out of later changes.
        music.enabled = false;
        MusicSource.volume = 0.3f;
        Assert.Equal((0.7f, 0.3f), (first.audio.volume, second.audio.volume));
        music.enabled = true;
        // After re-enabling and one frame, the source takes the shared volume again and ignores
        // the listener volume.
        Engine.Step();
        Assert.Equal((0.3f, true, true), (first.audio.volume, first.audio.ignoreListenerVolume, first.audio.isPlaying));
        // The second source has playOnAwake off, so it is never started.
        Assert.Equal((true, false), (second.audio.ignoreListenerVolume, second.audio.isPlaying));
    }

    [Fact]
    public void NotificationCenter_posts_to_the_objects_of_enabled_listeners()
    {
        var go = new GameObject("Listener");
        go.SetActive(false);
        // The events are set while the object is inactive, so the listener registers for them when
        // it is enabled.
        var listener = go.AddComponent<NotificationListener>().Set("events", new[] { "OnHit" });
        var catcher = go.AddComponent<Catcher>();
        go.SetActive(true);
        NotificationCenter.Post("OnHit");
        // A post without an argument delivers null, and one with an argument passes it on.
        NotificationCenter.Post("OnHit", 5);
        NotificationCenter.Post("Nobody listens");
        listener.enabled = false;
        // A disabled listener's object receives nothing.
        NotificationCenter.Post("OnHit");
        Assert.Equal(new (string, object)[] { ("OnHit", null), ("OnHit", 5) }, catcher.got);
    }

    [Fact]
    public void OnTriggerToggleGOsActive_toggles_each_target()
    {
        GameObject on = new GameObject("On"), off = new GameObject("Off");
        off.SetActive(false);
        var trigger = Add(typeof(OnTriggerToggleGOsActive), "targets", new[] { on, off });
        // Each target is flipped on its own, not all set to one state.
        trigger.SendMessage("OnTriggerEnter", new GameObject("Ball", typeof(Collider)).GetComponent<Collider>());
        Assert.Equal((false, true), (on.activeSelf, off.activeSelf));
    }

    static SplitScreenManager Camera(int priority) => (SplitScreenManager)Add(typeof(SplitScreenManager), "m_priority", priority);

    [Fact]
    public void SplitScreenManager_lays_out_by_mode_and_priority_again_on_each_change()
    {
        SplitScreenManager.mode = SplitScreenManager.SplitScreenMode.Vertical;
        // Higher priority comes first in reading order. Four cameras make a 2×2 grid even in
        // vertical mode: 3 top left, 2 top right, 1 bottom left, 0 bottom right.
        var cameras = new[] { Camera(1), Camera(3), Camera(2), Camera(0) };
        Assert.Equal(new[] { new Rect(0, 0, 0.5f, 0.5f), new Rect(0, 0.5f, 0.5f, 0.5f), new Rect(0.5f, 0.5f, 0.5f, 0.5f), new Rect(0.5f, 0, 0.5f, 0.5f) },
            cameras.Select(c => c.camera.rect));
        cameras[3].enabled = false;
        // Three vertical strips of 0.33, the last taking the remainder of 0.34, with priorities
        // ordered 3, 2, 1 from left to right.
        Assert.Equal(new[] { new Rect(0.66f, 0, 0.34f, 1), new Rect(0, 0, 0.33f, 1), new Rect(0.33f, 0, 0.33f, 1) },
            cameras.Take(3).Select(c => c.camera.rect));
        SplitScreenManager.mode = SplitScreenManager.SplitScreenMode.Horizontal;
        cameras[2].enabled = false;
        // Changing a priority also triggers a new layout, which puts 5 above 3.
        cameras[0].priority = 5;
        Assert.Equal(new[] { new Rect(0, 0.5f, 1, 0.5f), new Rect(0, 0, 1, 0.5f) }, cameras.Take(2).Select(c => c.camera.rect));
    }

    [Fact]
    public void SplitScreenManager_splits_along_the_longer_side_of_the_screen_when_automatic()
    {
        var cameras = new[] { Camera(2), Camera(1) };
        Screen.SetResolution(800, 600, false);
        SplitScreenManager.mode = SplitScreenManager.SplitScreenMode.Automatic;
        // On a wide screen the two cameras sit side by side, with the higher priority on the left.
        Assert.Equal(new[] { new Rect(0, 0, 0.5f, 1), new Rect(0.5f, 0, 0.5f, 1) }, cameras.Select(c => c.camera.rect));
        Screen.SetResolution(600, 800, false);
        // Assigning the mode again lays the cameras out for the new resolution, so on a tall
        // screen they stack with the higher priority on top.
        SplitScreenManager.mode = SplitScreenManager.SplitScreenMode.Automatic;
        Assert.Equal(new[] { new Rect(0, 0.5f, 1, 0.5f), new Rect(0, 0, 1, 0.5f) }, cameras.Select(c => c.camera.rect));
    }

    [Fact]
    public void TerrainParticles_puff_dust_at_up_to_five_contacts_where_a_fast_body_rubs()
    {
        var terrain = Add(typeof(TerrainParticles), "minParticleCount", 10, "maxParticleCount", 90);
        var puffs = new[] { new GameObject("Puff 1", typeof(ParticleSystem)), new GameObject("Puff 2", typeof(ParticleSystem)) };
        // The puffs are children of the terrain before the first frame runs.
        foreach (var puff in puffs) puff.transform.parent = terrain.transform;
        Engine.Step();
        var rub = Hit(new Vector3(0, 0, 40), null, Enumerable.Range(1, 7).Select(i => new Vector3(i, 0, 0)).ToArray());
        rub.rigidbody = new GameObject("Car", typeof(Rigidbody)).rigidbody;
        rub.rigidbody.velocity = new Vector3(0, 0, 1);
        // A body moving at speed 1 is too slow to raise dust, so this stay adds nothing.
        terrain.SendMessage("OnCollisionStay", rub);
        rub.rigidbody.velocity = new Vector3(0, 0, 5);
        terrain.SendMessage("OnCollisionStay", rub);
        // At speed 5, each puff emits 50 at each of the first five of the seven contacts, giving
        // 250, and ends at the fifth contact, (5,0,0).
        foreach (var puff in puffs.Select(p => p.GetComponent<ParticleSystem>()))
            Assert.Equal((5 * 50, new Vector3(5, 0, 0)), (puff.particleCount, puff.transform.position));
    }
}
