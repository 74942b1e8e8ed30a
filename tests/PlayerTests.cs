/*
 * Tests the player-side scripts: movement speeds, stamina, camera bob, the flashlight and the
 * objects that follow it, footsteps and vent crawling. Player builds a character on a ground
 * collider that its mask can see. Moved measures one second of level travel with keys held, and
 * Runner and Bob set up the stamina and bob checks. Several scripts read the static flags
 * Stamina.tired, inVentCrawling.inVent and finalDoorClose.closed, so facts set them before use and
 * restore them after.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : HostTest
{
    static PlayerMovement Player()
    {
        // The flag is static and may still be set from an earlier test; false lets sprinting
        // count.
        Stamina.tired = false;
        PlayerMovement player = Host.Spawn<PlayerMovement>();
        player.controller = player.gameObject.AddComponent<CharacterController>();
        // The ground is on layer 3 and the mask is 1 << 3 = 8, so the ground check can hit it. The
        // collider is 1 thick and centred at −0.5, which puts its top at y 0.
        GameObject ground = new GameObject("ground") { layer = 3 };
        ground.AddComponent<Collider>().size = new Vector3(100, 1, 100);
        ground.transform.position = new Vector3(0, -0.5f, 0);
        player.groundMask = 1 << 3;
        Host.Frame();
        return player;
    }

    /// <summary>
    /// Ground-plane distance covered in one second with the keys held, once the sprint state has
    /// followed them (it lags one fixed step).
    /// </summary>
    static Vector3 Moved(PlayerMovement player, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            Host.Hold(key);
        }
        // A 0.1 s settling run that lets the sprint state catch up; it is left out of the
        // distance.
        Host.Run(0.1f);
        Vector3 from = player.transform.position;
        Host.Run(1);
        foreach (KeyCode key in keys)
        {
            Host.Release(key);
        }
        Vector3 moved = player.transform.position - from;
        // The vertical part is dropped, so falling does not count as travel.
        return new Vector3(moved.x, 0, moved.z);
    }

    [Fact]
    public void Job11_MovementWalksSprintsAndFalls()
    {
        PlayerMovement player = Player();
        // Walking covers 12 units per second (±0.05), and sprinting doubles that to 24.
        Assert.InRange(Moved(player, KeyCode.W).z, 11.95f, 12.05f);
        Assert.InRange(Moved(player, KeyCode.W, KeyCode.LeftShift).z, 23.95f, 24.05f);

        // One idle second drops y by 2 to 2.5.
        float y = player.transform.position.y;
        Host.Run(1);
        Assert.InRange(y - player.transform.position.y, 2, 2.5f);
        // With groundCheck moved to y 50, off the ground, the next second drops y by more than 4.
        player.groundCheck.position = new Vector3(0, 50, 0);
        y = player.transform.position.y;
        Host.Run(1);
        Assert.True(y - player.transform.position.y > 4);
    }

    [Fact]
    public void SprintMultiplierFollowsKeysVentDoorAndTiredness()
    {
        PlayerMovement player = Player();
        // W plus A with shift gives 18 on z, D with shift gives the full 24 on x, and S with shift
        // stays at the walking 12 backwards.
        Assert.InRange(Moved(player, KeyCode.W, KeyCode.A, KeyCode.LeftShift).z, 17.95f, 18.05f);
        Assert.InRange(Moved(player, KeyCode.D, KeyCode.LeftShift).x, 23.95f, 24.05f);
        Assert.InRange(Moved(player, KeyCode.S, KeyCode.LeftShift).z, -12.05f, -11.95f);

        // Spawning inVentCrawling holds that run to walking speed. A frame later, with no keys
        // held, inVent reads false.
        Host.Spawn<inVentCrawling>();
        Assert.InRange(Moved(player, KeyCode.W, KeyCode.LeftShift).z, 11.95f, 12.05f);
        Host.Frame();
        Assert.False(inVentCrawling.inVent);

        // A closed final door and tiredness each cancel the sprint; both flags are restored.
        finalDoorClose.closed = true;
        Assert.InRange(Moved(player, KeyCode.W, KeyCode.LeftShift).z, 11.95f, 12.05f);
        finalDoorClose.closed = false;
        Stamina.tired = true;
        Assert.InRange(Moved(player, KeyCode.W, KeyCode.LeftShift).z, 11.95f, 12.05f);
        Stamina.tired = false;
    }

    static Stamina Runner()
    {
        Stamina runner = Host.Spawn<Stamina>();
        // A full 30 stamina and a drain of 5 per sprinting second.
        runner.stamina = 30;
        runner.dValue = 5;
        Host.Frame();
        return runner;
    }

    [Fact]
    public void Job12_StaminaDrainsWhileSprintingAndRefillsAfterCooldown()
    {
        Stamina runner = Runner();
        Host.Hold(KeyCode.LeftShift);
        Host.Hold(KeyCode.W);
        // Two sprinting seconds take stamina from 30 to about 20, and cooldown has been set to 3.
        Host.Run(2);
        Assert.InRange(runner.stamina, 19.9f, 20.3f);
        Assert.Equal(3, runner.cooldown);
        Assert.Equal(runner.stamina, runner.staminaBar.value);
        Assert.Equal(30, runner.staminaBar.maxValue);

        // After release, nothing comes back for 1.9 s; by 3 s about 1 unit has returned.
        Host.Release(KeyCode.LeftShift);
        Host.Release(KeyCode.W);
        Host.Run(1.9f);
        Assert.InRange(runner.stamina, 19.9f, 20.3f);
        Host.Run(1.1f);
        Assert.InRange(runner.stamina, 20.8f, 21.3f);
    }

    [Fact]
    public void StaminaRefillsAtOnceStandingStillCapsAt30AndTiresBelow1()
    {
        Stamina runner = Runner();
        // Shift held with no move key counts as standing still: refill starts at once despite a
        // cooldown of 3, at about 1 per second.
        runner.stamina = 10;
        runner.cooldown = 3;
        Host.Hold(KeyCode.LeftShift);
        Host.Run(1);
        Assert.InRange(runner.stamina, 10.9f, 11.1f);
        // 25 more seconds would reach 36, but stamina stops at 30.
        Host.Run(25);
        Assert.InRange(runner.stamina, 30, 30.1f);

        // Sprinting with A at a drain of 40 empties 30 in 0.75 s: not tired at 0.7 s, tired by 0.8
        // s.
        Host.Hold(KeyCode.A);
        runner.dValue = 40;
        Host.Run(0.7f);
        Assert.False(Stamina.tired);
        Host.Run(0.1f);
        Assert.True(Stamina.tired);
        // Once the keys are released, tired clears within 4 s.
        Host.Release(KeyCode.A);
        Host.Release(KeyCode.LeftShift);
        Host.Run(4);
        Assert.False(Stamina.tired);
    }

    /// <summary>
    /// Holds the keys for one frame and returns the camera triggers recorded so far, joined with
    /// commas.
    /// </summary>
    static string Bob(Bobbing bobbing, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            Host.Hold(key);
        }
        Host.Frame();
        foreach (KeyCode key in keys)
        {
            Host.Release(key);
        }
        return string.Join(",", bobbing.cam.triggers);
    }

    [Fact]
    public void Job13_CameraBobRunsCrawlsOrIdles()
    {
        Stamina.tired = false;
        inVentCrawling.inVent = false;
        Bobbing bobbing = Host.Spawn<Bobbing>();
        Assert.Equal("idle", Bob(bobbing));
        // Run needs forward plus shift: W alone idles, and W with S cancels out.
        Assert.Equal("run", Bob(bobbing, KeyCode.W, KeyCode.LeftShift));
        Assert.Equal("idle", Bob(bobbing, KeyCode.W));
        Assert.Equal("idle", Bob(bobbing, KeyCode.W, KeyCode.S, KeyCode.LeftShift));
        Stamina.tired = true;
        Assert.Equal("idle", Bob(bobbing, KeyCode.D, KeyCode.LeftShift));
        Stamina.tired = false;
        finalDoorClose.closed = true;
        Assert.Equal("idle", Bob(bobbing, KeyCode.A, KeyCode.LeftShift));
        finalDoorClose.closed = false;
        // In the vent, crawl plays with or without shift.
        inVentCrawling.inVent = true;
        Assert.Equal("crawl", Bob(bobbing, KeyCode.W));
        Assert.Equal("crawl", Bob(bobbing, KeyCode.W, KeyCode.LeftShift));
        inVentCrawling.inVent = false;
    }

    [Fact]
    public void Job14_FlashlightTogglesAndItsCompanionsFollow()
    {
        Flashlight flashlight = Host.Spawn<Flashlight>();
        // Both objects start hidden so their activation can be observed.
        flashlight.flashlight.SetActive(false);
        FLmovement hand = Host.Spawn<FLmovement>();
        chainVisibility chains = Host.Spawn<chainVisibility>();
        chains.flashlight = flashlight.flashlight;
        noFlashlight none = Host.Spawn<noFlashlight>();
        none.noFLtext.SetActive(false);
        Host.Frame();
        // Before F, the chains are hidden and the hand plays idle.
        Assert.False(chains.chains.active);
        Assert.Equal("idle", string.Join(",", hand.flashlight.triggers));

        // The light, its object, the click and the no-flashlight text react in the press frame;
        // the chains follow one frame later.
        Host.Press(KeyCode.F);
        Host.Frame();
        Assert.True(Flashlight.light && flashlight.flashlight.active && flashlight.sound.isPlaying && none.noFLtext.active);
        Host.Frame();
        Assert.True(chains.chains.active);
        // The text stays up for between 1.0 and 1.2 s after the press.
        flashlight.sound.Stop();
        Host.Run(0.9f);
        Assert.True(none.noFLtext.active);
        Host.Run(0.2f);
        Assert.False(none.noFLtext.active);
        // A second F turns the light off and plays the click again; S held at the same time gives
        // the hand's walk animation.
        Host.Press(KeyCode.F);
        Host.Hold(KeyCode.S);
        Host.Frame();
        Assert.False(Flashlight.light || flashlight.flashlight.active);
        Assert.True(flashlight.sound.isPlaying);
        Assert.Equal("walk", string.Join(",", hand.flashlight.triggers));
        Host.Frame();
        Assert.False(chains.chains.active);
    }

    static AudioSource[] Clips(params AudioSource[] clips) => clips;

    [Fact]
    public void Job15_FootstepsPlayTheFloorsClipEachStep()
    {
        Stamina.tired = false;
        Footsteps steps = Host.Spawn<Footsteps>();
        // Reflection collects every public AudioSource field, so the one-clip checks cover the
        // clips of all floors.
        AudioSource[] all = steps.GetType().GetFields().Select(f => f.GetValue(steps)).OfType<AudioSource>().ToArray();
        AudioSource[] wood = Clips(steps.wood_step1, steps.wood_step2, steps.wood_step3, steps.wood_step4);
        Host.Frame();
        Host.Enter(steps.gameObject, new GameObject("floor") { tag = "floor_wood" });
        Assert.Equal("wood", steps.FloorType);

        // On wood, the first step sounds between 0.9 and 1.1 s of walking, with one wood clip
        // playing and nothing else.
        Host.Hold(KeyCode.W);
        Host.Run(0.9f);
        Assert.DoesNotContain(all, c => c.isPlaying);
        Host.Run(0.2f);
        Assert.Equal(1, wood.Count(c => c.isPlaying));
        Assert.Equal(1, all.Count(c => c.isPlaying));

        // On a normal floor with shift held, one of the run clips plays within 1 s.
        Host.Enter(steps.gameObject, new GameObject("floor") { tag = "floor_normal" });
        Host.Hold(KeyCode.LeftShift);
        Host.Run(1);
        Assert.Equal(1, Clips(steps.normal_steprun1, steps.normal_steprun2, steps.normal_steprun3, steps.normal_steprun4).Count(c => c.isPlaying));
        Host.Enter(steps.gameObject, new GameObject("floor") { tag = "floor_grass" });
        Host.Run(0.5f);
        Assert.Equal(1, Clips(steps.grass_step1, steps.grass_step2, steps.grass_step3, steps.grass_step4).Count(c => c.isPlaying));
    }

    [Fact]
    public void Job16_VentCrawlSoundFollowsTheMovementKeys()
    {
        inVentCrawling crawl = Host.Spawn<inVentCrawling>();
        // Already playing, the sound is paused on the first frame with no keys held, and inVent is
        // false.
        crawl.crawling.Play();
        Host.Frame();
        Assert.True(crawl.crawling.isPaused);
        Assert.False(inVentCrawling.inVent);
        // D held resumes the sound and sets inVent; releasing it stops both.
        Host.Hold(KeyCode.D);
        Host.Frame();
        Assert.True(crawl.crawling.isPlaying && inVentCrawling.inVent);
        Host.Release(KeyCode.D);
        Host.Frame();
        Assert.False(crawl.crawling.isPlaying || inVentCrawling.inVent);
    }
}
