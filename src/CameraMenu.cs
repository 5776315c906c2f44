/*
 * Builds one button per detected webcam under a menu panel. Clicking a button tells the
 * WebCamManager on the camera controller to play that device, relabels the primary button with the
 * camera's name and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMenu : MonoBehaviour {
    [SerializeField]
    GameObject cameraController;
    [SerializeField]
    Button primaryButton;
    [SerializeField]
    Transform menuPanel;
    [SerializeField]
    GameObject buttonPrefab;


    void Start () {
    }

    public void CreateCameraMenu()
    {
        WebCamDevice[] devices = WebCamTexture.devices;

        // Create delete cameras not currently being used
        foreach (Transform child in menuPanel)
        {
            // Instantiated copies get "(Clone)" added to the prefab's name, so this removes only
            // buttons made by earlier calls. Destroy takes effect after the current frame.
            if (child.name == "CameraButton(Clone)")
            {
                Destroy(child.gameObject);
            }
        }

        //Create new buttons
        for (int i = 0; i < devices.Length; i++)
        {
            Debug.Log("adding button for " + devices[i].name);
            // This is a fresh local on each iteration, so each button's delegate keeps its own
            // device.
            WebCamDevice device = devices[i];

            GameObject button = Instantiate(buttonPrefab);
            button.GetComponentInChildren<Text>().text = device.name;

            button.GetComponent<Button>().onClick.AddListener(
                delegate {
                    UpdateCam(device.name);
                    menuPanel.gameObject.SetActive(false);
                }
            );
            button.transform.SetParent(menuPanel, false);
        }
    }

    void UpdateCam(string deviceName)
    {
        WebCamManager webCamManager = cameraController.GetComponent<WebCamManager>();
        webCamManager.SetWebCamDevice(deviceName);

        // The label is read back from the manager rather than taken from deviceName.
        primaryButton.GetComponentInChildren<Text>(true).text = webCamManager.WebCamName();
    }

    // Quick wrapper for change in different script due to update mechanism, might be better way of doing it 
    public void UpdatePrimaryWebCamButton()
    {
        WebCamManager webCamManager = cameraController.GetComponent<WebCamManager>();
        primaryButton.GetComponentInChildren<Text>(true).text = webCamManager.WebCamName();
    }

}
