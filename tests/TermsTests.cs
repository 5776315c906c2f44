/*
 * Checks the terms gate. Until Agree, the interface takes no clicks and no camera plays. Agree
 * stores the MD5 of the terms text in PlayerPrefs, so a later Run in the same test, which shares
 * that test's file, skips the terms unless their text changed. Decline quits, and SetTerms and
 * GetTerms keep a separate 0 or 1 flag.
 */
using UnityEngine;
using Xunit;

public class TermsTests : SceneTest
{
    [Fact]
    public void TheTermsHoldTheInterfaceUntilAgreedAndNotOnTheNextRun()
    {
        Scene first = Run();
        Assert.True(first.terms.isOpen);
        Assert.False(Scene.Click("Camera"));
        Assert.Null(first.Playing);
        Assert.False(first.webCamManager.IsInvoking("WebCamUpdate"));
        Scene.Click("Agree");

        // A new engine run on the same PlayerPrefs file, so the stored agreement carries over.
        Scene next = Run();
        Assert.Null(next.menuManager.currentMenu);
        Assert.True(Scene.Click("Zoom"));
        Assert.NotNull(next.Playing);
        Assert.True(next.webCamManager.IsInvoking("WebCamUpdate"));
    }

    [Fact]
    public void AgreeKeepsTheTermsMd5OpensTheInterfaceAndStartsTheFeed()
    {
        Scene scene = Run(terms: "abc");
        Scene.Click("Agree");
        Scene.Wait(0.2f);
        // Read back from the file, as the next run does; the second byte, 0x01, keeps its two digits.
        PlayerPrefs.filePath = PlayerPrefs.filePath;
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", PlayerPrefs.GetString("agreedToTerms", ""));
        Assert.False(scene.terms.isOpen);
        Assert.True(scene.interfaceGroup.interactable);
        Assert.NotNull(scene.Playing);
    }

    [Fact]
    public void ChangedTermsAskAgain()
    {
        Agreed();
        Scene scene = Run(terms: "Be kinder.");
        Assert.True(scene.terms.isOpen);
        Assert.False(scene.interfaceGroup.interactable);
        Assert.Null(scene.Playing);
    }

    [Fact]
    public void DeclineQuits()
    {
        Run();
        Assert.True(Scene.Click("Decline"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SetTermsStoresTheFlagThatGetTermsReads()
    {
        MenuManager menuManager = Agreed().menuManager;
        // Agree stores only the hash, so the flag still reads 0.
        Assert.Equal(0, menuManager.GetTerms());
        menuManager.SetTerms(true);
        Assert.Equal(1, menuManager.GetTerms());
        // The flag keeps the agreement.
        Assert.True(menuManager.AgreedToTerms);
        menuManager.SetTerms(false);
        // SetTerms(false) stores a 0 rather than deleting the key, which would read back as -1.
        Assert.Equal(0, PlayerPrefs.GetInt("agreedToTermsFlag", -1));
    }
}
