/*
 * These tests drive the example level through Level.Feed with the console's line syntax, then
 * check the positions, flag holders, score texts and bullet lifetimes that result. The constructor
 * rebuilds the level before each test, so the scene and Time.time start from zero. Frame counts
 * are chosen against the fixed 0.02 s step, so 50 frames make 1 s. Get, At and RedBullets search
 * the scene by name, which finds bullet copies by their "(Clone)" names and never finds prefabs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the example's level and feeds it lines as the example does. The stand-in's scene
/// is static, so the tests stay in this one class, which xunit runs one test at a time.
/// </summary>
public class JobTests
{
    public JobTests() => Level.Build();

    /// <summary>
    /// Get throws, failing the test, when no object has the name, because First throws on no match.
    /// </summary>
    static GameObject Get(string name) => PlayerLoop.scene.First(g => g.name == name);
    static Vector3 At(string name) => Get(name).transform.position;
    static List<GameObject> RedBullets() => PlayerLoop.scene.Where(g => g.name == "RedBullet(Clone)").ToList();

    [Fact]
    public void Player_moves_stops_on_the_ground_and_jumps_only_from_it()
    {
        // Red starts at x=-10, so x > -8 means it covered more than 2 units in 10 frames (0.2 s).
        // The next "10", with no axis, must leave x exactly unchanged.
        Level.Feed("10 Horizontal=1");
        float x = At("Red").x;
        Assert.True(x > -8);
        Level.Feed("10");
        Assert.Equal(x, At("Red").x);

        // Space is held for one frame, and the 25 frames after it (0.5 s) must lift Red above y=3.
        // A second press while airborne must not lift it further, and after 100 more frames it
        // must rest at y=0.5, to one decimal place.
        Level.Feed("1 Space");
        Level.Feed("25");
        Assert.True(At("Red").y > 3);
        Level.Feed("1 Space");
        Level.Feed("100");
        Assert.Equal(0.5f, At("Red").y, 1);
    }

    [Fact]
    public void Direction_is_the_last_one_moved_in_and_vertical_beats_horizontal()
    {
        var red = Get("Red").GetComponent<movementController>();
        // The empty "1" that follows shows the direction is kept after the axis is released.
        Level.Feed("1 Horizontal=-1");
        Level.Feed("1");
        Assert.Equal(movementController.Direction.Left, red.direction);
        Level.Feed("1 Horizontal=1 Vertical=-1");
        Assert.Equal(movementController.Direction.Down, red.direction);
    }

    [Fact]
    public void Shot_goes_the_last_direction_once_within_fireDelay_and_is_gone_after_5_s()
    {
        // F is pressed, released for a frame and pressed again, so GetKeyDown is true on both
        // presses, yet only one bullet may appear.
        Level.Feed("20 Horizontal=-1");
        Level.Feed("1 F");
        Level.Feed("1");
        Level.Feed("1 F");
        var bullet = Assert.Single(RedBullets());
        Assert.True(bullet.transform.position.x < At("Red").x);

        // The shot comes in frame 21, at Time.time 0.40. At 5.26 the bullet must still exist, and
        // after 15 more frames, at 5.56, it must be gone, which brackets 0.40 + 5 = 5.40.
        Level.Feed("240");
        Assert.Contains(bullet, PlayerLoop.scene);
        Level.Feed("15");
        Assert.Empty(RedBullets());
    }

    [Fact]
    public void Bullet_strips_the_opposing_carriers_flag_and_dies_on_the_ground()
    {
        var blue = Get("Blue").GetComponent<movementController>();
        Level.Feed("54 Horizontal2=-1");
        Level.Feed("10 Horizontal2=1");
        Assert.True(blue.hasFlag);

        // One frame with Horizontal=1 turns Red to face right before it fires.
        Level.Feed("1 Horizontal=1");
        Level.Feed("1 F");
        Level.Feed("10");
        Assert.False(blue.hasFlag);
        Assert.Null(blue.flag);
        // The stripped flag must be back at its start, 1.2 × -10 = -12.
        Assert.Equal(-12, At("RedFlag").x);
        var first = Assert.Single(RedBullets());

        // Twenty frames with Vertical=-1 turn Red to face down before the next shot. The downward
        // bullet must be removed within 5 frames, leaving only the first one.
        Level.Feed("20 Vertical=-1");
        Level.Feed("1 F");
        Assert.Equal(2, RedBullets().Count);
        Level.Feed("5");
        Assert.Equal(new[] { first }, RedBullets());
    }

    [Fact]
    public void Player_carries_the_other_sides_flag_but_not_its_own()
    {
        var blue = Get("Blue").GetComponent<movementController>();
        // Ten frames walking left bring Red toward its own flag at -12, but it must not pick the
        // flag up.
        Level.Feed("10 Horizontal=-1");
        Assert.Null(Get("Red").GetComponent<movementController>().flag);
        Assert.Equal(-12, At("RedFlag").x);

        Level.Feed("54 Horizontal2=-1");
        Assert.Same(Get("RedFlag"), blue.flag);
        Level.Feed("10 Horizontal2=1");
        Assert.Equal(At("Blue").x, At("RedFlag").x);
        // A carried flag must follow its carrier at the same x and 1.5 above it.
        Assert.Equal(At("Blue").y + 1.5f, At("RedFlag").y);
    }

    [Fact]
    public void Flag_brought_to_ones_own_base_scores_and_goes_home()
    {
        var manager = Get("GameManager").GetComponent<GameManager>();
        // Fifteen frames left bring Red near its own flag without scoring. Then 70 frames right
        // reach Blue's flag at 12, and 70 frames left carry it back toward Red's base at -15. That
        // must score exactly one point and return BlueFlag to 12.
        Level.Feed("15 Horizontal=-1");
        Assert.Equal("RED SCORE: 0", manager.redText.text);

        Level.Feed("70 Horizontal=1");
        Assert.True(Get("Red").GetComponent<movementController>().hasFlag);
        Level.Feed("70 Horizontal=-1");
        Assert.Equal("RED SCORE: 1", manager.redText.text);
        Assert.Equal("BLUE SCORE: 0", manager.blueText.text);
        Assert.False(Get("Red").GetComponent<movementController>().hasFlag);
        Assert.Equal(12, At("BlueFlag").x);
    }

    [Fact]
    public void Platforms_turn_at_their_limits()
    {
        var heights = new List<float>();
        var places = new List<float>();
        // The loop samples 400 single frames, which is 8 s. The small margins past 6, 7 and 3
        // allow for a sample taken on the frame a platform passes its limit.
        for (int i = 0; i < 400; i++)
        {
            Level.Feed("1");
            heights.Add(At("HoverPlatform").y);
            places.Add(At("MoverPlatform").x);
        }
        Assert.InRange(heights.Max(), 6, 6.05f);
        Assert.InRange(heights.Min(), 2.95f, 3);
        Assert.InRange(places.Max(), 7, 7.05f);
        Assert.InRange(places.Min(), 2.95f, 3);
    }

    [Fact]
    public void Asteroid_tumbles_at_its_rate()
    {
        // Fifty frames make 1 s, so the test expects tumble to be added as degrees per second
        // about z.
        Level.Feed("50");
        Assert.Equal(45, Get("Asteroid").transform.eulerAngles.z, 3);
    }

    [Fact]
    public void Test_controller_moves_jumps_and_dashes_with_Z_held()
    {
        var body = Get("TestBall").GetComponent<Rigidbody>();
        Level.Feed("10 Horizontal=1");
        Assert.True(At("TestBall").x > 0);

        // After one frame holding Space and one more frame, the upward speed must exceed 4.
        Level.Feed("1 Space");
        Level.Feed("1");
        Assert.True(body.velocity.y > 4);

        float speed = body.velocity.x;
        // Z is held across three lines so that D and A are each pressed while Z is already down.
        // The body's mass is 1, so x speed must rise by exactly dashForce (10) after D and fall
        // back by 10 after A.
        Level.Feed("1 Z");
        Level.Feed("1 Z D");
        Level.Feed("1 Z");
        Assert.Equal(speed + 10, body.velocity.x, 3);
        Level.Feed("1 Z A");
        Level.Feed("1 Z");
        Assert.Equal(speed, body.velocity.x, 3);
    }

    [Fact]
    public void PlayerMovement_pushes_its_body_along_the_axes()
    {
        // MovementBall starts at x=0, z=-6, and the Vertical axis must move it along z rather than
        // y.
        Level.Feed("10 Horizontal=1");
        Assert.True(At("MovementBall").x > 0);
        Level.Feed("10 Vertical=1");
        Assert.True(At("MovementBall").z > -6);
    }
}
