/*
 * Keeps the app behind a terms-and-conditions menu and switches which Menu is open. Agreement is
 * saved in PlayerPrefs as the MD5 hex digest of the on-screen terms text. Editing that text
 * therefore makes AgreedToTerms read false, and the terms show again at Start. While the terms are
 * pending, this manager's canvas group takes no input until Interactable is called.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;
using System.Security.Cryptography;
using System;

public class MenuManager : MonoBehaviour
{
    public CanvasGroup _canvasGroup;
    public Menu currentMenu;
    public Menu termsAndConditions;

    private string _termsHash;

    public void Start()
    {
        Application.runInBackground = true;

        if (!AgreedToTerms)
        {
            ShowMenu(termsAndConditions);
            _canvasGroup.blocksRaycasts = _canvasGroup.interactable = false;
        } else
        {
            _canvasGroup.blocksRaycasts = _canvasGroup.interactable = true;
        }
    }


    public void ShowMenu(Menu menu)
    {
        bool changedMenu = true;
        if (currentMenu != null)
        {
            // Choosing the menu that is already open closes it and leaves it closed, so it acts as
            // a toggle. Choosing another menu, or a current one that is closed, closes the old
            // menu and opens the new one.
            if (currentMenu == menu && currentMenu.isOpen)
            {
                changedMenu = false;
            }
            currentMenu.isOpen = false;
            Debug.Log("hiding menu");
        }

        currentMenu = menu;
        if (changedMenu)
        {
            currentMenu.isOpen = true;
            Debug.Log("showing menu");
        }
    }


    public void Interactable(bool status)
    {
        _canvasGroup.blocksRaycasts = _canvasGroup.interactable = status;
    }

    public bool AgreedToTerms
    {
        // If app has been run before check if stored hash of terms is the same as the new build, if so, dont show Terms and conditions
        get
        {
            // Compares with the digest of the current terms text, not with a stored boolean.
            return PlayerPrefs.GetString("agreedToTerms", "") == TermsHash;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetString("agreedToTerms", TermsHash);
            }
            else
            {
                PlayerPrefs.DeleteKey("agreedToTerms");
            }
        }
    }

    public void NotAgreedToTerms()
    {
        Application.Quit();
    }

    public string TermsHash
    {
        get
        {
            if (_termsHash == null)
            {
                // Looked up by name once and then cached. The object must exist and have a Text
                // component the first time this is read.
                Text terms = GameObject.Find("TermsText").GetComponent<Text>();
                _termsHash = Md5Sum(terms.text);
            }

            return _termsHash;
        }
    }


    public void SetTerms(bool status)
    {
        if (status)
        {
            // A key of its own, so the flag leaves the terms hash that AgreedToTerms reads.
            PlayerPrefs.SetInt("agreedToTermsFlag", 1);
        }
        
        else {
            PlayerPrefs.SetInt("agreedToTermsFlag", 0);
        }

    }

    public int GetTerms()
    {
        return PlayerPrefs.GetInt("agreedToTermsFlag", 0);
    }


    public string Md5Sum(string strToHash)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToHash);

        // hash bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits. For example, 10 gives "a", padded to
            // "0a", and 16 bytes give 32 characters.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
