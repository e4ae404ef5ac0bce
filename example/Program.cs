// The start: plays the engine's and the rest of the game's part on the stand-in in stubs/. Builds one scene in code
// with blank placeholder clips, runs frames, makes the calls the game would make and prints what changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using static Build;

// A fixed seed makes every Random.Range call give the same values on each run.
Random.InitState(7);
SceneManager.LoadScene("House");
// Names of the items the player holds; Use tells each door whether this list contains its
// itemToUnlock.
var inventory = new List<string>();
GameObject Make(string name, float x, float z) => Build.Make(name, new Vector3(x, 0, z));
Door_Script Door(string name, float x, float z, Door_Script.DoorState state) => Build.Door(name, new Vector3(x, 0, z), state);
// Gives one entry per live AudioSource: its clip's name, plus the spatial blend and max distance
// for looping ones.
string Sounds() => string.Join(", ", Object.FindObjectsOfType<AudioSource>().Select(a => a.clip.name + (a.loop ? $" (loop, 3D {a.spatialBlend}, {a.maxDistance} m)" : "")));
// Calls Action, then runs frames and prints the state, the panel's y angle and its local z; with
// action false it only lets a motion already under way go on.
void Use(Door_Script door, float seconds, bool action = true)
{
    if (action) door.Action(inventory.Contains(door.itemToUnlock));
    Host.Run(seconds);
    Console.WriteLine($"{door.gameObject.name}: {door.doorState}, angle {door.doorTransform.localEulerAngles.y:F0}, slid {door.doorTransform.localPosition.z}");
}

var player = Player(new Vector3());
var messages = Make("Canvas", 0, 0).AddComponent<MessageSystem>();
messages.messageText = messages.gameObject.AddComponent<Text>();
var lamp = Make("Switch", 3, 0).AddComponent<Switch>();
lamp.gameObject.AddComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Legacy Shaders/Diffuse"));
(lamp.Open_color, lamp.Close_color) = (new Color32(0, 255, 0, 255), new Color32(255, 0, 0, 255));
var ac = Make("AC", 10, 0).AddComponent<AcScript>();
(ac.audioLoop, ac.keyMove, ac.zombieSound, ac.zombie) = (Clip("AC hum", 5), Clip("key move", 0.5f), Clip("prop zombie groan", 3), Make("Prop zombie", 14, 0));
var key = Make("Key", 10, 1).AddComponent<Collectable_Items>();
(key.objectName, key.messageGrab, key.audioToPlay, ac.key) = ("Key", "KeyGrab", Clip("pickup", 0.5f), key.transform);
var swing = Door("Swing door", -10, 0, Door_Script.DoorState.closed);
var sliding = Door("Sliding door", -10, 4, Door_Script.DoorState.closed);
(sliding.slide, sliding.doorRotation) = (true, 1.5f);
var locked = Door("Locked door", -10, 8, Door_Script.DoorState.locked);
// A Load door with the level it names; it is tried once without the key and once with it.
var exit = Door("Exit door", -10, 12, Door_Script.DoorState.Load);
exit.levelToLoad = "Basement";
// The ward and cellar doors stand 1.8 m on either side of the zombie's start at (0, 0, 20).
var wardDoor = Door("Ward door", 1.8f, 20, Door_Script.DoorState.closed);
var cellarDoor = Door("Cellar door", -1.8f, 20, Door_Script.DoorState.locked);

var zombie = Zombie(new Vector3(0, 0, 20), new Vector3(0, 0, 26), new Vector3(4, 0, 28), new Vector3(-4, 0, 28));
var (body, animation, agent) = (zombie.gameObject, zombie.GetComponent<Animation>(), zombie.GetComponent<NavMeshAgent>());
string Status() => $"{body.transform.position}, {new[] { "idle", "walk", "attack", "death02" }.FirstOrDefault(animation.IsPlaying)}, speed {agent.speed}";

// One frame, so that every behaviour gets Start before the first print.
Host.Run(0.02f);
Console.WriteLine($"Scene {SceneManager.GetActiveScene().name}, switch emission {lamp.GetComponent<Renderer>().material.GetColor("_EmissionColor").r} red");
lamp.Open = true;
Host.Run(0.02f);
Console.WriteLine($"Switch opened: emission {lamp.GetComponent<Renderer>().material.GetColor("_EmissionColor").g} green");
Use(swing, 0.1f);
// No action here: the swing gets a further second to finish before the third call closes it.
Use(swing, 1, false);
Use(swing, 1);
Use(sliding, 1);
Use(locked, 1);
Use(exit, 0.1f);
Console.WriteLine($"AC event, key at {key.transform.position}:");
ac.Action(messages);
// Each run is labelled with the total time since ac.Action: 0.1, then +1.0 = 1.1, +0.95 = 2.05,
// +0.15 = 2.2 and +2.0 = 4.2 s.
foreach (var (seconds, at) in new[] { (0.1f, "0.1"), (1.0f, "1.1"), (0.95f, "2.05"), (0.15f, "2.2"), (2.0f, "4.2") })
{
    Host.Run(seconds);
    Console.WriteLine($"  {at} s: \"{messages.messageText.text}\", sounds: {Sounds()}");
}
Console.WriteLine($"  key at {key.transform.position}, prop zombie gone {ac.zombie == null}");
Console.WriteLine($"Key: \"{key.messageGrab}\"");
key.Action();
// The inventory is kept here, so the key's name is added by hand after its Action.
inventory.Add(key.objectName);
Host.Run(0.02f);
Console.WriteLine($"  key gone {key == null}, sounds: {Sounds()}");
Use(locked, 1);
Use(locked, 1);
Host.Run(4);
Console.WriteLine($"Zombie wandering: {Status()}");
// Puts the player 4 m from the zombie, inside its view area's radius of 6.
player.transform.position = body.transform.position + new Vector3(0, 0, -4);
Host.Run(0.1f);
Console.WriteLine($"  sees the player: {Status()}");
Host.Run(1.5f);
Console.WriteLine($"  attacks: {Status()}");
Host.Run(1.2f);
player.transform.position = new Vector3();
zombie.Restart();
zombie.stayStationary = true;
Host.Run(0.1f);
Console.WriteLine($"  restarted: {Status()}");
// The agent is steered straight into each door in turn, to show what walking into them does to
// their state.
agent.SetDestination(wardDoor.transform.position);
Host.Run(1.5f);
agent.SetDestination(cellarDoor.transform.position);
Host.Run(3);
Console.WriteLine($"  walked into doors: {wardDoor.doorState}, {cellarDoor.doorState}");
zombie.Die();
Host.Run(0.02f);
Console.WriteLine($"  died: {Status()}, agent {agent.enabled}, collider, view area and AI gone {body.GetComponent<Collider>() == null && zombie.viewArea == null && zombie == null}");
// The key is now in the inventory, so this time the exit door is used with it.
Use(exit, 0.02f);
Console.WriteLine($"  scene: {SceneManager.GetActiveScene().name}, player unloaded {player == null}");
// LoadLevelScript acts in Start, so one frame must run before the scene is read.
Make("Loader", 0, 0).AddComponent<LoadLevelScript>();
Host.Run(0.02f);
Console.WriteLine($"  LoadLevel loads {SceneManager.GetActiveScene().name}");
