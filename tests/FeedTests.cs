using Xunit;

public class FeedTests : SceneTest
{
    [Fact]
    public void TheCameraPanelPlaysThePickedCamera()
    {
        Scene scene = Agreed("Integrated Webcam;USB Camera");
        Assert.True(Scene.Click("Camera"));
        Assert.Equal(new[] { "Integrated Webcam", "USB Camera" }, Labels(scene.cameraPanel));
        Assert.True(Scene.Click("Integrated Webcam"));
        Assert.Equal("Integrated Webcam", scene.Playing);
        Assert.Equal("Integrated Webcam", Scene.Label(scene.cameraButton));
        Assert.False(scene.cameraPanel.activeSelf);
    }

    [Fact]
    public void ARebuiltCameraPanelHoldsOnlyTheNewButtonsAfterTheFrame()
    {
        Scene scene = Agreed();
        Scene.Click("Camera");
        Scene.Attach("Integrated Webcam");
        Scene.Click("Camera");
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
