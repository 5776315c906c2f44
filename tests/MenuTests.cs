/*
 * Checks that ShowMenu opens a closed menu, closes an open one and closes the current menu when
 * another is shown, and that a menu takes clicks only while open.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void ShowMenuTogglesAMenuThatTakesClicksOnlyWhileOpen()
    {
        Scene scene = Run();
        scene.menuManager.ShowMenu(scene.terms);
        Scene.Wait(0.2f);
        Assert.False(scene.terms.isOpen);
        Assert.False(Scene.Click("Agree"));
        scene.menuManager.ShowMenu(scene.terms);
        Scene.Wait(0.2f);
        Assert.True(Scene.Click("Agree"));

        scene.terms.SetTitleText("Terms");
        scene.terms.SetContentText("Be kinder.");
        Assert.Equal(("Terms", "Be kinder."), (scene.terms.titleTextObject.text, scene.terms.contentTextObject.text));
    }

    [Fact]
    public void AMenuTakesNoClicksUntilItsAnimatorIsOpen()
    {
        new Scene("Be kind.");
        // One frame after building is not enough for Agree to take a click; the second frame is.
        Engine.Frame();
        Assert.False(Scene.Click("Agree"));
        Engine.Frame();
        Assert.True(Scene.Click("Agree"));
    }

    [Fact]
    public void ShowingAnotherMenuClosesTheCurrentOne()
    {
        Scene scene = Run();
        // A menu built by hand, given the same Animator and CanvasGroup as the terms object.
        GameObject other = new GameObject("Other");
        other.AddComponent<Animator>();
        other.AddComponent<CanvasGroup>();
        Menu menu = other.AddComponent<Menu>();
        scene.menuManager.ShowMenu(menu);
        Assert.False(scene.terms.isOpen);
        Assert.True(menu.isOpen);
    }
}
