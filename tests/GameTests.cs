/*
 * Drives the game through Program.Start and Program.Play the way typed command lines would, then
 * checks scene objects, animator bools, velocities, stamina and console output. Program.Start
 * rebuilds the named scene from nothing, so each test begins fresh. The constructor redirects the
 * console to a per-test buffer and resets the static moving flags and frame time, which would
 * otherwise carry over between tests. Because the engine state is static, the assembly attribute
 * turns off parallel test runs. Expected positions follow from the fixed 0.02 s frame: speed 2 for
 * 50 frames moves 2 units.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Lvl1 route at 0.04 units a frame: right 200 to x 5, up 38 onto Key1 at y 1.52, down 88 onto
    /// Key2 at y -2, up 50 back to y 0, then left 140 to x -0.6, inside the door box at x -1.
    /// </summary>
    static readonly string[] Lvl1Win = { "RightArrow 200", "UpArrow 38", "DownArrow 88", "UpArrow 50", "LeftArrow 140" };
    /// <summary>
    /// xUnit builds a new instance per test, so each test sees only its own console output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Player.moving = Player2.moving = false;
        // One test changes the frame time, so every test starts again from 0.02 s.
        Time.deltaTime = 0.02f;
    }

    static GameObject Get(string name) => Program.Get(name);

    static Vector3 At(string name) => Get(name).transform.position;

    static float Stamina() => Get("Stamina").GetComponent<Slider>().value;

    static float Tilt() => Get("Camera").transform.rotation.eulerAngles.z;

    static Vector2 Velocity(string name) => Get(name).GetComponent<Rigidbody2D>().velocity;

    static void Play(string scene, params string[] lines)
    {
        Program.Start(scene);
        foreach (var line in lines)
            Program.Play(line);
    }

    /// <summary>
    /// Walks the player to about x 5 (200 frames at 0.04 in Lvl1, 235 at 0.034 in Lvl2), then idles
    /// for up to 400 frames until the Alamat banner shows.
    /// </summary>
    static void Spot(string scene)
    {
        Play(scene, scene == "Lvl1" ? "RightArrow 200" : "RightArrow 235");
        for (int i = 0; i < 400 && !Get("Alamat").activeSelf; i++)
            Program.Play("none 1");
    }

    static void AssertDoor(string door, bool open)
    {
        Assert.Equal(open, Get(door).GetComponent<Animator>().GetBool("Open"));
        Assert.Equal(open, Get(door).GetComponent<BoxCollider2D>().isTrigger);
    }

    [Fact]
    public void Intro_loads_Lvl1_after_twelve_seconds()
    {
        // 600 frames of 0.02 s make 12 s, and the scene switch must come within the next 20
        // frames.
        Play("Intro", "none 600");
        Assert.Equal("Intro", Engine.scene);
        Program.Play("none 20");
        Assert.Equal("Lvl1", Engine.scene);
    }

    [Fact]
    public void Arrow_keys_walk_face_and_turn_the_flashlight_in_both_levels()
    {
        Play("Lvl1", "RightArrow 50");
        var animator = Get("Bill").GetComponent<Animator>();
        // 50 frames at speed 2 and 0.02 s move 2 units, from -3 to -1.
        Assert.Equal(-1, At("Bill").x, 3);
        Assert.True(animator.GetBool("Right") && Player.moving);
        Assert.Equal(0.56f, Get("Flashlight").transform.localPosition.x);
        Program.Play("none 1");
        // One frame without keys turns Right into Rightstay and clears the moving flag.
        Assert.True(animator.GetBool("Rightstay"));
        Assert.False(Player.moving);
        Play("Lvl2", "UpArrow 50");
        Assert.Equal(1.7, At("Bill2").y, 3);
        Assert.True(Get("Bill2").GetComponent<Animator>().GetBool("Up") && Player2.moving);
    }

    [Theory]
    [InlineData("Lvl1", "Bill", 2f, 4f)]
    [InlineData("Lvl2", "Bill2", 1.7f, 2.9f)]
    public void LeftShift_runs_and_drains_stamina(string scene, string player, float walk, float run)
    {
        Play(scene, "RightArrow+LeftShift 50");
        // The first frame moves at walking speed and the other 49 at running speed. In Lvl1 that
        // gives -3 + (2 + 49 × 4) × 0.02 = 0.96.
        Assert.Equal(-3 + (walk + 49 * run) * 0.02, At(player).x, 3);
        Assert.Equal(51, Stamina());
    }

    [Fact]
    public void LeftShift_at_ten_stamina_or_less_walks_and_stamina_refills_without_it()
    {
        Play("Lvl1", "LeftShift 95");
        var x = At("Bill").x;
        Program.Play("RightArrow+LeftShift 10");
        // 10 frames at walking speed 2 cover 0.4, so the shift key no longer makes the player run.
        Assert.Equal(x + 0.4, At("Bill").x, 3);
        Assert.Equal(0, Stamina());
        Program.Play("none 80");
        Assert.Equal(10, Stamina());
    }

    [Fact]
    public void Cameras_follow_their_player_within_bounds()
    {
        Play("Lvl1", "none 1");
        // With the player at x -3, the camera is held at xmin 0.
        Assert.Equal(0, At("Camera").x);
        Program.Play("RightArrow 150");
        // The expected values put the camera 2 units right of the player: x 3 gives 5 in Lvl1, x
        // 0.4 gives 2.4 in Lvl2, and y 1.7 is held at ymax 1.
        Assert.Equal(5, At("Camera").x, 3);
        Assert.Equal(0, At("Camera").y);
        Play("Lvl2", "RightArrow 100", "UpArrow 50");
        Assert.Equal(2.4, At("Camera").x, 3);
        Assert.Equal(1, At("Camera").y);
    }

    [Fact]
    public void Camera_sways_while_the_player_moves_and_shakes_for_two_seconds()
    {
        Play("Lvl1", "RightArrow 10");
        Assert.NotEqual(0, Tilt());
        Program.Play("none 1");
        Assert.Equal(0, Tilt());
        Program.Play("send Camera TriggerShake");
        // While shaking, the camera leaves z -10. 101 frames outlast the two-second shake of 100
        // frames.
        Assert.NotEqual(-10, At("Camera").z);
        Program.Play("none 101");
        Assert.Equal(-10, At("Camera").z);
        Play("Lvl2", "RightArrow 10");
        Assert.NotEqual(0, Tilt());
    }

    [Theory]
    [InlineData("Lvl1", "Ghost")]
    [InlineData("Lvl2", "Ghost21")]
    public void Ghost_patrols_and_turns_back_out_of_its_room(string scene, string ghost)
    {
        // The ghost starts at x 8 with speed 1, inside a room spanning x 1 to 11.
        Play(scene, "none 100");
        Assert.Equal(9.98, At(ghost).x, 3);
        Program.Play("none 200");
        Assert.Equal(-1, Velocity(ghost).x);
        Assert.Equal(8.62, At(ghost).x, 2);
    }

    [Theory]
    [InlineData("Lvl1", "Ghost")]
    [InlineData("Lvl2", "Ghost21")]
    public void Ghost_halts_alerts_and_screams_then_chases_a_player_still_in_range(string scene, string ghost)
    {
        Spot(scene);
        Assert.True(Get("Alamat").activeSelf);
        Assert.Equal(0, Velocity(ghost).x);
        Program.Play("none 35");
        Assert.False(Get("Alamat").activeSelf);
        // After the alert, the ghost chases diagonally towards the player, and the scream plays
        // exactly once.
        Assert.Equal(new Vector2(-1.6f, -1.6f), Velocity(ghost));
        Assert.Single(Regex.Matches(output.ToString(), ghost + " plays nani"));
    }

    [Theory]
    [InlineData("Lvl1", "Ghost")]
    [InlineData("Lvl2", "Ghost21")]
    public void Ghost_walks_on_when_the_player_leaves_its_sight_within_half_a_second(string scene, string ghost)
    {
        Spot(scene);
        Program.Play("DownArrow 10");
        Program.Play("none 35");
        Assert.False(Get("Alamat").activeSelf);
        Assert.Equal(new Vector2(-1.6f, 0), Velocity(ghost));
        // A single frame of 0.12 s moves the player back up in one step. The frame time is
        // restored right away so later frames use 0.02 s.
        Time.deltaTime = 0.12f;
        Program.Play("UpArrow 1");
        Time.deltaTime = 0.02f;
        Program.Play("none 10");
        Assert.False(Get("Alamat").activeSelf);
        Assert.Equal(-1.6f, Velocity(ghost).y);
    }

    [Theory]
    [InlineData("Lvl1", "Ghost", "Bill")]
    [InlineData("Lvl2", "Ghost21", "Bill2")]
    public void Chasing_ghost_that_reaches_the_player_ends_the_game(string scene, string ghost, string player)
    {
        Spot(scene);
        Program.Play("none 100");
        Assert.True(Get("Gameover").activeSelf);
        Assert.Equal(0, Get(ghost).GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0, Get(player).GetComponent<SpriteRenderer>().color.a);
        Assert.False(Get("Flashlight").activeSelf);
        Assert.True(Get(player).GetComponent<AudioSource>().mute);
        var at = At(player);
        // After game over, held arrow keys no longer move the player.
        Program.Play("RightArrow 20");
        Assert.Equal(at, At(player));
    }

    [Fact]
    public void Lvl1_door_shuts_behind_the_player_and_both_keys_open_it_to_win()
    {
        // This first step carries the player past the door at x -1, which then shuts behind them.
        Play("Lvl1", Lvl1Win[0]);
        AssertDoor("Door", false);
        Program.Play(Lvl1Win[1]);
        // Picking up Key1 shows only its icon and makes the key transparent.
        Assert.True(Get("Icon1").activeSelf);
        Assert.False(Get("Icon2").activeSelf);
        Assert.Equal(0, Get("Key1").GetComponent<SpriteRenderer>().color.a);
        Program.Play(Lvl1Win[2]);
        Assert.True(Get("Icon2").activeSelf);
        AssertDoor("Door", true);
        Program.Play(Lvl1Win[3]);
        Program.Play(Lvl1Win[4]);
        Assert.True(Get("Win").activeSelf);
        Assert.True(Get("Bill").GetComponent<Player>().Endgame);
    }

    [Fact]
    public void Lvl1_shut_door_does_nothing_before_the_keys_are_found()
    {
        // Three tries: walking back with no key, taking only Key1, and taking only Key2. The door
        // stays shut each time.
        Play("Lvl1", "RightArrow 100", "LeftArrow 75");
        AssertDoor("Door", false);
        Assert.False(Get("Win").activeSelf);
        Play("Lvl1", "RightArrow 200", "UpArrow 38", "DownArrow 30", "UpArrow 30");
        AssertDoor("Door", false);
        Play("Lvl1", "RightArrow 200", "DownArrow 50", "UpArrow 20", "DownArrow 20");
        AssertDoor("Door", false);
    }

    [Fact]
    public void Lvl2_exit_stays_shut_with_two_keys_and_opens_with_three_to_win()
    {
        // This route collects Key22 and Key21, and with two of the three keys the exit at x 12
        // stays shut.
        Play("Lvl2", "RightArrow 176", "UpArrow 45", "DownArrow 30", "UpArrow 30", "DownArrow 103", "RightArrow 59", "UpArrow 35", "DownArrow 35", "UpArrow 35");
        AssertDoor("Door21", false);
        Assert.True(Get("Icon22").activeSelf && Get("Icon21").activeSelf);
        Program.Play("RightArrow 200");
        AssertDoor("Door22", false);
        Assert.False(Get("Win").activeSelf);
        // Walking back down to Key23 at (9, -2) opens the exit, and walking through it then wins.
        Program.Play("LeftArrow 83");
        Program.Play("DownArrow 35");
        AssertDoor("Door22", true);
        Program.Play("UpArrow 35");
        Program.Play("RightArrow 83");
        Assert.True(Get("Win").activeSelf);
        Assert.True(Get("Bill2").GetComponent<Player2>().Endgame);
        // Key23 alone shows its icon but leaves the exit shut.
        Play("Lvl2", "RightArrow 235", "DownArrow 59", "RightArrow 118", "UpArrow 35", "DownArrow 35");
        Assert.True(Get("Icon23").activeSelf);
        AssertDoor("Door22", false);
    }

    [Fact]
    public void Buttons_load_their_scenes()
    {
        // Buttons are pressed as messages to the GameCenter objects, and a restart puts the player
        // back at x -3.
        Play("Lvl1", "RightArrow 10", "send GameCenter btnRestart");
        Assert.Equal(("Lvl1", -3f), (Engine.scene, At("Bill").x));
        Program.Play("send GameCenter btnNextlvl");
        Assert.Equal("Lvl2", Engine.scene);
        Program.Play("RightArrow 10");
        Program.Play("send GameCenter2 btnRestart");
        Assert.Equal(("Lvl2", -3f), (Engine.scene, At("Bill2").x));
        Program.Play("send GameCenter2 btnBack");
        Assert.Equal("Lvl1", Engine.scene);
    }

    [Fact]
    public void Footsteps_play_until_the_game_ends()
    {
        Play("Lvl1", "send Bill walksound");
        Assert.Contains("Bill plays footstep", output.ToString());
        foreach (var line in Lvl1Win)
            Program.Play(line);
        // Output is cleared after the win, so only the next footstep call is checked.
        output.GetStringBuilder().Clear();
        Program.Play("send Bill walksound");
        Assert.DoesNotContain("footstep", output.ToString());
        Play("Lvl2", "send Bill2 walksound");
        Assert.Contains("Bill2 plays footstep", output.ToString());
    }
}
