/*
 * Checks the mini-game scene after a fresh desktop start and a click on MiniGame.exe. Held keys
 * move the player, and the road material's values, the animator parameters, the parallax layer,
 * the ground loop, the roadside objects on their Bezier route and the camera follow are compared
 * with numbers worked from player.velocita.y.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene 1, reached from the desktop's MiniGame.exe icon and walked by holding keys, as the host does.
public class MiniGameTests
{
    readonly PlayerMovement2 player;
    readonly Material road;

    public MiniGameTests()
    {
        Host.Start();
        Host.Run(":click MiniGame.exe");
        player = Host.Find<PlayerMovement2>();
        road = player.m;
    }

    /// <summary>
    /// Roadside objects are found by renderer type plus Object, so Roadside&lt;Image&gt;() looks
    /// for ImageObject.
    /// </summary>
    static BezierFollow Roadside<T>() => Host.Find<BezierFollow>(typeof(T).Name + "Object");

    [Fact]
    public void HoldingWAndSWalksTheRoadAndDrivesTheAnimator()
    {
        Animator animator = player.GetComponent<Animator>();
        float start = road.GetFloat("_VerticalPosition");
        // Each of the ten held frames adds velocita.y to both the total and the position.
        Host.Run(":hold w 10");
        Assert.Equal(10 * player.velocita.y, road.GetFloat("_VerticalTotalPosition"), 5);
        Assert.Equal(player.velocita.y, road.GetFloat("_VerticalSpeed"));
        Assert.Equal(start + 10 * player.velocita.y, road.GetFloat("_VerticalPosition"), 5);
        Assert.Equal((1f, 1f, true, 0.75f), (animator.GetFloat("MoveY"), animator.GetFloat("LastMoveY"), animator.GetBool("PlayerMoving"), animator.GetFloat("Velocita")));

        // A frame with no key held stops the speed and MoveY, but LastMoveY keeps the last
        // direction.
        Host.Frames(1);
        Assert.Equal(0f, road.GetFloat("_VerticalSpeed"));
        Assert.Equal((0f, 1f, false), (animator.GetFloat("MoveY"), animator.GetFloat("LastMoveY"), animator.GetBool("PlayerMoving")));

        Host.Run(":hold s 4");
        // Ten steps forward, then four back, leave six.
        Assert.Equal(6 * player.velocita.y, road.GetFloat("_VerticalTotalPosition"), 5);
        Assert.Equal((-1f, -1f), (animator.GetFloat("MoveY"), animator.GetFloat("LastMoveY")));
    }

    [Fact]
    public void ParallaxLayerTakesTheRoadsValuesTimesSmooth()
    {
        Host.Run(":hold w 10");
        TakeDataFromMainMaterial layer = Host.Find<TakeDataFromMainMaterial>();
        foreach (string value in new[] { "_VerticalTotalPosition", "_VerticalPosition", "_VerticalSpeed", "_HorizontalPosition", "_HorizontalSpeed" })
            Assert.Equal(road.GetFloat(value) * layer.smooth, layer.second.GetFloat(value), 5);
    }

    [Fact]
    public void GroundIsSortedAndLoopsBack()
    {
        Renderer ground = Host.Find<GroundControl>().GetComponent<Renderer>();
        Assert.Equal(("Ground", 1), (ground.sortingLayerName, ground.sortingOrder));
        Host.Run(":hold w 99");
        Assert.True(road.GetFloat("_VerticalPosition") > 0.04f);
        Host.Run(":hold w 1");
        // After 99 steps the position has passed 0.04, and the next step sets it to a fixed value
        // instead of adding to it.
        Assert.Equal(-0.44258f, road.GetFloat("_VerticalPosition"));
    }

    [Fact]
    public void RoadsideObjectsFollowTheirRouteAndShowWhenBigEnough()
    {
        Transform[] points = Enumerable.Range(0, 4).Select(Host.Find<Transform>("Route").GetChild).ToArray();
        // After six frames, only the mesh object is big enough to show.
        Host.Run(":hold w 6");
        Assert.True(Host.Shows(Roadside<MeshRenderer>()));
        Assert.False(Host.Shows(Roadside<SpriteRenderer>()));
        Assert.False(Host.Shows(Roadside<Image>()));

        Host.Run(":hold w 30");
        foreach (BezierFollow follow in new[] { Roadside<MeshRenderer>(), Roadside<SpriteRenderer>(), Roadside<Image>() })
        {
            // FixedUpdate runs before the player's Update: the route follows the position of the frame before
            float t = 35 * player.velocita.y / 1.1f * follow.speed;
            // A cubic Bezier over the four route points: 6 + 30 held frames, less the one-frame
            // lag, give the 35 in t, and the scale is t times 1.1.
            Vector3 expected = (1 - t) * (1 - t) * (1 - t) * points[0].localPosition + 3 * (1 - t) * (1 - t) * t * points[1].localPosition
                + 3 * (1 - t) * t * t * points[2].localPosition + t * t * t * points[3].localPosition;
            Assert.Equal(expected.x, follow.transform.position.x, 4);
            Assert.Equal(expected.y, follow.transform.position.y, 4);
            Assert.Equal(t * 1.1f, follow.transform.localScale.x, 4);
            Assert.True(Host.Shows(follow));
        }
    }

    [Fact]
    public void PastPointEightTheScaleFollowsTheChangeInsteadOfTheParameter()
    {
        BezierFollow image = Roadside<Image>();
        Host.Run(":hold w 100");
        // With 100 frames held and the route one frame behind, now uses 99 steps and last uses 98.
        float last = 98 * player.velocita.y / 1.1f * image.speed, now = 99 * player.velocita.y / 1.1f * image.speed;
        Assert.True(now > 0.8f);
        // Past 0.8, the scale is 0.8 less the relative change between the two frames, times 1.1.
        Assert.Equal((0.8f - (now - last) / last) * 1.1f, image.transform.localScale.x, 3);
    }

    [Fact]
    public void CameraMovesTowardThePlayerPlusOffset()
    {
        CameraFollow camera = Host.Find<CameraFollow>();
        player.transform.position = new Vector3(2f, 0f, 0f);
        Host.Frames(1);
        // One frame moves the camera smoothspeed of the way from its start toward the player's x
        // of 2 plus the offset; the assertion takes both the start x and the offset's x as 0.
        Assert.Equal(camera.smoothspeed * 2f, camera.transform.position.x, 5);
        Assert.Equal(camera.offset.y, camera.transform.position.y, 5);
        Assert.Equal(-10f, camera.transform.position.z);
    }
}
