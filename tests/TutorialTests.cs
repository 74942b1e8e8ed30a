/*
 * Plays the opening of the game through the test host. Each test spawns the tutorial components,
 * advances time or presses keys, and then checks text, sounds, animator triggers and active
 * objects at fixed moments. The key, building door, electric lever and elevator button form a
 * chain in which each step works only after the one before it. For that reason, later tests replay
 * Use(key), Use(door) and Use(lever) in that order. Static flags such as BuildingKey.grabbed,
 * BuildingDoor.unlocked and ElectricLever.leverPulled carry progress between components, and one
 * test reruns the chain after Fresh to show that progress starts over.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : HostTest
{
    [Fact]
    public void Job17_TutorialStartFadesInAndHandsOverThePlayer()
    {
        // The player is handed in with its movement switched off, so the checks below can see the
        // tutorial switch it back on.
        TutorialBeginning start = Host.Spawn<TutorialBeginning>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.controller = player.AddComponent<CharacterController>();
        movement.groundCheck = player.transform;
        movement.enabled = false;
        start.player = player;
        // The black screen starts hidden, so the check after the first frame shows that the
        // tutorial itself turned it on.
        start.blackscreen.SetActive(false);
        Host.Frame();
        Assert.StartsWith("New Objective", start.objective.text);
        Assert.True(start.blackscreen.active);
        // The screen starts fully opaque at alpha 1 and by 3 s has faded to between 0.6 and 0.7.
        // The To marks rise in step, so each one names a later moment than the one before.
        Assert.Equal(1, start.screen.color.a);
        // Control comes back between 1.9 and 2.1 s, well before the fade ends.
        To(1.9f);
        Assert.False(movement.enabled);
        To(2.1f);
        Assert.True(movement.enabled);
        To(3);
        Assert.InRange(start.screen.color.a, 0.6f, 0.7f);
        // By 5.1 s the objective has become the flashlight hint and the black screen is gone. By
        // 10.1 s the objective is empty and the screen alpha reads 1 again.
        To(5.1f);
        Assert.Equal("Press F to switch Flashlight On", start.objective.text);
        Assert.False(start.blackscreen.active);
        To(10.1f);
        Assert.Equal("", start.objective.text);
        Assert.Equal(1, start.screen.color.a);
    }

    [Fact]
    public void Job18_EntranceKeyUnlocksTheBuildingDoorOnce()
    {
        // The door is used while the key has not been taken, so the locked branch runs first.
        BuildingKey key = Host.Spawn<BuildingKey>();
        BuildingDoor door = Host.Spawn<BuildingDoor>();
        door.thunder.SetActive(false);
        Host.Frame();
        Use(door);
        Assert.Equal("This Door is Locked", door.infoText.text);
        Assert.True(door.locked.isPlaying);
        // The locked branch sends no animator trigger, and its message is cleared after about two
        // seconds.
        Assert.Empty(door.door.triggers);
        Host.Run(2.1f);
        Assert.Equal("", door.infoText.text);

        // The camera has to rest on the key for a moment before its name prompt appears.
        Host.Enter(cam, key.gameObject);
        Host.Run(0.1f);
        Assert.Equal("Entrance Key", key.itemText.text);
        Use(key);
        Assert.True(BuildingKey.grabbed && key.pickup.isPlaying);
        // Taking the key moves it out of the scene to x = 9999.
        Assert.Equal(9999, key.transform.position.x);

        Use(door);
        Assert.Contains("opening", door.door.triggers);
        Assert.True(door.open.isPlaying && door.thunder.active && BuildingDoor.unlocked);
        Assert.Equal("Door Unlocked", door.infoText.text);
        // Triggers and the opening sound are cleared so that the third use can show the unlocked
        // door reacts only once.
        door.door.triggers.Clear();
        door.open.Stop();
        Use(door);
        Assert.Empty(door.door.triggers);
        Assert.False(door.open.isPlaying);
    }

    /// <summary>
    /// Builds a lever with its door light hidden, so a test can watch the pull switch that light
    /// on.
    /// </summary>
    ElectricLever Lever()
    {
        ElectricLever lever = Host.Spawn<ElectricLever>();
        lever.doorLight.SetActive(false);
        return lever;
    }

    [Fact]
    public void Job19_ElectricLeverNeedsTheBuildingThenPowersOnOnce()
    {
        BuildingKey key = Host.Spawn<BuildingKey>();
        BuildingDoor door = Host.Spawn<BuildingDoor>();
        ElectricLever lever = Lever();
        Host.Frame();
        // Before the building door is unlocked, the lever only shows a hint and does not move.
        Use(lever);
        Assert.Equal("Get inside the building first", lever.infoText.text);
        Assert.Empty(lever.lever.triggers);
        Host.Run(2.1f);
        Assert.Equal("", lever.infoText.text);

        // The door needs the key and the lever needs the opened door, so this order is the only
        // one that lets the pull through.
        Use(key);
        Use(door);
        Use(lever);
        Assert.Contains("down", lever.lever.triggers);
        // On a successful pull, lamp1 takes the green material and lamp2 the red-dead one, and
        // both the elevator light and the door light come on.
        Assert.Same(lever.greenLight, lever.lamp1.material);
        Assert.Same(lever.redDead, lever.lamp2.material);
        Assert.True(lever.down.isPlaying && lever.elevatorLight.active && lever.doorLight.active && ElectricLever.leverPulled);
        // Triggers are cleared before a second pull to show that leverPulled stops the lever from
        // animating again.
        lever.lever.triggers.Clear();
        Use(lever);
        Assert.Empty(lever.lever.triggers);
    }

    [Fact]
    public void Job20_ElevatorButtonWaitsForTheLeverThenOpensOnce()
    {
        BuildingKey key = Host.Spawn<BuildingKey>();
        BuildingDoor door = Host.Spawn<BuildingDoor>();
        ElectricLever lever = Lever();
        ElevatorButton button = Host.Spawn<ElevatorButton>();
        // The cat is hidden first, so its appearance marks the press that opens the elevator.
        button.cat.SetActive(false);
        Host.Frame();
        Use(button);
        Assert.Equal("Elevator isn't working yet", button.infoText.text);
        // A press without power still plays the button sound but sends nothing to the elevator
        // door.
        Assert.True(button.press.isPlaying);
        Assert.Empty(button.elevatorDoor.triggers);

        Use(key);
        Use(door);
        Use(lever);
        // The wait lets the earlier hints run out. Stopping the press sound lets the next use show
        // both sounds starting again.
        Host.Run(2.1f);
        button.press.Stop();
        Use(button);
        Assert.Contains("open", button.elevatorDoor.triggers);
        Assert.True(button.opening.isPlaying && button.press.isPlaying && button.cat.active);
        // A second press after the door has opened sends no further trigger.
        button.elevatorDoor.triggers.Clear();
        Use(button);
        Assert.Empty(button.elevatorDoor.triggers);
    }

    [Fact]
    public void TutorialStartedAgainForgetsTheOpenedDoorAndPulledLever()
    {
        // The same sequence runs twice. The second run passes only if Fresh resets the static
        // progress, because a door left unlocked or a lever left pulled would skip both locked
        // messages.
        for (int run = 0; run < 2; run++)
        {
            Fresh();
            BuildingKey key = Host.Spawn<BuildingKey>();
            BuildingDoor door = Host.Spawn<BuildingDoor>();
            ElectricLever lever = Lever();
            ElevatorButton button = Host.Spawn<ElevatorButton>();
            Host.Frame();
            Use(lever);
            Assert.Equal("Get inside the building first", lever.infoText.text);
            Use(button);
            Assert.Equal("Elevator isn't working yet", button.infoText.text);
            // Waits out the two-second hints before the successful sequence.
            Host.Run(2.1f);
            Use(key);
            Use(door);
            Use(lever);
            Assert.True(ElectricLever.leverPulled);
        }
    }

    [Fact]
    public void Job21_ElevatorRideRunsToTheDeep()
    {
        ElevatorTransition ride = Host.Spawn<ElevatorTransition>();
        ride.elevatorDoor.SetTrigger("open");
        // The barrier, darkness and black screens start hidden so their later activation can be
        // timed.
        Hidden(ride.Barrier, ride.darkness, ride.blackscreen, ride.pauseBlocker);
        Host.Frame();
        // Walking the player into the lift is time zero: the door closes, the barrier blocks the
        // way out and the stamina object goes off.
        Host.Enter(player, ride.gameObject);
        Assert.Equal("close", string.Join(",", ride.elevatorDoor.triggers));
        Assert.True(ride.Barrier.active && ride.closing.isPlaying);
        Assert.False(ride.Stamina.active);
        // Checked timeline: moving sound by 1.1 s; darkness between 2.9 and 3.1 s; rain about 0.97
        // by 4.1 s; lights out and stuck sound by 11.1 s; shake by 21.8 s; black screen by 28.8 s
        // with lights, flashlight, footsteps and building ambience off.
        To(1.1f);
        Assert.True(ride.moving.isPlaying);
        To(2.9f);
        Assert.False(ride.darkness.active);
        To(3.1f);
        Assert.True(ride.darkness.active);
        To(4.1f);
        Assert.InRange(ride.rainAMB.volume, 0.96f, 0.98f);
        To(11.1f);
        Assert.False(ride.lights.active || ride.moving.isPlaying);
        Assert.True(ride.stuck.isPlaying);
        To(21.8f);
        Assert.Contains("shake", ride.shaking.triggers);
        To(28.8f);
        Assert.True(ride.blackscreen.active && ride.pauseBlocker.active);
        Assert.False(ride.lightEl.active || ride.flashlight.active || ride.footsteps.active || ride.buildingAMB.active);
        // The next scene, [2]Deep, loads at 35.7 s.
        LoadsAt(35.7f, "[2]Deep");
    }

    [Fact]
    public void Job22_WindowEntrySwapsInTheCutscenePlayerAndJeffIsSeenOnce()
    {
        Host.Spawn<Flashlight>();
        WindowJump window = Host.Spawn<WindowJump>();
        window.cutscenePlayer.SetActive(false);
        // The cutscene player is placed at x = 5, so the check below shows the real player being
        // moved to its spot when control returns.
        window.cutscenePlayer.transform.position = new Vector3(5, 1, 5);
        Host.Frame();
        Host.Enter(cam, window.gameObject);
        Host.Run(0.1f);
        Assert.Equal("Get Inside", window.itemText.text);
        // Pressing E while looking at the window hides the player, shows the cutscene player,
        // plays the flash and starts the window animation.
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.False(window.player.active);
        Assert.True(window.cutscenePlayer.active && window.flash.isPlaying);
        Assert.Contains("window", window.cutscene.triggers);
        window.flash.Stop();
        // The player comes back between 3.8 and 4.1 s, with the flash sound playing again.
        Host.Run(3.8f);
        Assert.False(window.player.active);
        Host.Run(0.3f);
        Assert.True(window.player.active && window.flash.isPlaying);
        Assert.Equal(5, window.player.transform.position.x);

        // The camera, renderer and collider let the look check run. Jeff starts behind the view at
        // z = -10 and is later moved in front to z = 10.
        cam.AddComponent<Camera>();
        JeffLooking jeff = Host.Spawn<JeffLooking>();
        jeff.gameObject.AddComponent<MeshRenderer>();
        jeff.gameObject.AddComponent<Collider>();
        jeff.transform.position = new Vector3(0, 0, -10);
        Host.Enter(player, Host.Spawn<WindowJumpscare>().gameObject);
        // Once inside is set, Jeff still makes no sound while he is out of view.
        Host.Run(0.1f);
        Assert.True(WindowJumpscare.inside);
        Assert.False(jeff.sound.isPlaying);
        jeff.transform.position = new Vector3(0, 0, 10);
        Host.Frame();
        Assert.True(jeff.sound.isPlaying);
        // After his sound is stopped, another frame in view does not restart it, so he is seen
        // only once.
        jeff.sound.Stop();
        Host.Frame();
        Assert.False(jeff.sound.isPlaying);
    }

    [Fact]
    public void Job23_DoorsShowTheirPromptsAndHints()
    {
        Door_A door = Host.Spawn<Door_A>();
        Doors doors = Host.Spawn<Doors>();
        BlockedDoor blocked = Host.Spawn<BlockedDoor>();
        Host.Frame();
        // With the camera on both doors, each one shows Open. A single E press then opens Door_A
        // and clears its prompt.
        Host.Enter(cam, door.gameObject);
        Host.Enter(cam, doors.gameObject);
        Host.Run(0.1f);
        Assert.Equal("Open", door.itemText.text);
        Assert.Equal("Open", doors.itemText.text);
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Contains("opening", door.door.triggers);
        Assert.True(door.open.isPlaying);
        Assert.Equal("", door.itemText.text);
        // Triggers are cleared and E is pressed again to show that Door_A opens only once.
        door.door.triggers.Clear();
        Host.Run(0.1f);
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Empty(door.door.triggers);
        // Looking away from Doors clears its prompt.
        Host.Exit(cam, doors.gameObject);
        Host.Frame();
        Assert.Equal("", doors.itemText.text);

        Use(blocked);
        Assert.Equal("Do something with the valve first", blocked.infoText.text);
        // The blocked door's hint lasts between 1.9 and 2.1 s.
        Host.Run(1.9f);
        Assert.NotEqual("", blocked.infoText.text);
        Host.Run(0.2f);
        Assert.Equal("", blocked.infoText.text);
    }

    [Fact]
    public void Job24_AmbienceRainThunderAndLightsFollowThePlayer()
    {
        AMB1Trigger amb = Host.Spawn<AMB1Trigger>();
        RainReducer rain = Host.Spawn<RainReducer>();
        // Rain starts at 0.149 and building ambience at 0, so fades in both directions can be
        // measured.
        rain.rainAMB.volume = 0.149f;
        rain.buildingAMB.volume = 0;
        Changeblocker doorway = Host.Spawn<Changeblocker>();
        // touching is static and is reset here, so no earlier state holds the rain level.
        Changeblocker.touching = false;
        thunderJumpscare thunder = Host.Spawn<thunderJumpscare>();
        thunder.light.SetActive(false);
        GroupA_Lights lights = Host.Spawn<GroupA_Lights>();
        Host.Frame();
        Assert.False(lights.lightsGroupA.active);
        // The player is placed in all four triggers at once. The doorway is entered later.
        foreach (Component trigger in new Component[] { amb, rain, thunder, lights })
        {
            Host.Enter(player, trigger.gameObject);
        }

        // Counts off-to-on changes of the thunder light over 60 frames. Exactly two flashes are
        // expected, after which the thunder object and its light are off.
        int flashes = 0;
        for (int frame = 0; frame < 60; frame++)
        {
            bool was = thunder.light.active;
            Host.Frame();
            flashes += thunder.light.active && !was ? 1 : 0;
        }
        Assert.Equal(2, flashes);
        Assert.True(thunder.thunder.isPlaying);
        Assert.False(thunder.gameObject.active || thunder.light.active);
        Assert.True(amb.amb.isPlaying && lights.lightsGroupA.active);
        // Inside the rain trigger, rain drops from 0.149 to about 0.1 while building ambience
        // rises to about 0.08. After 10 s more, rain settles near 0.04.
        Assert.InRange(rain.rainAMB.volume, 0.09f, 0.11f);
        Assert.InRange(rain.buildingAMB.volume, 0.07f, 0.09f);
        Host.Run(10);
        Assert.InRange(rain.rainAMB.volume, 0.035f, 0.045f);

        // The doorway lifts rain back to about 0.09 within a second. Leaving the doorway and the
        // rain trigger restores about 0.15 within two seconds and silences the building.
        Host.Enter(player, doorway.gameObject);
        Host.Run(1);
        Assert.InRange(rain.rainAMB.volume, 0.08f, 0.1f);
        Host.Exit(player, doorway.gameObject);
        Host.Exit(player, rain.gameObject);
        Host.Exit(player, lights.gameObject);
        // Leaving the lights trigger turns group A off before any further frame runs.
        Assert.False(lights.lightsGroupA.active);
        Host.Run(2);
        Assert.InRange(rain.rainAMB.volume, 0.148f, 0.152f);
        Assert.Equal(0, rain.buildingAMB.volume);

        // amb began at about 0.05 s, and 14 s have run since.
        amb.amb.Stop();
        // After this run the first ambience has been going about 32.95 s and amb2 has not started.
        // It has started 0.3 s later, so amb2 begins between about 32.95 and 33.25 s.
        Host.Run(18.9f);
        Assert.False(amb.amb.isPlaying || amb.amb2.isPlaying);
        Host.Run(0.3f);
        Assert.True(amb.amb2.isPlaying);
    }
}
