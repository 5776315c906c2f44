/*
 * Checks which camera the feed plays. Agreed attaches the given ';'-separated cameras and clicks
 * Agree; after that the WebCamManager picks a camera, a repeating poll re-reads the attached
 * cameras, and the camera panel lets one be picked by hand.
 */
using UnityEngine;
using Xunit;

public class FeedTests : SceneTest
{
    [Fact]
    public void TheFeedPlaysTheCameraOfTheEarliestPreferredEntryAndStopsTheOldOne()
    {
        Scene scene = Agreed("USB Camera;ZalveRel HD");
        WebCamTexture texture = (WebCamTexture)scene.feed.texture;
        // Of the two default cameras, the second is chosen, with an 800 by 600 request at 30
        // frames per second.
        Assert.Equal(("ZalveRel HD", true, 800, 600, 30f), (texture.deviceName, texture.isPlaying, texture.requestedWidth, texture.requestedHeight, texture.requestedFPS));
        Assert.Equal("ZalveRel HD", Scene.Label(scene.cameraButton));
        scene.webCamManager.SetWebCamDevice("USB Camera");
        // The old texture object is stopped, not just replaced.
        Assert.False(texture.isPlaying);
    }

    /// <summary>
    /// Row one shows the matching rule picking the second camera, row two the fallback to the
    /// first, and row three no feed at all.
    /// </summary>
    [Theory]
    [InlineData("Integrated Webcam;logitech usb cam", "logitech usb cam")]
    [InlineData("Integrated Webcam;FaceTime HD", "Integrated Webcam")]
    [InlineData("", null)]
    public void AnyCaseAndPartOfANameMatchElseTheFirstCameraElseNoFeed(string cameras, string playing)
    {
        Assert.Equal(playing, Agreed(cameras).Playing);
    }

    [Fact]
    public void APluggedInCameraChangesTheFeedAtThePollAfter5SecondsThenEvery3()
    {
        Scene scene = Agreed("Integrated Webcam");
        Scene.Attach("Integrated Webcam;USB Camera");
        // Run leaves frameCount at 2 when Agree is clicked, so a poll 50 frames on is due at frame
        // 52. Wait(5f) runs frames 2 to 51, and the next frame runs the poll. The following poll,
        // 30 frames later at 82, needs 2.9 and then 0.1 more seconds.
        Scene.Wait(5f);
        Assert.Equal("Integrated Webcam", scene.Playing);
        Scene.Wait(0.1f);
        Assert.Equal(("USB Camera", "USB Camera"), (scene.Playing, Scene.Label(scene.cameraButton)));
        Scene.Attach("Integrated Webcam;ZalveRel HD");
        Scene.Wait(2.9f);
        Assert.Equal("USB Camera", scene.Playing);
        Scene.Wait(0.1f);
        Assert.Equal("ZalveRel HD", scene.Playing);
    }

    [Fact]
    public void TheSameCamerasInAnotherOrderKeepACameraPickedByHand()
    {
        Scene scene = Agreed("Integrated Webcam;USB Camera");
        Scene.Click("Camera");
        Scene.Click("Integrated Webcam");
        Scene.Attach("USB Camera;Integrated Webcam");
        // Six seconds cover the first poll.
        Scene.Wait(6f);
        Assert.Equal("Integrated Webcam", scene.Playing);
    }

    [Fact]
    public void TheCameraPanelPlaysThePickedCamera()
    {
        Scene scene = Agreed("Integrated Webcam;USB Camera");
        Assert.True(Scene.Click("Camera"));
        Assert.Equal(new[] { "Integrated Webcam", "USB Camera" }, Labels(scene.cameraPanel));
        Assert.True(Scene.Click("Integrated Webcam"));
        Assert.Equal("Integrated Webcam", scene.Playing);
        Assert.Equal("Integrated Webcam", Scene.Label(scene.cameraButton));
        // Picking a camera also hides the panel.
        Assert.False(scene.cameraPanel.activeSelf);
    }

    [Fact]
    public void ARebuiltCameraPanelHoldsOnlyTheNewButtonsAfterTheFrame()
    {
        Scene scene = Agreed();
        Scene.Click("Camera");
        Scene.Attach("Integrated Webcam");
        Scene.Click("Camera");
        // The replaced buttons leave the panel only once a frame has run.
        Scene.Wait(0.1f);
        Assert.Equal(new[] { "Integrated Webcam" }, Labels(scene.cameraPanel));
    }

    [Fact]
    public void ASecondStartWebCamUpdateAddsNoSecondPoll()
    {
        Scene scene = Agreed("Integrated Webcam;USB Camera");
        Scene.Click("Camera");
        Scene.Click("Integrated Webcam");
        scene.webCamManager.StartWebCamUpdate();
        Assert.Equal("Integrated Webcam", scene.Playing);
    }
}
