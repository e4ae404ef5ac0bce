/*
 * Tests for the item components: spawned audio from CreateAudioSystem, Switch emission colours,
 * pickup of Collectable_Items, the scripted AcScript event and MessageSystem timing. Each test
 * builds objects with the Build helpers, moves the scene forward with Host.Run and then checks
 * positions, audio sources, materials or message text.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Build;

public class ItemsTests : SceneTest
{
    [Fact]
    public void CreateAudioPlaysAtTheObjectKeepsLoopsAndRemovesOneShotsAfterTheClip()
    {
        var go = Make("", new Vector3(1, 2, 3));
        var clip = Clip("", 1);
        // The source created with the true flags follows the object and is fully 3D (spatialBlend
        // 1). The one created with false flags stays where it was made and is 2D.
        var loop = CreateAudioSystem.CreateAudio(go, clip, true, true, true).GetComponent<AudioSource>();
        var once = CreateAudioSystem.CreateAudio(go, clip, false, false, false).GetComponent<AudioSource>();
        // Moving the object after creation is what tells a source that follows it from one that
        // was only placed there.
        go.transform.position = new Vector3(5, 0, 0);
        Assert.Equal((new Vector3(5, 0, 0), 1f), (loop.transform.position, loop.spatialBlend));
        Assert.Equal((new Vector3(1, 2, 3), 0f), (once.transform.position, once.spatialBlend));
        Host.Run(1.1f);
        // The 1.1 run outlasts the clip created with length 1. Unity's overloaded == makes the
        // destroyed one-shot compare equal to null.
        Assert.True(once == null && loop.isPlaying);
    }

    [Fact]
    public void SwitchColoursItsOwnMaterialCopyWithOpen()
    {
        var shared = new Material(Shader.Find("Unlit"));
        var lamp = Make("", default).AddComponent<Switch>();
        lamp.gameObject.AddComponent<Renderer>().sharedMaterial = shared;
        (lamp.Open_color, lamp.Close_color) = (new Color32(0, 255, 0, 255), new Color32(255, 0, 0, 255));
        Host.Run(0.02f);
        // Reading Renderer.material gives the renderer's own instance. The asserts below show
        // Switch replaced the Unlit shared material with a Standard one.
        var copy = lamp.GetComponent<Renderer>().material;
        Assert.Equal("Standard", copy.shader.name);
        // The closed colour (255, 0, 0, 255) shows up as emission Color(1, 0, 0).
        Assert.Equal(new Color(1, 0, 0), copy.GetColor("_EmissionColor"));
        lamp.Open = true;
        Host.Run(0.02f);
        Assert.Equal(new Color(0, 1, 0), copy.GetColor("_EmissionColor"));
        // The shared material keeps its default emission, so only the copy was coloured.
        Assert.Equal(default, shared.GetColor("_EmissionColor"));
    }

    [Fact]
    public void PickupTranslatesItsMessageAndItsSoundOutlivesTheItem()
    {
        var item = Make("", default).AddComponent<Collectable_Items>();
        (item.messageGrab, item.audioToPlay) = ("KeyGrab", Clip("", 1));
        Host.Run(0.02f);
        // After one frame the key in messageGrab has been replaced by its translated text.
        Assert.Equal("You picked up a key.", item.messageGrab);
        item.Action();
        Host.Run(0.1f);
        // The item is gone within 0.1 while its clip still plays, so the sound lives on another
        // object.
        Assert.True(item == null && Playing(item.audioToPlay) != null);
        Host.Run(1);
        // One more second passes the clip's length, and by then every AudioSource has been
        // removed.
        Assert.Empty(Object.FindObjectsOfType<AudioSource>());
    }

    [Fact]
    public void AcEventMovesTheKeyShowsTwoTimedMessagesAndRemovesTheZombie()
    {
        var ac = Make("", new Vector3(0, 2, 0)).AddComponent<AcScript>();
        (ac.tag, ac.audioLoop, ac.keyMove, ac.zombieSound) = ("Interactable", Clip("", 1), Clip("", 0.5f), Clip("", 3));
        (ac.key, ac.zombie) = (Make("", new Vector3(0, 2, 1)).transform, Make("", new Vector3(4, 0, 0)));
        var messages = Messages();
        ac.Action(messages);
        Host.Run(0.1f);
        // After the event the object is no longer tagged Interactable and the key has moved from z
        // 1 to z -1.
        Assert.Equal(("Untagged", -1f), (ac.tag, ac.key.position.z));
        Assert.True(ac.zombie == null);
        // The zombie sound plays at the zombie's old position (4, 0, 0) even though the zombie was
        // removed.
        Assert.Equal(new Vector3(4, 0, 0), Playing(ac.zombieSound).transform.position);
        var hum = Playing(ac.audioLoop);
        Assert.Equal((true, 20f, 1f), (hum.loop, hum.maxDistance, hum.spatialBlend));
        Assert.Equal(I2.Loc.ScriptLocalization.Get("AC1"), messages.messageText.text);
        // The key sound has not started at 0.1 but is playing by 1.1.
        Assert.Null(Playing(ac.keyMove));
        Host.Run(1);
        Assert.NotNull(Playing(ac.keyMove));
        Host.Run(0.95f);
        // Timeline: first message at 0.1, cleared by 2.05, second message by 2.2, cleared by 4.2.
        Assert.Equal("", messages.messageText.text);
        Host.Run(0.15f);
        Assert.Equal(I2.Loc.ScriptLocalization.Get("AC2"), messages.messageText.text);
        Host.Run(2);
        Assert.Equal("", messages.messageText.text);
    }

    /// <summary>
    /// Builds a MessageSystem whose messageText is a Text on the same object.
    /// </summary>
    static MessageSystem Messages()
    {
        var messages = Make("", default).AddComponent<MessageSystem>();
        messages.messageText = messages.gameObject.AddComponent<Text>();
        return messages;
    }

    [Fact]
    public void ANewerMessageIsNotClearedByTheTimerOfAnOlderOne()
    {
        var messages = Messages();
        messages.PlayMessage("old", 1);
        Host.Run(0.5f);
        messages.PlayMessage("new", 1);
        // The old message's 1 second timer ran out at 1.0, but the new one's runs until 1.5. At
        // 1.4 the newer text must still show.
        Host.Run(0.9f);
        Assert.Equal("new", messages.messageText.text);
    }
}
