/*
 * Tests for ZombieAI: wandering, chasing on sight, hiding behind walls, attacking, Restart, Die
 * and opening doors. The constructor places the player 30 units back, out of sight, and a zombie
 * at the origin whose wandering leads it to z 3. The DeathReceiver on the player's parent counts
 * the deaths that attacks cause.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Build;

public class ZombieTests : SceneTest
{
    readonly GameObject player;
    readonly ZombieAI zombie;
    readonly NavMeshAgent agent;
    readonly Animation animation;
    readonly DeathReceiver root;

    public ZombieTests()
    {
        player = Player(new Vector3(0, 0, -30));
        zombie = Zombie(default, new Vector3(0, 0, 3));
        (agent, animation, root) = (zombie.GetComponent<NavMeshAgent>(), zombie.GetComponent<Animation>(), player.transform.parent.GetComponent<DeathReceiver>());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WandersToAPathPointWithItsSoundsRepeatingUnlessStationary(bool stationary)
    {
        zombie.stayStationary = stationary;
        var sounds = new HashSet<AudioSource>();
        // Runs at most 150 steps of 0.1 and stops once the zombie stands at z 3 and is walking.
        // Every audio source seen along the way is collected.
        for (int i = 0; i < 150 && !(zombie.transform.position.z == 3 && animation.IsPlaying("walk")); i++)
        {
            Host.Run(0.1f);
            sounds.UnionWith(Object.FindObjectsOfType<AudioSource>());
        }
        // A stationary zombie stays at z 0 idling. A moving one ends at its path point.
        Assert.Equal(stationary ? 0f : 3f, zombie.transform.position.z);
        // At least two distinct sources means the sounds were created more than once.
        Assert.True(animation.IsPlaying(stationary ? "idle" : "walk") && sounds.Count >= 2);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SeeingThePlayerStartsAChaseThatEndsAfterTimeFollowingUnlessFollowForever(bool forever)
    {
        (zombie.followForever, zombie.timeFollowing) = (forever, new Vector2(1, 1));
        player.transform.position = new Vector3(0, 0, -4);
        Host.Run(0.2f);
        // Seeing the player raises agent speed and walk animation speed to 2, from the wander
        // speed of 1.
        Assert.Equal((2f, 2f, true), (agent.speed, animation["walk"].speed, animation.IsPlaying("walk")));
        player.transform.position = new Vector3(0, 0, -40);
        // With timeFollowing (1, 1) the chase stops after about a second, unless followForever
        // keeps it going past z -5.
        Host.Run(3.5f);
        Assert.Equal((forever, true), (zombie.transform.position.z < -5, Object.FindObjectsOfType<AudioSource>().Length < 2));
        // A wall 2 units ahead blocks the view of the player 4 units ahead. Once it is removed,
        // speed 2 shows a new chase began.
        var wall = Make("", zombie.transform.position + new Vector3(0, 0, -2)).AddComponent<Collider>();
        player.transform.position = zombie.transform.position + new Vector3(0, 0, -4);
        Host.Run(1.5f);
        Object.Destroy(wall);
        Host.Run(0.2f);
        Assert.Equal(2f, agent.speed);
    }

    [Fact]
    public void AWallHidesThePlayerAndLeavingTheAreaStopsTheChecksUnlessChasing()
    {
        var wall = Make("", new Vector3(0, 0, -2)).AddComponent<Collider>();
        player.transform.position = new Vector3(0, 0, -4);
        Host.Run(0.5f);
        // The player leaves the area before the wall goes, so speed stays 1 and no chase starts.
        player.transform.position = new Vector3(0, 0, -7);
        Object.Destroy(wall);
        Host.Run(0.5f);
        Assert.Equal(1f, agent.speed);
        zombie.timeFollowing = new Vector2(1, 1);
        player.transform.position = new Vector3(0, 0, -4);
        for (int i = 0; i < 30; i++)
        {
            Host.Run(0.1f);
            // Keeping the player 8 units ahead each step checks that a chase, once begun by
            // re-entering at z -4, carries on.
            player.transform.position = zombie.transform.position + new Vector3(0, 0, -8);
        }
        Assert.True(zombie.transform.position.z < -4);
    }

    [Fact]
    public void AttackWithinOneUnitSendsDeathASecondLater()
    {
        player.transform.position = new Vector3(0, 0, -3);
        // From 3 units away the zombie closes to within one unit and attacks, but the death
        // arrives only a second later.
        Host.Run(1.5f);
        Assert.Equal((true, 0), (animation.IsPlaying("attack"), root.deaths));
        Assert.NotNull(Playing(zombie.attackSound));
        Host.Run(1);
        Assert.Equal(1, root.deaths);
    }

    [Fact]
    public void RestartPutsItBackAsItBeganAndWandering()
    {
        player.transform.position = new Vector3(0, 0, -3);
        Host.Run(2.5f);
        (zombie.transform.rotation, zombie.followForever) = (new Quaternion(0, 1, 0, 0), true);
        zombie.Restart();
        Host.Run(0.1f);
        Assert.Equal((default(Vector3), new Quaternion(0, 0, 0, 1), 1f, 3f, true, false), (zombie.transform.position, zombie.transform.rotation, agent.speed, animation["walk"].speed, animation.IsPlaying("idle"), zombie.followForever));
        Host.Run(10);
        // After Restart it wanders to z 3 again, and the death count stays at 1.
        Assert.Equal((3f, 1), (zombie.transform.position.z, root.deaths));
    }

    [Fact]
    public void DieLeavesABodyWithoutAIOrColliders()
    {
        Host.Run(0.1f);
        zombie.Die();
        Host.Run(0.02f);
        Assert.Equal((false, true, true, true), (agent.enabled, zombie.viewArea == null, zombie.GetComponent<CapsuleCollider>() == null, animation.IsPlaying("death02")));
        // The check goes through agent because zombie's own component is the one being removed.
        Assert.Null(agent.GetComponent<ZombieAI>());
    }

    [Fact]
    public void OpensClosedDoorsItTouchesButNotLockedOnes()
    {
        // The zombie stays at the origin, touching three doors 0.8 away. The closed solid door and
        // the closed trigger door open, while the locked one stays locked.
        zombie.stayStationary = true;
        var solid = Door("", new Vector3(0.8f, 0, 0), Door_Script.DoorState.closed);
        var trigger = Door("", new Vector3(-0.8f, 0, 0), Door_Script.DoorState.closed);
        var locked = Door("", new Vector3(0, 0, 0.8f), Door_Script.DoorState.locked);
        trigger.GetComponent<Collider>().isTrigger = true;
        Host.Run(0.1f);
        Assert.Equal(new[] { Door_Script.DoorState.opened, Door_Script.DoorState.opened, Door_Script.DoorState.locked }, new[] { solid.doorState, trigger.doorState, locked.doorState });
    }
}
