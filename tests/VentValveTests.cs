/*
 * Covers the vent and valve sections: the vent start and fall, Jeff's drop through the fire and
 * his chase, the final door sequence that ends the game, and the seven-pipe valve puzzle. Tests
 * spawn components, move the player or camera into triggers, press keys, and check text,
 * materials, sounds, animator triggers and active objects at set times. The valve tests share the
 * pipes and valve fields filled by Section. Press runs one look, press and look-away cycle on a
 * pipe. Static state such as Valve.grabbed, ValveConnector.ValveConnected, ValvePiece.ValveCounter
 * and ValvePiece.attacking links the pipes, and two tests rerun a section after Fresh to check
 * that it starts over.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class VentValveTests : HostTest
{
    [Fact]
    public void Job34_VentStartFallAndSeeThroughWall()
    {
        ventBeginning begin = Host.Spawn<ventBeginning>();
        // Putting old text in all three fields shows that the vent start clears them on its first
        // frame.
        begin.objective.text = begin.underobjective.text = begin.infoText.text = "old";
        ventFall fall = Host.Spawn<ventFall>();
        Stamina stamina = player.AddComponent<Stamina>();
        // The vent player is tagged Player, so moving it into the triggers counts as the player
        // entering.
        fall.playerVent.tag = "Player";
        fall.player = player;
        Hidden(fall.player, fall.cutsceneCam, fall.noFL);
        // Both walls get the same two-material array. Slot 1 is the slot each of them swaps.
        Material[] layers = { new Material(), new Material() };
        fall.wall.materials = layers;
        wallTransparent see = Host.Spawn<wallTransparent>();
        see.jeff.SetActive(false);
        see.wall.materials = layers;
        Host.Frame();
        Assert.Equal("", begin.objective.text + begin.underobjective.text + begin.infoText.text);

        Host.Enter(fall.playerVent, see.gameObject);
        // Entering the see-through trigger puts the transparent material in slot 1 and shows Jeff.
        // Leaving it puts the wall texture back.
        Assert.Same(see.tranparent, see.wall.materials[1]);
        Assert.True(see.jeff.active);
        Host.Exit(fall.playerVent, see.gameObject);
        Assert.Same(see.wallTexture, see.wall.materials[1]);
        // Jeff is hidden and the trigger entered again, and he stays hidden, so he appears only on
        // the first entry.
        see.jeff.SetActive(false);
        Host.Enter(fall.playerVent, see.gameObject);
        Assert.False(see.jeff.active);
        // The wall's music starts between 3.9 and 4.1 s.
        To(3.9f);
        Assert.False(see.music.isPlaying);
        To(4.1f);
        Assert.True(see.music.isPlaying);

        // inVent is set as if the player were crawling, so the fall can be seen to clear it.
        inVentCrawling.inVent = true;
        // The fall restores the solid wall, hides the vent player and the see-through trigger, and
        // switches to the cutscene camera with music.
        Host.Enter(fall.playerVent, fall.gameObject);
        Assert.Contains("fallVent", fall.cutscene.triggers);
        Assert.Same(fall.wallTexture, fall.wall.materials[1]);
        Assert.False(fall.playerVent.active || fall.wallTransparenter.active);
        Assert.True(fall.cutsceneCam.active && fall.ventFallMusic.isPlaying);
        // Control returns between 13.2 and 13.3 s. The normal player and the no-flashlight object
        // come back, while stamina, the crawl flag and the flashlight holder end up off.
        To(13.2f);
        Assert.False(fall.player.active);
        To(13.3f);
        Assert.True(fall.player.active && fall.noFL.active);
        Assert.False(fall.cutsceneCam.active || stamina.enabled || inVentCrawling.inVent || fall.flashlightHolder.active);
    }

    /// <summary>
    /// Spawns the fire trigger with every effect hidden and runs one frame, so tests start from the
    /// dark state.
    /// </summary>
    jeffFallTrigger Fire()
    {
        jeffFallTrigger fire = Host.Spawn<jeffFallTrigger>();
        Hidden(fire.jeff, fire.fire, fire.danger, fire.jtkFX, fire.jtkFX2, fire.fireAMB);
        Host.Frame();
        return fire;
    }

    [Fact]
    public void Job35_JeffFallsThroughFireAndChases()
    {
        jeffFallTrigger fire = Fire();
        // One second after entry all fire effects are on, the door opens and fireSFX has risen to
        // about 0.09. Three seconds later it is near 0.2.
        Host.Enter(player, fire.gameObject);
        Host.Run(1);
        Assert.True(fire.jeff.active && fire.fire.active && fire.danger.active && fire.jtkFX.active && fire.jtkFX2.active && fire.fireAMB.active);
        Assert.Contains("opening", fire.door.triggers);
        Assert.True(fire.music.isPlaying);
        Assert.InRange(fire.fireSFX.volume, 0.08f, 0.1f);
        Host.Run(3);
        Assert.InRange(fire.fireSFX.volume, 0.2f, 0.21f);

        jeffFall jeff = Host.Spawn<jeffFall>();
        // Jeff gets a NavMeshAgent and the player is placed at z = 20.
        jeff.ai = jeff.gameObject.AddComponent<NavMeshAgent>();
        jeff.player = player;
        player.transform.position = new Vector3(0, 0, 20);
        // He breaks the vent at once and hits it by 0.15 s at z = 0. He starts running by 1.35 s
        // with speed 7.5, and a second later is between z = 7 and 8.
        Host.Frame();
        Assert.Contains("fallVent", jeff.vent.triggers);
        Assert.True(jeff.breakVent.isPlaying);
        Host.Run(0.15f);
        Assert.True(jeff.hitVent.isPlaying);
        Assert.Equal(0, jeff.transform.position.z);
        Host.Run(1.2f);
        Assert.Contains("run", jeff.jeffAnim.triggers);
        Assert.True(jeff.jeffRun.isPlaying);
        Assert.Equal(7.5f, jeff.ai.speed);
        Host.Run(1);
        Assert.InRange(jeff.transform.position.z, 7, 8);
    }

    [Fact]
    public void VentRetriedKeepsTheFireSoundSilentUntilTheFire()
    {
        // The first attempt starts the fire fade. After Fresh, a new trigger that the player never
        // enters must keep fireSFX at 0, so the fade does not outlive the restart.
        Host.Enter(player, Fire().gameObject);
        Host.Run(1);
        Fresh();
        jeffFallTrigger fire = Fire();
        Host.Run(1);
        Assert.Equal(0, fire.fireSFX.volume);
    }

    [Fact]
    public void Job36_FinalDoorClosesThenTheLockedDoorEndsTheGame()
    {
        finalDoorClose close = Host.Spawn<finalDoorClose>();
        close.block.SetActive(false);
        // The fire sound is started so the trigger can be seen stopping it.
        close.fireSFX.Play();
        Host.Frame();
        Host.Enter(player, close.gameObject);
        Host.Run(0.1f);
        // Within 0.1 s the block is up and the door closes. The close sound follows 0.1 s later,
        // knocking at about 1.2 s and the after music at about 2.2 s, while Jeff stays hidden.
        Assert.True(close.block.active && finalDoorClose.closed);
        Assert.Contains("close", close.door.triggers);
        Assert.False(close.fireSFX.isPlaying || close.doorClose.isPlaying);
        Host.Run(0.1f);
        Assert.True(close.doorClose.isPlaying);
        Assert.False(close.jeff.active || close.knocking.isPlaying);
        Host.Run(1);
        Assert.True(close.knocking.isPlaying);
        Assert.False(close.afterMusic.isPlaying);
        Host.Run(1);
        Assert.True(close.afterMusic.isPlaying);

        Fresh();
        // The locked final door is tested on a fresh scene.
        FinalDoorLocked door = Host.Spawn<FinalDoorLocked>();
        Hidden(door.blackscreen, door.cutsceneCam, door.jeff, door.pauseBlock);
        Host.Frame();
        Host.Enter(cam, door.gameObject);
        To(0.1f);
        Assert.Equal("Open", door.itemText.text);
        // E at 0.1 s brings up the locked message, the sound and the pause block. It also removes
        // the crosshair and the flashlight hints.
        Host.Press(KeyCode.E);
        To(0.12f);
        Assert.Equal("This Door is Locked", door.infoText.text);
        Assert.True(door.locked.isPlaying && door.pauseBlock.active);
        Assert.False(door.crosshair.active || door.noFL.active || door.noFLtext.active);
        To(1.12f);
        // Timeline: music at about 0.2 by 1.12 s; lights1 on at 3.05 s and replaced by lights2 by
        // 3.2 s; lights6 and the player gone by 5.7 s with the cutscene running; Jeff shown from
        // 14.5 s to 18.3 s; then audio paused and a black screen before [3]Ending loads at 22.22
        // s.
        Assert.InRange(door.music.volume, 0.19f, 0.21f);
        To(3.05f);
        Assert.True(door.lights1.active);
        To(3.2f);
        Assert.False(door.lights1.active);
        Assert.True(door.lights2.active);
        To(5.7f);
        Assert.False(door.lights6.active || door.player.active);
        Assert.True(door.cutsceneCam.active);
        Assert.Contains("finalDoorEnc", door.cutscene.triggers);
        To(14.5f);
        Assert.True(door.jeff.active);
        To(18.3f);
        Assert.False(door.jeff.active);
        Assert.True(AudioListener.pause && door.blackscreen.active);
        LoadsAt(22.22f, "[3]Ending");
    }

    [Fact]
    public void FinalDoorIgnoresEWhilePausedAndEndsOnceResumed()
    {
        Pause pause = Host.Spawn<Pause>();
        FinalDoorLocked door = Host.Spawn<FinalDoorLocked>();
        // The pause menu and the door share one pause-block object.
        pause.pauseBlocker = door.pauseBlock;
        Hidden(door.pauseBlock);
        Host.Frame();
        Host.Enter(cam, door.gameObject);
        Host.Run(0.1f);
        // While paused, E is ignored: pressed stays false and the HUD stays up. After Escape
        // resumes the game, the same E starts the locked-door sequence.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.False(door.pressed || door.pauseBlock.active);
        Assert.True(door.crosshair.active && door.noFL.active && door.noFLtext.active);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.True(door.pressed && door.pauseBlock.active);
        Assert.Equal("This Door is Locked", door.infoText.text);
    }

    /// <summary>
    /// Filled by Section: seven pipes and the single valve they share.
    /// </summary>
    ValvePiece[] pipes;
    Valve valve;

    /// <summary>
    /// Each pipe gets a Light on its light object and has its valve, counter, second door block and
    /// second triggers hidden. One frame then runs so every start method has run.
    /// </summary>
    void Section()
    {
        pipes = new ValvePiece[7];
        for (int i = 0; i < 7; i++)
        {
            pipes[i] = Host.Spawn<ValvePiece>();
            pipes[i].light.AddComponent<Light>();
            Hidden(pipes[i].valve, pipes[i].counter, pipes[i].doorBlock2, pipes[i].triggers2);
        }
        valve = Host.Spawn<Valve>();
        Host.Frame();
    }

    /// <summary>
    /// Leaving the pipe after the frame means the camera rests on only one pipe per call.
    /// </summary>
    void Press(ValvePiece pipe)
    {
        Host.Enter(cam, pipe.gameObject);
        Host.Press(KeyCode.E);
        Host.Frame();
        Host.Exit(cam, pipe.gameObject);
    }

    [Fact]
    public void Job37_ValveIsTakenAndSwapsTheDoors()
    {
        valveBeginning begin = Host.Spawn<valveBeginning>();
        // Old text shows that the valve section start clears the objective.
        begin.objective.text = "old";
        Section();
        valve.blockedDoor.SetActive(false);
        Assert.Equal("", begin.objective.text);
        Host.Enter(cam, valve.gameObject);
        Host.Run(0.1f);
        Assert.Equal("Valve", valve.itemText.text);
        // Taking the valve shows the blocked door and hides the locked one.
        Use(valve);
        Assert.True(Valve.grabbed && valve.pickup.isPlaying && valve.blockedDoor.active);
        Assert.False(valve.lockedDoor.active);
    }

    [Fact]
    public void Job38_PipeConnectsTurnsAndDisconnects()
    {
        Section();
        ValveCounting counting = Host.Spawn<ValveCounting>();
        ValvePiece pipe = pipes[0];
        // The valve is taken first, because a pipe without it only reports that the valve is
        // missing.
        Use(valve);
        Host.Enter(cam, pipe.gameObject);
        Assert.Equal("Connect", pipe.itemText.text);
        Host.Press(KeyCode.E);
        Host.Frame();
        // A connect shows the valve, plays the connect and turn sounds, turns the lamp green with
        // the light's green channel at 1, sets the counter to 1/7 and sets the seven-pipe
        // objective.
        Assert.True(pipe.valve.active && pipe.connect.isPlaying && pipe.turn.isPlaying && pipe.counter.active);
        Assert.Same(pipe.green, pipe.lamp.material);
        Assert.Equal(1, pipe.light.GetComponent<Light>().color.g);
        Assert.Contains("turn", pipe.ValveAnim.triggers);
        Assert.Equal("1/7 Pipes", counting.valveCounter.text);
        Assert.Equal("Find and turn all seven pipes", pipe.objective.text);
        // The prompt is empty while the valve turns and reads Disconnect somewhere between 2.4 and
        // 2.6 s.
        Host.Run(2.4f);
        Assert.Equal("", pipe.itemText.text);
        Host.Run(0.2f);
        Assert.Equal("Disconnect", pipe.itemText.text);

        // Disconnecting releases the valve, swaps the blocked door for the locked one, opens the
        // door and sets attacking. attacking clears between 2.9 and 5.1 s later.
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.False(pipe.valve.active || ValveConnector.ValveConnected || pipe.blockedDoor.active);
        Assert.True(pipe.disconnect.isPlaying && pipe.lockedDoor.active && pipe.triggers2.active && ValvePiece.attacking);
        Assert.Contains("opening", pipe.doorAnim.triggers);
        Host.Run(2.9f);
        Assert.True(ValvePiece.attacking);
        Host.Run(2.2f);
        Assert.False(ValvePiece.attacking);
    }

    [Fact]
    public void PipesNeedTheValveRefuseATurnedPipeAndCountTo7()
    {
        Section();
        // Without the valve, the first pipe refuses with a message.
        Press(pipes[0]);
        Assert.Equal("Valve is missing", pipes[0].infoText.text);
        Assert.False(pipes[0].valve.active);
        Use(valve);
        // Each pipe is connected, turned for 2.6 s and disconnected, and the count rises by one
        // per pipe. After the second pipe, the first pipe's doorBlock2 is up and its locked door
        // is hidden.
        for (int i = 0; i < 7; i++)
        {
            Press(pipes[i]);
            Host.Run(2.6f);
            Press(pipes[i]);
            Assert.Equal(i + 1, ValvePiece.ValveCounter);
            if (i == 1)
            {
                Assert.True(pipes[0].doorBlock2.active);
                Assert.False(pipes[0].lockedDoor.active);
            }
        }
        // After all seven, pressing the first pipe again reports that it is already turned. The
        // gate opens, and Jeff, the counter and the music are off.
        Host.Run(2.1f);
        Press(pipes[0]);
        Assert.Equal("This pipe is already turned", pipes[0].infoText.text);
        Assert.Contains("open", pipes[0].gate.triggers);
        Assert.True(pipes[0].gateOpening.isPlaying);
        Assert.False(pipes[0].jeff.active || pipes[0].valveCounterObj.active || pipes[0].music.isPlaying);
    }

    [Fact]
    public void AFinishedPipeLeavesTheValveThatAnotherPipeHolds()
    {
        // Pipe 0 is finished and the valve is placed on pipe 1. Pressing pipe 0 again must leave
        // the valve on pipe 1.
        Section();
        Use(valve);
        Press(pipes[0]);
        Host.Run(2.6f);
        Press(pipes[0]);
        Press(pipes[1]);
        Press(pipes[0]);
        Assert.Equal("This pipe is already turned", pipes[0].infoText.text);
        Assert.True(ValveConnector.ValveConnected && pipes[1].valve.active);
        Host.Run(2.6f);
        // Only the pipe holding the valve releases it.
        Press(pipes[1]);
        Assert.False(ValveConnector.ValveConnected || pipes[1].valve.active);
    }

    [Fact]
    public void ValveRetriedConnectsAPipeAndJeffRoams()
    {
        // Runs twice with Fresh between. Each run gets a connected pipe and a calm Jeff, and after
        // pipe 0 is turned and pipe 1 pressed, both attacking and the connection are on.
        for (int run = 0; run < 2; run++)
        {
            Fresh();
            Section();
            JeffMovement jeff = Jeff();
            Use(valve);
            Press(pipes[0]);
            Assert.True(pipes[0].valve.active);
            Assert.False(jeff.aggressive);
            Host.Run(2.6f);
            Press(pipes[0]);
            Press(pipes[1]);
            Assert.True(ValvePiece.attacking && ValveConnector.ValveConnected);
        }
    }
}
