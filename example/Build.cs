// The scene's parts as the game's scenes hold them, built in code with blank placeholder clips; the tests build from them too.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

public static class Build
{
    /// <summary>
    /// The sample count is seconds times 44100, with one channel at 44100 Hz, so Clip("pickup",
    /// 0.5f) gets 22050 samples and a 0.5 s length; the int cast drops any partial sample.
    /// </summary>
    public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    public static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so the position below is a world position even
        // under a parent; a null parent leaves the object at the root.
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Every door built here is tagged Interactable, has a collider and a child panel as its
    /// doorTransform, needs an item named "Key" and gets four one-second clips.
    /// </summary>
    public static Door_Script Door(string name, Vector3 position, Door_Script.DoorState state)
    {
        var go = Make(name, position);
        (go.tag, _) = ("Interactable", go.AddComponent<Collider>());
        var door = go.AddComponent<Door_Script>();
        (door.doorState, door.itemToUnlock, door.doorTransform) = (state, "Key", Make(name + " panel", position, go.transform).transform);
        // Rises from 0 at time 0 to 1 at time 1.
        door.animCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        (door.openDoor, door.closeDoor, door.lockedDoor, door.unlockDoor) = (Clip("open", 1), Clip("close", 1), Clip("locked", 1), Clip("unlock", 1));
        return door;
    }

    /// <summary>
    /// Builds three levels: a root at the origin tagged TurnOnOffPlayer that holds the
    /// DeathReceiver, the Player-tagged child on layer LocalPlayer at position, and a
    /// MainCamera-tagged camera under it. The middle object is returned, not the root.
    /// </summary>
    public static GameObject Player(Vector3 position)
    {
        var root = Make("Player root", new Vector3());
        (root.tag, _) = ("TurnOnOffPlayer", root.AddComponent<DeathReceiver>());
        var player = Make("Player", position, root.transform);
        (player.tag, player.layer, _) = ("Player", LayerMask.NameToLayer("LocalPlayer"), player.AddComponent<Collider>());
        var eyes = Make("Camera", position, player.transform);
        (eyes.tag, _) = ("MainCamera", eyes.AddComponent<Camera>());
        return player;
    }

    public static ZombieAI Zombie(Vector3 position, params Vector3[] pathPoints)
    {
        var body = Make("Zombie", position);
        (_, body.AddComponent<NavMeshAgent>().speed) = (body.AddComponent<Animation>(), 1);
        var zombie = body.AddComponent<ZombieAI>();
        (zombie.colliders, zombie.eye, zombie.viewArea) = (new[] { body.AddComponent<CapsuleCollider>() }, Make("Eye", position, body.transform).transform, Make("View area", position, body.transform));
        (zombie.viewArea.AddComponent<Collider>().radius, zombie.viewArea.GetComponent<Collider>().isTrigger) = (6, true);
        // The view area is a child trigger of radius 6, and its View is handed the zombie it
        // belongs to.
        zombie.viewArea.AddComponent<View>().zombieAI = zombie;
        // Each point becomes a separate root object; with no points the array is empty.
        zombie.pathPoints = pathPoints.Select(p => Make("Path point", p).transform).ToArray();
        (zombie.unseenSounds, zombie.followingSounds, zombie.attackSound) = (new[] { Clip("zombie moan", 2) }, new[] { Clip("zombie roar", 1) }, Clip("zombie attack", 1));
        return zombie;
    }
}

public class DeathReceiver : MonoBehaviour
{
    public int deaths;

    /// <summary>
    /// Reached by name, as by a message, so it can stay private; each call adds one and prints the
    /// new count with the time to two decimals.
    /// </summary>
    void Death() => Console.WriteLine($"  {gameObject.name} received Death {++deaths} at {Time.time:F2} s");
}
