// The start: does the engine's and the rest of the game's part for the scripts, on the plain stand-in in stubs/.
// Builds one scene in code with blank placeholder clips, runs frames, calls the scripts' public calls and prints what changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

Random.InitState(7);
SceneManager.LoadScene("House");
var inventory = new List<string>();
AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
GameObject Make(string name, Vector3 position, Transform parent = null)
{
    var go = new GameObject(name);
    go.transform.parent = parent;
    go.transform.position = position;
    return go;
}
T Collide<T>(GameObject go, float radius, bool trigger = false) where T : Collider
{
    var c = go.AddComponent<T>();
    c.radius = radius;
    c.isTrigger = trigger;
    return c;
}
Door_Script Door(string name, Vector3 position, Door_Script.DoorState state, bool slide = false)
{
    var go = Make(name, position);
    go.tag = "Interactable";
    Collide<Collider>(go, 0.5f);
    var door = go.AddComponent<Door_Script>();
    (door.doorState, door.slide, door.itemToUnlock) = (state, slide, "Key");
    door.doorTransform = Make(name + " panel", position, go.transform).transform;
    door.animCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    door.openDoor = door.closeDoor = door.lockedDoor = door.unlockDoor = Clip(name + " sound", 1);
    return door;
}
void Use(Door_Script door, float seconds, bool action = true)
{
    if (action) door.Action(inventory.Contains(door.itemToUnlock));
    Host.Run(seconds);
    Console.WriteLine($"  {door.gameObject.name}{(action ? "" : ", later")}: {door.doorState}, angle {door.doorTransform.localEulerAngles.y:F0}, slid {door.doorTransform.localPosition.z:F2}, sounds: {Sounds()}");
}
string Sounds() => string.Join(", ", Object.FindObjectsOfType<AudioSource>().Select(a => $"{a.clip.name}{(a.loop ? $" (loop, blend {a.spatialBlend}, reaches {a.maxDistance})" : "")}"));

// The player: root tagged TurnOnOffPlayer, the body on layer LocalPlayer with the main camera.
var root = Make("Player root", new Vector3(0, 0, 0));
root.tag = "TurnOnOffPlayer";
root.AddComponent<DeathReceiver>();
var player = Make("Player", new Vector3(0, 0, 0), root.transform);
(player.tag, player.layer) = ("Player", LayerMask.NameToLayer("LocalPlayer"));
Collide<Collider>(player, 0.5f);
var eyes = Make("Camera", new Vector3(0, 0, 0), player.transform);
(eyes.tag, _) = ("MainCamera", eyes.AddComponent<Camera>());
var messages = Make("Canvas", new Vector3()).AddComponent<MessageSystem>();
messages.messageText = messages.gameObject.AddComponent<Text>();

var lamp = Make("Switch", new Vector3(3, 0, 0)).AddComponent<Switch>();
lamp.gameObject.AddComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Legacy Shaders/Diffuse"));
(lamp.Open_color, lamp.Close_color) = (new Color32(0, 255, 0, 255), new Color32(255, 0, 0, 255));

var ac = Make("AC", new Vector3(10, 2, 0)).AddComponent<AcScript>();
ac.tag = "Interactable";
(ac.audioLoop, ac.keyMove, ac.zombieSound) = (Clip("AC hum", 5), Clip("key move", 0.5f), Clip("prop zombie groan", 3));
ac.zombie = Make("Prop zombie", new Vector3(14, 0, 0));
var key = Make("Key", new Vector3(10, 2, 1)).AddComponent<Collectable_Items>();
(key.objectName, key.messageGrab, key.audioToPlay) = ("Key", "KeyGrab", Clip("pickup", 0.5f));
ac.key = key.transform;

var swing = Door("Swing door", new Vector3(-10, 0, 0), Door_Script.DoorState.closed);
var sliding = Door("Sliding door", new Vector3(-10, 0, 4), Door_Script.DoorState.closed, true);
sliding.doorRotation = 1.5f;
var locked = Door("Locked door", new Vector3(-10, 0, 8), Door_Script.DoorState.locked);
var exit = Door("Exit door", new Vector3(-10, 0, 12), Door_Script.DoorState.Load);
exit.levelToLoad = "Basement";
var wardDoor = Door("Ward door", new Vector3(1.8f, 0, 20), Door_Script.DoorState.closed);
var cellarDoor = Door("Cellar door", new Vector3(-1.8f, 0, 20), Door_Script.DoorState.locked);

var zombieObject = Make("Zombie", new Vector3(0, 0, 20));
var zombieAnimation = zombieObject.AddComponent<Animation>();
var agent = zombieObject.AddComponent<NavMeshAgent>();
agent.speed = 1;
var zombie = zombieObject.AddComponent<ZombieAI>();
zombie.colliders = new[] { Collide<CapsuleCollider>(zombieObject, 0.4f) };
zombie.eye = Make("Eye", new Vector3(0, 0, 20), zombieObject.transform).transform;
zombie.viewArea = Make("View area", new Vector3(0, 0, 20), zombieObject.transform);
Collide<Collider>(zombie.viewArea, 6, true);
zombie.viewArea.AddComponent<View>().zombieAI = zombie;
zombie.pathPoints = new[] { new Vector3(0, 0, 26), new Vector3(4, 0, 28), new Vector3(-4, 0, 28) }.Select(p => Make("Path point", p).transform).ToArray();
(zombie.unseenSounds, zombie.followingSounds, zombie.attackSound) = (new[] { Clip("zombie moan", 2) }, new[] { Clip("zombie roar", 1) }, Clip("zombie attack", 1));
string Zombie() => $"{zombieObject.transform.position}, {new[] { "idle", "walk", "attack", "death02" }.FirstOrDefault(zombieAnimation.IsPlaying)}, speed {agent.speed}";

Host.Run(0.02f);
Console.WriteLine($"Scene {SceneManager.GetActiveScene().name} built. Switch emission: {lamp.GetComponent<Renderer>().material.GetColor("_EmissionColor")}");
lamp.Open = true;
Host.Run(0.02f);
Console.WriteLine($"Switch opened, emission: {lamp.GetComponent<Renderer>().material.GetColor("_EmissionColor")}, shader {lamp.GetComponent<Renderer>().sharedMaterial.shader.name}");

Console.WriteLine("Doors:");
Use(swing, 0.1f);
Use(swing, 1, false);
Use(swing, 1);
Use(sliding, 1);
Use(locked, 1);
Use(exit, 0.1f);
Console.WriteLine($"  scene: {SceneManager.GetActiveScene().name}");

Console.WriteLine($"AC event: key at {key.transform.position}");
ac.Action(messages);
Host.Run(0.1f);
Console.WriteLine($"  0.1 s: key at {key.transform.position}, AC tag {ac.tag}, prop zombie {(ac.zombie == null ? "removed" : "there")}, message \"{messages.messageText.text}\", sounds: {Sounds()}");
foreach (var (until, at) in new[] { (1.0f, "1.1 s"), (0.95f, "2.05 s"), (0.15f, "2.2 s"), (2.0f, "4.2 s") })
{
    Host.Run(until);
    Console.WriteLine($"  {at}: message \"{messages.messageText.text}\", sounds: {Sounds()}");
}

Console.WriteLine($"Key: \"{key.messageGrab}\"");
key.Action();
inventory.Add(key.objectName);
Host.Run(0.02f);
Console.WriteLine($"  key {(key == null ? "removed" : "still there")}, sounds: {Sounds()}");
Use(locked, 1);
Use(locked, 1);

Console.WriteLine($"Zombie: {Zombie()}");
for (int i = 0; i < 3; i++)
{
    Host.Run(3);
    Console.WriteLine($"  wandering: {Zombie()}");
}
player.transform.position = zombieObject.transform.position + new Vector3(0, 0, -4);
Host.Run(0.1f);
Console.WriteLine($"  player walks in at {player.transform.position}: {Zombie()}");
for (int i = 0; i < 6 && !zombieAnimation.IsPlaying("attack"); i++) Host.Run(0.5f);
Console.WriteLine($"  attacks: {Zombie()}");
Host.Run(1.2f);
player.transform.position = new Vector3();
zombie.Restart();
zombie.stayStationary = true;
Host.Run(0.1f);
Console.WriteLine($"  restarted: {Zombie()}");
agent.SetDestination(wardDoor.transform.position);
Host.Run(1.5f);
agent.SetDestination(cellarDoor.transform.position);
Host.Run(3);
Console.WriteLine($"  walked into the doors: ward door {wardDoor.doorState} ({wardDoor.doorTransform.localEulerAngles.y:F0}), cellar door {cellarDoor.doorState}");
zombie.Die();
Host.Run(0.02f);
Console.WriteLine($"  died: {Zombie()}, agent {(agent.enabled ? "on" : "off")}, collider {(zombieObject.GetComponent<Collider>() == null ? "gone" : "there")}, view area {(zombie.viewArea == null ? "gone" : "there")}, AI {(zombie == null ? "removed" : "there")}");

Use(exit, 0.02f);
Console.WriteLine($"  scene: {SceneManager.GetActiveScene().name}, player {(player == null ? "unloaded" : "there")}");
Make("Loader", new Vector3()).AddComponent<LoadLevelScript>();
Host.Run(0.02f);
Console.WriteLine($"  LoadLevel loaded: {SceneManager.GetActiveScene().name}");

class DeathReceiver : MonoBehaviour
{
    void Death() => Console.WriteLine($"  {gameObject.name} received Death at {Time.time:F2} s");
}
