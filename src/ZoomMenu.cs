/*
 * Offers fixed window sizes as buttons and toggles between windowed and full-screen display. The
 * widths and heights arrays are parallel, so index 1 means an 800 by 650 window. currentZoomLevel
 * remembers the chosen index so that leaving full screen can restore it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZoomMenu : MonoBehaviour {
    int[] widths = new int[] { 640, 800 };
    int[] heights = new int[] { 530, 650 };


    public Button primaryButton;
    public Transform menuPanel;
    public GameObject buttonPrefab;
    public GameObject bottomBar;
    public RawImage rawImage;
    public Button maximizeButton;
    public Sprite minimizeSprite;

    int currentZoomLevel;


    // Use this for initialization
    void Start () {
        createZoomMenu(0);
        setZoom(0);
    }



    void createZoomMenu(int zoomIndex)
    {
        for (int i = 0; i < widths.Length; i++)
        {
            // Copies the loop variable, because a for loop shares i across iterations. Without the
            // copy, every button would capture i's final value, which is past the end of the
            // arrays.
            int index = i;
            GameObject button = Instantiate(buttonPrefab);
            button.GetComponentInChildren<Text>().text = widths[i].ToString();

            button.GetComponent<Button>().onClick.AddListener(
                delegate {
                    setZoom(index);
                    menuPanel.gameObject.SetActive(false);
                }
            );
            button.transform.SetParent(menuPanel, false);
        }
    }

    public void setZoom(int index)
    {
        currentZoomLevel = index;

        Screen.SetResolution(widths[index], heights[index], false);
        primaryButton.GetComponentInChildren<Text>().text = widths[index].ToString();

    }


    public void ToggleFullScreen()
    {
        if (Screen.fullScreen)
        {
            // Leaving full screen: a 50-unit bottom offset makes room for the bar again, then
            // setZoom reapplies the saved window size.
            rawImage.rectTransform.offsetMin = new Vector2(rawImage.rectTransform.offsetMin.x, 50f);
            bottomBar.SetActive(true);
            maximizeButton.image.overrideSprite = null;

            setZoom(currentZoomLevel);
        } else
        {
            rawImage.rectTransform.offsetMin = new Vector2(rawImage.rectTransform.offsetMin.x, 0f);
            bottomBar.SetActive(false);
            // Entering full screen uses the monitor's current resolution.
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            maximizeButton.image.overrideSprite = minimizeSprite;
        }
    }
}
