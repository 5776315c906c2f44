using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one camera feed and re-picks the camera whenever the set of attached devices changes.
/// </summary>
public class WebCamManager : MonoBehaviour
{

    public RawImage rawImage;
    public MenuManager menuManagerScript;
    public CameraMenu cameraMenuScript;

    // An ordered list of the webcam names. Higher priority nearer the start of the array, 
    string[] preferredWebCams = new string[] {
            "ZalveRel",
            "USB 2.0 Camera",
            "USB Camera",
            "Microdia USB 2.0 Camera",
            "USB"
        };
    private string _currentWebCamName;
    private WebCamTexture _webcamTexture;
    private string[] currentDeviceNames;

    void Start()
    {
        // Dont start cameras if the menu has not been agreed to
        currentDeviceNames = GetDeviceNames();
        if (menuManagerScript.AgreedToTerms)
        {
            RefreshWebCam();
            // First check after 5 seconds, then every 3 seconds; the method is called by name, so
            // renaming WebCamUpdate breaks it.
            InvokeRepeating("WebCamUpdate", 5.0f, 3.0f);
        }
    }

    /// <summary>
    /// Starts the feed after the terms are accepted; the IsInvoking check stops a second repeating
    /// timer being added.
    /// </summary>
    public void StartWebCamUpdate()
    {
        if (!IsInvoking("WebCamUpdate"))
        {
            RefreshWebCam();
            InvokeRepeating("WebCamUpdate", 5.0f, 3.0f);
        }
    }

    void WebCamUpdate()
    {
        // Get the webcam names 
        string[] latestDeviceNames = GetDeviceNames();

        // Only a change in the device list resets the feed, so a camera picked by hand survives
        // until devices change.
        if (!CompareDevices(currentDeviceNames, latestDeviceNames))
        {
            // If device update, reset cam
            currentDeviceNames = latestDeviceNames;
            RefreshWebCam();
        }
    }

    string[] GetDeviceNames()
    {
        // Populate the array of device names
        WebCamDevice[] devices = WebCamTexture.devices;
        string[] deviceNames = new string[devices.Length];
        for (int i = 0; i < deviceNames.Length; i++)
        {
            deviceNames[i] = devices[i].name;
        }

        return deviceNames;
    }

    /// <summary>
    /// True when both arrays hold the same names, in any order.
    /// </summary>
    bool CompareDevices(string[] devices1, string[] devices2)
    {
        bool match = true;
        // If the number of devices are different return false
        if(devices1.Length != devices2.Length)
        {
            return false;
        }

        // Check that every device in the first array is found in the second
        for (int i = 0; i < devices1.Length; i++)
        {
            for (int j = 0; j < devices2.Length; j++)
            {
                if (devices1[i] == devices2[j])
                {
                    // Match, break to next device in list
                    match = true;
                    break;
                }
                else
                {
                    // Tried to match first device to all devices in new list with no match
                    match = false;
                }
            }
            // If at the end of all checks, no matches, cameras different, immediately return false
            if(!match){
                break;
            }
        }

        return match;
    }


    public void RefreshWebCam()
    {


        WebCamDevice[] devices = WebCamTexture.devices;
            
        // If there are no available cameras, return. More exotic rules can be added here if needed
        if (devices.Length < 1)
        {
            return;
        }
        
        // Set device to the first camera, or a higher priority camera if found below
        int preferredDevice = 0;
        int preferredRank = preferredWebCams.Length;
        
        // Then loop through all devices and override to a new preferred device when higher priority camera/s found
        for (int i = 0; i < devices.Length; i++)
        {
            // The earliest entry of preferredWebCams decides; between equal matches, device order.
            int rank = PreferredRank(devices[i]);
            if (rank < preferredRank)
            {
                preferredDevice = i;
                preferredRank = rank;
            }
        }


        WebCamDevice device = devices[preferredDevice];
        SetWebCamDevice(device.name);
        cameraMenuScript.UpdatePrimaryWebCamButton();
     }


    // Index of the first preferred webcam that a device matches, or the list's length when none does
    private int PreferredRank(WebCamDevice webcam)
    {
        for (int i = 0; i < preferredWebCams.Length; i++)
        {
            // Case-insensitive substring match, so the broad "USB" entry matches any name
            // containing it.
            if (webcam.name.ToLower().Contains( preferredWebCams[i].ToLower() ))
                {
                return i;
            }
        }

        return preferredWebCams.Length;
    }


    // Set which device to display on canvas
    public void SetWebCamDevice(string deviceName)
    {
        

        // Cleanup old web cam texture
        if (_webcamTexture != null)
        {
            // The old texture is stopped and destroyed before another is made so the device is
            // released before being reopened.
            _webcamTexture.Stop();
            Destroy(_webcamTexture);
            _webcamTexture = null;
        }

        rawImage.texture = null;
        

        // Recreate and assign web cam texture
        _currentWebCamName = deviceName;
        // Requests 800x600 at 30 fps; the device may deliver a different size.
        _webcamTexture = new WebCamTexture(deviceName, 800, 600, 30);
        rawImage.texture = _webcamTexture;

        _webcamTexture.Play();

        Debug.Log("Playing " + deviceName);
    }

    public string WebCamName()
    {
        return _currentWebCamName;
    }

}
