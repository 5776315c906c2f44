// The scene that Unity would load, built in code for the start and the tests alike, with the fields
// that its inspectors would hold.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each construction builds the whole scene anew, replacing the last; the public fields are handles
/// for the start and the tests, and the static helpers act on whatever objects the engine holds.
/// </summary>
public class Scene
{
    public MenuManager menuManager;
    public WebCamManager webCamManager;
    public CameraMenu cameraMenu;
    public ZoomMenu zoomMenu;
    public Link link;
    public Menu terms;
    public CanvasGroup interfaceGroup;
    public RawImage feed;
    public GameObject bottomBar, cameraPanel, zoomPanel;
    public Button cameraButton, zoomButton, maximizeButton;

    public Scene(string termsText)
    {
        // Clears any earlier scene's objects, timers and quit and URL records, so Click sees only
        // this scene; the attached cameras are static and survive, which is why Attach comes
        // before construction.
        Engine.Reset();
        GameObject termsObject = Make("Terms", null);
        termsObject.AddComponent<Animator>();
        termsObject.AddComponent<CanvasGroup>();
        terms = termsObject.AddComponent<Menu>();
        terms.titleTextObject = Make("TermsTitle", termsObject).AddComponent<Text>();
        terms.contentTextObject = Make("TermsText", termsObject).AddComponent<Text>();
        terms.contentTextObject.text = termsText;
        // Agree stores the agreement, lets the interface take clicks, toggles the open terms shut
        // with ShowMenu, and only then starts the camera polling.
        MakeButton("Agree", termsObject, () => {
            menuManager.AgreedToTerms = true;
            menuManager.Interactable(true);
            menuManager.ShowMenu(terms);
            webCamManager.StartWebCamUpdate();
        });
        MakeButton("Decline", termsObject, () => menuManager.NotAgreedToTerms());

        GameObject interfaceObject = Make("Interface", null);
        interfaceGroup = interfaceObject.AddComponent<CanvasGroup>();
        feed = Make("Feed", interfaceObject).AddComponent<RawImage>();
        // Leaves 50 units under the feed for the bottom bar; full screen sets it to 0, and leaving
        // full screen sets 50 again.
        feed.rectTransform.offsetMin = new Vector2(0, 50);
        bottomBar = Make("BottomBar", interfaceObject);
        cameraPanel = Make("CameraPanel", interfaceObject);
        zoomPanel = Make("ZoomPanel", interfaceObject);
        cameraPanel.SetActive(false);
        zoomPanel.SetActive(false);
        cameraButton = MakeButton("Camera", bottomBar, () => {
            cameraMenu.CreateCameraMenu();
            cameraPanel.SetActive(true);
        });
        zoomButton = MakeButton("Zoom", bottomBar, () => zoomPanel.SetActive(true));
        // The lambda reads the link field only at click time, so it finds the Link that this same
        // line adds to the Website button.
        link = MakeButton("Website", bottomBar, () => link.LaunchLink()).gameObject.AddComponent<Link>();
        // Outside the bottom bar, which full screen hides, so that it can bring the window back.
        maximizeButton = MakeButton("Maximize", interfaceObject, () => zoomMenu.ToggleFullScreen());

        // The prefab is an asset, not on the screen.
        GameObject assets = Make("Assets", null);
        // Inactive, so the prefab is neither clickable nor found by FindObjectsOfType; its own
        // active flag stays true, and Instantiate copies that flag, so its clones are live.
        assets.SetActive(false);
        GameObject buttonPrefab = MakeButton("CameraButton", assets, null).gameObject;

        menuManager = Make("MenuManager", null).AddComponent<MenuManager>();
        menuManager._canvasGroup = interfaceGroup;
        menuManager.termsAndConditions = terms;
        GameObject cameraController = Make("WebCamManager", null);
        webCamManager = cameraController.AddComponent<WebCamManager>();
        webCamManager.rawImage = feed;
        webCamManager.menuManagerScript = menuManager;
        cameraMenu = Make("CameraMenu", null).AddComponent<CameraMenu>();
        webCamManager.cameraMenuScript = cameraMenu;
        // CameraMenu's fields are private, so they are set by name; a misspelt name makes GetField
        // return null and SetValue throw.
        Set(cameraMenu, "cameraController", cameraController);
        Set(cameraMenu, "primaryButton", cameraButton);
        Set(cameraMenu, "menuPanel", cameraPanel.transform);
        Set(cameraMenu, "buttonPrefab", buttonPrefab);
        zoomMenu = Make("ZoomMenu", null).AddComponent<ZoomMenu>();
        zoomMenu.primaryButton = zoomButton;
        zoomMenu.menuPanel = zoomPanel.transform;
        zoomMenu.buttonPrefab = buttonPrefab;
        zoomMenu.bottomBar = bottomBar;
        zoomMenu.rawImage = feed;
        zoomMenu.maximizeButton = maximizeButton;
        zoomMenu.minimizeSprite = new Sprite();
    }

    // The camera that the feed plays, or null.
    public string Playing => feed.texture is WebCamTexture texture && texture.isPlaying ? texture.deviceName : null;

    // The cameras attached from now on, split on ';'.
    public static void Attach(string cameras) =>
        WebCamTexture.devices = cameras.Split(';', System.StringSplitOptions.RemoveEmptyEntries).Select(name => new WebCamDevice(name)).ToArray();

    public static void Wait(float seconds)
    {
        // Seconds round to whole tenth-second frames: Wait(0.2f) runs 2 frames, and Wait(0.04f)
        // runs none.
        for (int i = Engine.Frames(seconds); i > 0; i--)
            Engine.Frame();
    }

    /// <summary>
    /// Null when the button lies in an inactive hierarchy, since GetComponentInChildren then
    /// returns nothing.
    /// </summary>
    public static string Label(Component button) => button.GetComponentInChildren<Text>()?.text;

    // Clicks the active button of that name, else the one made from the prefab with that label; false when none takes it.
    public static bool Click(string name)
    {
        Button[] buttons = Object.FindObjectsOfType<Button>();
        // An exact object name such as Agree wins; otherwise a clone is matched by its label,
        // because every camera and zoom entry is named CameraButton(Clone): Click("800") picks the
        // 800 zoom entry.
        Button button = buttons.FirstOrDefault(b => b.name == name) ?? buttons.FirstOrDefault(b => b.name == "CameraButton(Clone)" && Label(b) == name);
        // Also false when the button refuses the click, as a button under a CanvasGroup that takes
        // no clicks does.
        return button != null && button.Click();
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject made = new GameObject(name);
        made.transform.SetParent(parent?.transform, false);
        return made;
    }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        GameObject made = Make(name, parent);
        made.AddComponent<Image>();
        Make("Label", made).AddComponent<Text>().text = name;
        Button button = made.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // As Unity's loader sets a field, private [SerializeField] ones included.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
