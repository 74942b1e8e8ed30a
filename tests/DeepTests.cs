/*
 * Exercises the deep-level scripts through the shared host. Each fact spawns scripts and hides or
 * presets the objects they control. It then drives frames, key presses and trigger entries, and
 * checks active flags, recorded animator triggers, audio, text and the loaded scene. Timed checks
 * pair an assertion just before a moment with one just after it, which pins each event to a window
 * of about 0.2 s. Spots and Encounter hold setup shared by several facts. The constructor clears
 * the static ValvePiece.attacking, because statics carry over from one test to the next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class DeepTests : HostTest
{
    public DeepTests()
    {
        // Runs after the base constructor's Fresh, so every fact here starts with attacking false.
        // The chase fact shows that a true value makes Jeff aggressive by itself.
        ValvePiece.attacking = false;
    }

    [Fact]
    public void Job25_WakeUpHandsOverToThePlayerAt6_3Seconds()
    {
        DeepBeginning deep = Host.Spawn<DeepBeginning>();
        // Both start hidden so the script's switching is visible: blink is expected on after the
        // first frame, and the player only between 6.2 and 6.4 s.
        Hidden(deep.player, deep.blink);
        // A non-empty objective lets the check below see the first frame clear it.
        deep.objective.text = "old";
        Host.Frame();
        // Compared to three decimal places after one frame.
        Assert.Equal(-252.287f, deep.player.transform.position.x, 3);
        Assert.Contains("wakeup", deep.cutscene.triggers);
        Assert.False(deep.crosshair.active || deep.valveCounter.active || Cursor.visible);
        Assert.True(deep.blink.active);
        Assert.Equal("", deep.objective.text);
        // 6.2 and 6.4 bracket the 6.3 s handover, so a shift of more than 0.1 s either way fails.
        To(6.2f);
        Assert.False(deep.player.active);
        To(6.4f);
        Assert.True(deep.player.active && deep.crosshair.active);
        Assert.False(deep.cutsceneCam.active);
    }

    [Fact]
    public void Job26_KeysOpenTheLockedDoorAndDropTheFallingObject()
    {
        DeepKey key = Host.Spawn<DeepKey>();
        // Hidden so that the pickup's activation of jeffTrigger and the delayed drop of
        // fallingObject can be observed.
        Hidden(key.jeffTrigger, key.fallingObject);
        LockedDoor door = Host.Spawn<LockedDoor>();
        // Thunder starts off, so its activation on unlocking can be seen.
        door.thunder.SetActive(false);
        Host.Frame();
        Use(door);
        Assert.Equal("This Door is Locked", door.infoText.text);
        Assert.True(door.locked.isPlaying);
        Host.Run(2.1f);

        // Entering with the camera and waiting 0.1 s repeats the first half of Use, so the hover
        // text can be read before E is pressed.
        Host.Enter(cam, key.gameObject);
        Host.Run(0.1f);
        Assert.Equal("Keys", key.itemText.text);
        Use(key);
        Assert.True(DeepKey.grabbed && key.pickup.isPlaying && key.jeffTrigger.active);
        // rng is read back from the script, so the drop is bracketed 0.05 s either side of
        // whatever delay was drawn.
        Host.Run(key.rng - 0.05f);
        Assert.False(key.fallingObject.active);
        Host.Run(0.1f);
        Assert.True(key.fallingObject.active);

        Use(door);
        Assert.Contains("opening", door.door.triggers);
        Assert.True(door.open.isPlaying && door.thunder.active && LockedDoor.unlocked);
        Assert.Equal("Door Unlocked", door.infoText.text);
        // Clearing the recorded triggers and using the door again checks that an unlocked door
        // does not replay its opening.
        door.door.triggers.Clear();
        Use(door);
        Assert.Empty(door.door.triggers);
    }

    /// <summary>
    /// Over many seeds, the object lands on as many different spots as the script names, never
    /// staying where the scene put it.
    /// </summary>
    void Spots<T>(int count, System.Func<T, Transform> placed) where T : Component, new()
    {
        HashSet<Vector3> spots = new HashSet<Vector3>();
        // Fresh resets the host on each of the 200 passes, so only the seed differs between
        // spawns.
        for (int seed = 0; seed < 200; seed++)
        {
            Fresh();
            Random.InitState(seed);
            T script = Host.Spawn<T>();
            Host.Frame();
            spots.Add(placed(script).position);
        }
        // An exact count fails both when a spot is never reached and when a position outside the
        // set appears.
        Assert.Equal(count, spots.Count);
        Assert.DoesNotContain(new Vector3(0, 0, 0), spots);
    }

    [Fact]
    public void RandomPlacementLandsOnTheScriptsOwnSpots()
    {
        Spots<DeepKey>(8, key => key.transform);
        // For Lever1 the object that moves is the child lever, not the script's own transform.
        Spots<Lever1>(16, lever => lever.lever.transform);
        Spots<Valve>(3, valve => valve.transform);
        JeffTouchTrigger jeff = Host.Spawn<JeffTouchTrigger>();
        jeff.gameObject.AddComponent<JeffMovement>();
        HashSet<Vector3> points = new HashSet<Vector3>();
        // No Fresh here: the same trigger is reused, and each pass reseeds and sends in a new
        // marker tagged RandomPosition.
        for (int seed = 0; seed < 100; seed++)
        {
            Random.InitState(seed);
            Host.Enter(jeff.gameObject, new GameObject("marker") { tag = "RandomPosition" });
            points.Add(jeff.randomPos.position);
        }
        // 100 seeds must yield exactly 7 distinct points, all at height 1.95.
        Assert.Equal(7, points.Count);
        Assert.All(points, p => Assert.Equal(1.95f, p.y));
    }

    [Fact]
    public void Job27_GateLeverIsFittedThenPulled()
    {
        Lever1 pickup = Host.Spawn<Lever1>();
        GateLever gate = Host.Spawn<GateLever>();
        // The fitted lever starts hidden, so its appearance shows the fit happened.
        gate.lever.SetActive(false);
        Host.Frame();
        Use(gate);
        Assert.Equal("Lever is missing", gate.infoText.text);
        Assert.False(gate.lever.active);

        Host.Enter(cam, pickup.gameObject);
        Host.Run(0.1f);
        Assert.Equal("Lever", pickup.itemText.text);
        Use(pickup);
        Assert.True(Lever1.grabbed && pickup.pickup.isPlaying);

        // The first use while holding the lever only fits it: the lever shows and the fit sound
        // plays, but no animator trigger is set yet.
        Use(gate);
        Assert.True(gate.lever.active && gate.leverFix.isPlaying);
        Assert.Empty(gate.LeverAnim.triggers);
        // The second use pulls the lever, which sets lever, gate and camera-shake triggers and
        // starts two sounds.
        Use(gate);
        Assert.Contains("pull", gate.LeverAnim.triggers);
        Assert.Contains("open", gate.gate.triggers);
        Assert.Contains("mildShake", gate.shakeCam.triggers);
        Assert.True(gate.pull.isPlaying && gate.gateOpening.isPlaying);
        // 7.2 and 7.4 s bracket the end of the shake, when noShake is set.
        Host.Run(7.2f);
        Assert.DoesNotContain("noShake", gate.shakeCam.triggers);
        Host.Run(0.2f);
        Assert.Contains("noShake", gate.shakeCam.triggers);
    }

    [Fact]
    public void Job28_LiftLeverOnceAndThePlateFalls()
    {
        LiftLever lift = Host.Spawn<LiftLever>();
        FallenPlate plate = Host.Spawn<FallenPlate>();
        Hidden(plate.fallenPlate, plate.leverBroke, plate.jeff);
        plate.prevMusic.Play();
        Host.Frame();
        // Enter only, not Use, so the hover text is checked while the camera is still in range.
        Host.Enter(cam, lift.gameObject);
        Assert.Equal("Lift", lift.itemText.text);
        Use(lift);
        Assert.Contains("pull", lift.LeverAnim.triggers);
        Assert.Contains("lift", lift.plate.triggers);
        Assert.True(lift.pull.isPlaying && lift.lifting.isPlaying);
        // Cleared so that the second use can be shown not to lift the plate again.
        lift.plate.triggers.Clear();
        Use(lift);
        Assert.Empty(lift.plate.triggers);

        // The player, not the camera, sets off the plate.
        Host.Enter(player, plate.gameObject);
        Host.Run(0.1f);
        Assert.True(plate.fallenPlate.active && plate.leverBroke.active && plate.jeff.active);
        Assert.False(plate.plate.active || plate.lever.active);
        // Counted from the entry: prevMusic, started by the test, stops between 1.4 and 1.6 s, and
        // newMusic starts between 2.9 and 3.1 s.
        Host.Run(1.3f);
        Assert.True(plate.prevMusic.isPlaying);
        Host.Run(0.2f);
        Assert.False(plate.prevMusic.isPlaying);
        Host.Run(1.3f);
        Assert.False(plate.newMusic.isPlaying);
        Host.Run(0.2f);
        Assert.True(plate.newMusic.isPlaying);
    }

    /// <summary>
    /// Shared start of both first-encounter facts. It lets the player enter, checks that the
    /// cutscene takes over at once, and checks that the locking UI appears between 3.5 and 3.6 s of
    /// test time. The encounter it returns sits at 3.6 s, so callers continue the clock with To.
    /// </summary>
    FirstJeffTrigger Encounter()
    {
        FirstJeffTrigger encounter = Host.Spawn<FirstJeffTrigger>();
        // Pointed at the base class's player so its deactivation can be asserted.
        encounter.player = player;
        Hidden(encounter.locking, encounter.cutsceneCam, encounter.jeff, encounter.glassScare, encounter.jeffGlass);
        Host.Frame();
        Host.Enter(player, encounter.gameObject);
        To(0.1f);
        Assert.False(player.active);
        Assert.True(encounter.cutsceneCam.active && encounter.jeff.active);
        Assert.Contains("1stJeff", encounter.cutscene.triggers);
        To(3.5f);
        Assert.False(encounter.locking.active);
        To(3.6f);
        Assert.True(encounter.locking.active);
        return encounter;
    }

    [Fact]
    public void Job29_HoldingTheDoorAt5OrMoreGivesThePlayerBack()
    {
        FirstJeffTrigger encounter = Encounter();
        // One E press every 1/30 s from 3.65 to 9.8 s, about 185 presses, must keep Pvalue at 5 or
        // more.
        for (float t = 3.65f; t < 9.8f; t += 1 / 30f)
        {
            Host.Press(KeyCode.E);
            To(t);
        }
        Assert.True(encounter.Pvalue >= 5);
        Assert.Contains("white", encounter.lockBar.triggers);
        // This is past the 9.87 s at which the unheld case loads the death screen, yet no scene is
        // loaded.
        To(9.95f);
        Assert.Null(Host.Scene);
        Assert.True(player.active && encounter.glassScare.active && encounter.jeffGlass.active);
        Assert.False(encounter.cutsceneCam.active || encounter.jeff.active || encounter.locking.active);
    }

    [Fact]
    public void FirstEncounterDrainsTheBarAndBelow5LoadsTheDeathScreen()
    {
        FirstJeffTrigger encounter = Encounter();
        // With no presses the bar drains to between 3 and 3.4 by 4.1 s and shows red.
        To(4.1f);
        Assert.InRange(encounter.Pvalue, 3, 3.4f);
        Assert.Contains("red", encounter.lockBar.triggers);
        // One press over one frame raises Pvalue by 0.5 to 0.6, measured net of that frame's
        // drain.
        Host.Press(KeyCode.E);
        float before = encounter.Pvalue;
        Host.Frame();
        Assert.InRange(encounter.Pvalue - before, 0.5f, 0.6f);
        // Without enough presses, Deathscreen(1) loads between 9.77 and 9.97 s.
        LoadsAt(9.87f, "Deathscreen(1)");
        Assert.False(player.active);
    }

    [Fact]
    public void Job30_JeffRoamsAndChasesWhileTheLightShowsThePlayer()
    {
        JeffMovement jeff = Jeff();
        // While roaming, the agent's destination follows the random position's x at speed 3, and
        // only walk has been recorded.
        Assert.True(jeff.randomPos.position.x < -280);
        Assert.Equal(jeff.randomPos.position.x, jeff.ai.destination.x);
        Assert.Equal(3, jeff.ai.speed);
        Assert.Equal("walk", string.Join(",", jeff.jeffAnim.triggers));
        Assert.True(jeff.transform.position.x < 0);
        // With the agent disabled, the animation drops to idle within 0.1 s.
        jeff.ai.enabled = false;
        Host.Run(0.1f);
        Assert.Equal("idle", string.Join(",", jeff.jeffAnim.triggers));

        // F turns the flashlight on. The player is 10 away, within sight 20 and inside the area,
        // so the chase starts within 0.05 s.
        Host.Press(KeyCode.F);
        Host.Run(0.05f);
        Assert.True(jeff.aggressive && jeff.chaseMusic.isPlaying && jeff.spotted.active);
        Assert.Equal(7.5f, jeff.ai.speed);
        Assert.Equal("run", string.Join(",", jeff.jeffAnim.triggers));
        // The chase destination carries the player's z of 10.
        Assert.Equal(10, jeff.ai.destination.z);
        // A manual stop that lasts shows the chase music is not restarted every frame.
        jeff.chaseMusic.Stop();
        Host.Run(0.5f);
        Assert.False(jeff.chaseMusic.isPlaying);

        // With the light off, aggression lasts past 1.1 s and ends by 1.3 s, and the agent returns
        // to speed 3.
        Host.Press(KeyCode.F);
        Host.Run(1.1f);
        Assert.True(jeff.aggressive);
        Host.Run(0.2f);
        Assert.False(jeff.aggressive || jeff.spotted.active);
        Assert.Equal(3, jeff.ai.speed);
    }

    [Fact]
    public void JeffChasesOnlyWithLightSightAndAreaOrWhileAttacked()
    {
        JeffMovement jeff = Jeff();
        // The flashlight is still off, so there is no chase.
        Host.Run(0.5f);
        Assert.False(jeff.aggressive);
        // With the light on, a sight of 5 falls short of the 10 to the player.
        jeff.sightDistance = 5;
        Host.Press(KeyCode.F);
        Host.Run(0.5f);
        Assert.False(jeff.aggressive);
        // Sight is restored but the player has left the area: still no chase.
        Host.Exit(player, area);
        jeff.sightDistance = 20;
        Host.Run(0.5f);
        Assert.False(jeff.aggressive);
        // A 20×20×1 wall at z 5 stands between the two and must block the chase even inside the
        // area.
        GameObject wall = new GameObject("wall");
        wall.AddComponent<Collider>().size = new Vector3(20, 20, 1);
        wall.transform.position = new Vector3(0, 0, 5);
        Host.Enter(player, area);
        Host.Run(0.1f);
        Assert.False(jeff.aggressive);
        wall.SetActive(false);
        Host.Run(0.1f);
        Assert.True(jeff.aggressive);

        // With the light off again, aggression ends within 2 s.
        Host.Press(KeyCode.F);
        Host.Run(2);
        Assert.False(jeff.aggressive);
        // The attacking flag alone makes Jeff aggressive within one frame. It is reset here as
        // well as in the constructor.
        ValvePiece.attacking = true;
        Host.Frame();
        Assert.True(jeff.aggressive);
        ValvePiece.attacking = false;
    }

    [Fact]
    public void JeffHeadsForThePointPickedAtTheMarker()
    {
        JeffMovement jeff = Jeff();
        // The trigger shares Jeff's randomPos, and the marker entered is that same object, tagged
        // so that the trigger reacts.
        JeffTouchTrigger touch = jeff.gameObject.AddComponent<JeffTouchTrigger>();
        touch.randomPos = jeff.randomPos;
        jeff.randomPos.tag = "RandomPosition";
        Vector3 before = jeff.randomPos.position;
        // With seed 1, randomPos must move away from its starting point.
        Random.InitState(1);
        Host.Enter(jeff.gameObject, jeff.randomPos.gameObject);
        Vector3 picked = jeff.randomPos.position;
        Assert.NotEqual(before, picked);
        // After a frame the picked point has not moved again and has become the agent's
        // destination.
        Host.Run(0.1f);
        Assert.Equal(picked, jeff.randomPos.position);
        Assert.Equal(picked, jeff.ai.destination);
    }

    [Fact]
    public void Job30_TouchLookAndFinalCatchFollowTheirTargets()
    {
        LookAtPlayer look = Host.Spawn<LookAtPlayer>();
        // The target is 5 above and 10 across on x and z. The expected facing is yaw 45 with no
        // pitch, and Facing compares the up vectors too.
        look.target.position = new Vector3(10, 5, 10);
        JeffFinalCatch final = Host.Spawn<JeffFinalCatch>();
        final.player = player.transform;
        // With the player at z 4, the final-catch agent must reach that z within 2 s, to three
        // decimals.
        player.transform.position = new Vector3(0, 0, 4);
        Host.Run(2);
        Facing(Quaternion.Euler(0, 45, 0), look.enemylocation.rotation);
        Assert.Equal(4, final.ai.transform.position.z, 3);
    }

    [Fact]
    public void Job31_ContactWithJeffLoadsTheDeathScreens()
    {
        Host.Enter(player, Host.Spawn<jeffCatch>().gameObject);
        Host.Run(0.1f);
        Assert.Equal("Deathscreen(2)", Host.Scene);
        // Fresh clears the loaded scene and objects before the second trigger.
        Fresh();
        Host.Enter(player, Host.Spawn<jeff3kill>().gameObject);
        Host.Run(0.1f);
        Assert.Equal("Deathscreen(3)", Host.Scene);
    }

    [Fact]
    public void Job32_BrokenDoorAndFallingRack()
    {
        BrokeTheDoor broke = Host.Spawn<BrokeTheDoor>();
        broke.brokenDoor.SetActive(false);
        rackTrigger rack = Host.Spawn<rackTrigger>();
        Host.Frame();
        // Both triggers are entered in the same step, and their effects are checked together.
        Host.Enter(player, broke.gameObject);
        Host.Enter(player, rack.gameObject);
        Host.Run(0.1f);
        Assert.False(broke.jeff.active || broke.door.active);
        Assert.True(broke.brokenDoor.active && rack.sound.isPlaying);
        Assert.Contains("fall", rack.rack.triggers);
        // A manual stop that holds shows the rack sound is not replayed.
        rack.sound.Stop();
        Host.Run(0.5f);
        Assert.False(rack.sound.isPlaying);
    }

    [Fact]
    public void Job33_LadderClimbHandsOverToTheVentPlayer()
    {
        Ladder ladder = Host.Spawn<Ladder>();
        Hidden(ladder.cutsceneCam, ladder.ventPlayer);
        // After the climb the joined list must equal ladderClimb alone, so the 1stJeff trigger set
        // here must be gone.
        ladder.cutscene.SetTrigger("1stJeff");
        Host.Spawn<Flashlight>();
        Host.Frame();
        Host.Press(KeyCode.F);
        Host.Enter(cam, ladder.gameObject);
        Host.Frame();
        Assert.Equal("Climb", ladder.itemText.text);
        // E is pressed directly rather than through Use, so the camera stays in the ladder's
        // range.
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Equal("ladderClimb", string.Join(",", ladder.cutscene.triggers));
        Assert.False(ladder.player.active || ladder.stamina.active);
        Assert.True(ladder.cutsceneCam.active && ladder.flashClick.isPlaying);
        // The vent player takes over between 5.9 and 6.1 s after the climb starts.
        Host.Run(5.9f);
        Assert.False(ladder.ventPlayer.active);
        Host.Run(0.2f);
        Assert.True(ladder.ventPlayer.active);
        Assert.False(ladder.cutsceneCam.active);
    }
}
