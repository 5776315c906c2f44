using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{

    private Animator _animator;
    private CanvasGroup _canvasGroup;
    public Text titleTextObject;
    public Text contentTextObject;

    public bool isOpen
    {
        get
        {
            // The Animator parameter is the single source of open state; the Animator must have an
            // "IsOpen" bool.
            return _animator.GetBool("IsOpen");
        }
        set
        {
            _animator.SetBool("IsOpen", value);
        }
    }

    /// <summary>
    /// Needs an Animator, CanvasGroup and RectTransform on the same object.
    /// </summary>
    public void Awake()
    {
        _animator = GetComponent<Animator>();
        _canvasGroup = GetComponent<CanvasGroup>();
        RectTransform rect = GetComponent<RectTransform>();

        // Create a local copy of the menu canvas for max and min, anchors were putting canvases in weird places
        Vector2 minMax = new Vector2(0,0);
        // Zero offsets make the menu fill its anchors exactly.
        rect.offsetMin = minMax;
        rect.offsetMax = minMax;
    }

    public void Update()
    {
        // Always run after all update methods, i.e. After the menu has been set to open or closed
        AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);
        // Input is keyed to the Open animation state, not the IsOpen flag, so a menu that is still
        // animating in or out cannot be clicked.
        if (!currentState.IsName("Open"))
        {
            // If menu is not open, prevent clicking on all items below it
            _canvasGroup.blocksRaycasts = _canvasGroup.interactable = false;
        }
        else
        {
            _canvasGroup.blocksRaycasts = _canvasGroup.interactable = true;
        }
    }


    public void SetContentText(string text)
    {
        contentTextObject.text = text;
    }

    public void SetTitleText(string text)
    {
        titleTextObject.text = text;
    }


}
