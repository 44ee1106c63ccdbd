/*
 * Feed drives GUITouchScrollJS with one touch for a single frame, and the tests read the panel's y
 * afterwards. A drag moves the panel by the touch's delta, held within ScrollMinY and ScrollMaxY.
 * A release after a move lets it glide on until it stops. xUnit builds a new instance for each
 * test, so every test starts from its own panel.
 */
using UnityEngine;
using Xunit;

public class ScrollPanelTests : SceneTest
{
    private readonly GUITouchScrollJS scroll;

    public ScrollPanelTests()
    {
        scroll = Add<GUITouchScrollJS>("Scroll");
        // The panel starts at y 0, above the limits of -200 to -100.
        scroll.ScrollObject = new GameObject("Panel");
        scroll.ScrollMinY = -200;
        scroll.ScrollMaxY = -100;
    }

    private float Y => scroll.ScrollObject.transform.localPosition.y;

    private void Feed(TouchPhase phase, float deltaY)
    {
        Input.touches = new[] { new Touch { phase = phase, deltaPosition = new Vector2(0, deltaY), deltaTime = 0.02f } };
        PlayerLoop.RunFrame();
        // The touches are cleared after each frame, so a frame that Feed does not drive sees no
        // touch.
        Input.touches = new Touch[0];
    }

    [Fact]
    public void ADragMovesThePanelAndStopsAtTheLimits()
    {
        Feed(TouchPhase.Began, 0);
        Feed(TouchPhase.Moved, 30);
        Assert.Equal(-137, Y);
        Feed(TouchPhase.Moved, 30);
        Feed(TouchPhase.Moved, 30);
        // Two more upward drags of 30 would pass -100, so the panel is held at the maximum.
        Assert.Equal(-100, Y);
        Feed(TouchPhase.Moved, -30);
        Assert.Equal(-130, Y);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AReleaseGlidesOnOnlyAfterAMove(bool moved)
    {
        Feed(TouchPhase.Began, 0);
        if (moved)
        {
            Feed(TouchPhase.Moved, 10);
        }
        float released = Y;
        // 50 pixels per second, a glide of about 37 pixels that stays within the limits.
        Feed(TouchPhase.Ended, 1);
        RunFrames(30);
        float gliding = Y;
        RunFrames(150);
        float stopped = Y;
        RunFrames(30);

        Assert.Equal(moved, gliding > released);
        Assert.Equal(moved, stopped > gliding);
        // By frame 180 after the release, the glide has stopped, and 30 more frames leave y
        // unchanged.
        Assert.Equal(stopped, Y);
    }

    [Fact]
    public void AGlideStopsAtTheLimit()
    {
        Feed(TouchPhase.Began, 0);
        Feed(TouchPhase.Moved, 10);
        // A delta of 4 over 0.02 s is 200 pixels per second, enough to carry the glide up to
        // ScrollMaxY.
        Feed(TouchPhase.Ended, 4);
        RunFrames(120);
        Assert.Equal(scroll.ScrollMaxY, Y);
    }
}
