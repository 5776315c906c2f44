/*
 * Checks ZoomMenu and Link. Each zoom entry sets a windowed size whose height, in both cases, is
 * three quarters of the width plus 50: 640 gives 480 + 50 = 530. Maximize switches to the
 * display's 1920 by 1080 full screen and back to the last zoom, and the Website button opens the
 * link that was set.
 */
using UnityEngine;
using Xunit;

public class WindowTests : SceneTest
{
    [Fact]
    public void ZoomSetsTheWindowSizeFromItsPanel()
    {
        Scene scene = Agreed();
        // Agreeing alone has already applied the 640 zoom, with no zoom entry clicked.
        Assert.Equal((640, 530, false, "640"), (Screen.width, Screen.height, Screen.fullScreen, Scene.Label(scene.zoomButton)));
        Assert.True(Scene.Click("Zoom"));
        Assert.Equal(new[] { "640", "800" }, Labels(scene.zoomPanel));
        Assert.True(Scene.Click("800"));
        Assert.Equal((800, 650, false, "800"), (Screen.width, Screen.height, Screen.fullScreen, Scene.Label(scene.zoomButton)));
        Assert.False(scene.zoomPanel.activeSelf);
    }

    [Fact]
    public void MaximizeTogglesFullScreenAndBackToTheLastZoom()
    {
        Scene scene = Agreed();
        Scene.Click("Zoom");
        Scene.Click("800");
        Assert.True(Scene.Click("Maximize"));
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.False(scene.bottomBar.activeSelf);
        Assert.Equal(0, scene.feed.rectTransform.offsetMin.y);
        Assert.Same(scene.zoomMenu.minimizeSprite, scene.maximizeButton.image.overrideSprite);
        // A camera plugged in meanwhile relabels the hidden Camera button.
        Scene.Attach("Integrated Webcam");
        Scene.Wait(6f);
        Assert.True(Scene.Click("Maximize"));
        Assert.Equal("Integrated Webcam", Scene.Label(scene.cameraButton));
        Assert.Equal((800, 650, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.True(scene.bottomBar.activeSelf);
        Assert.Equal(50, scene.feed.rectTransform.offsetMin.y);
        Assert.Null(scene.maximizeButton.image.overrideSprite);
    }

    [Fact]
    public void WebsiteOpensTheLinkOnceOneIsSet()
    {
        Scene scene = Agreed();
        scene.link.SetLink("https://example.org/");
        Assert.True(Scene.Click("Website"));
        Assert.Equal("https://example.org/", Application.openedURL);
        // With no link, a click opens nothing.
        scene.link.SetLink(null);
        Scene.Click("Website");
        Assert.Equal("https://example.org/", Application.openedURL);
    }
}
