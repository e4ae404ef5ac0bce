/*
 * Checks Door_Script on the stub host. Each test builds one door with Build.Door, runs frames with
 * Host.Run and calls Action with or without the key. It then asserts the door's state, its panel's
 * angle or slide, the clip being played and the active scene. Where a test runs 0.02 s before the
 * first Action, that single frame lets Start set up the door first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Build;
using State = Door_Script.DoorState;

public class DoorsTests : SceneTest
{
    [Fact]
    public void ClosedDoorSwingsOpenWithItsSoundAndClosesOnTheNextAction()
    {
        // The door is placed off the origin so that the sound's position can be told apart from
        // it.
        var door = Door("", new Vector3(2, 0, 0), State.closed);
        Host.Run(0.02f);
        door.Action(false);
        Host.Run(0.1f);
        Assert.Equal(State.opened, door.doorState);
        // Five frames in, the panel is between closed and fully open; the full swing, checked
        // after another second, is 100 degrees.
        Assert.InRange(door.doorTransform.localEulerAngles.y, 1, 99);
        // The opening sound is placed at the door and is fully 3D, with a spatialBlend of 1.
        Assert.Equal((new Vector3(2, 0, 0), 1f), (Playing(door.openDoor).transform.position, Playing(door.openDoor).spatialBlend));
        Host.Run(1);
        Assert.Equal(100, door.doorTransform.localEulerAngles.y);
        door.Action(false);
        Host.Run(1);
        Assert.Equal((State.closed, 0f), (door.doorState, door.doorTransform.localEulerAngles.y));
    }

    [Fact]
    public void StartSetsAnOpenedDoorToItsOpenPose()
    {
        var door = Door("", default, State.opened);
        // doorRotation is changed before the first frame, so Start uses 90 for the open pose.
        door.doorRotation = 90;
        Host.Run(0.02f);
        Assert.Equal(90, door.doorTransform.localEulerAngles.y);
    }

    [Fact]
    public void LockedDoorOnlyUnlocksWithTheKeyAndStaysShut()
    {
        var door = Door("", default, State.locked);
        door.Action(false);
        Host.Run(0.1f);
        Assert.Equal(State.locked, door.doorState);
        Assert.NotNull(Playing(door.lockedDoor));
        // With the key, the door becomes closed rather than opening, and the unlock clip is
        // played.
        door.Action(true);
        Host.Run(0.5f);
        Assert.Equal((State.closed, 0f), (door.doorState, door.doorTransform.localEulerAngles.y));
        Assert.NotNull(Playing(door.unlockDoor));
    }

    [Fact]
    public void SlidingDoorMovesAlongLocalZ()
    {
        var door = Door("", default, State.closed);
        (door.slide, door.doorRotation) = (true, 1.5f);
        Host.Run(0.02f);
        door.Action(false);
        Host.Run(1);
        // For a sliding door, doorRotation serves as the slide distance: 1.5 along local z, while
        // the angle stays 0.
        Assert.Equal((new Vector3(0, 0, 1.5f), 0f), (door.doorTransform.localPosition, door.doorTransform.localEulerAngles.y));
    }

    [Fact]
    public void LoadDoorGoesThroughLoadLevelToItsLevelOnlyWithTheKey()
    {
        // Loading House first lets the test see that the scene does not change without the key.
        SceneManager.LoadScene("House");
        var door = Door("", default, State.Load);
        door.levelToLoad = "Basement";
        door.Action(false);
        Host.Run(0.1f);
        Assert.Equal("House", SceneManager.GetActiveScene().name);
        Assert.NotNull(Playing(door.lockedDoor));
        door.Action(true);
        Host.Run(0.02f);
        // With the key, the active scene becomes LoadLevel, and loading it destroys the door along
        // with every other object.
        Assert.Equal(("LoadLevel", true), (SceneManager.GetActiveScene().name, door == null));
        // A new LoadLevelScript, whose Start in the next frame loads the level the door stored.
        Make("", default).AddComponent<LoadLevelScript>();
        Host.Run(0.02f);
        Assert.Equal("Basement", SceneManager.GetActiveScene().name);
    }
}
