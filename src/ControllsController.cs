/*
 * Shows only the on-screen control that matches the saved ControllsType preference: the reverse
 * button, the left and right arrows, or the joystick.
 */
using UnityEngine;


public class ControllsController : MonoBehaviour
{
    [SerializeField] private GameObject reverse;
    [SerializeField] private GameObject leftArrow;
    [SerializeField] private GameObject rightArrow;
    [SerializeField] private GameObject joystick;

    /// <summary>
    /// Holds the choice read in Start: 0 reverse, 1 arrows, 2 joystick.
    /// </summary>
    private int controllsType = 1;

    private void Awake()
    {

    }

    private void Start()
    {
        // Defaults to 1, the arrow buttons, when nothing is saved.
        controllsType = PlayerPrefs.GetInt("ControllsType", 1);

        CheckControlls();
    }

    private void CheckControlls()
    {
        // A value other than 0, 1 or 2 matches no case and leaves all four objects as set in the
        // scene.
        switch (controllsType)
        {
            //reverse
            case 0:
                reverse.SetActive(true);
                leftArrow.SetActive(false);
                rightArrow.SetActive(false);
                joystick.SetActive(false);
                break;
            //buttons
            case 1:
                reverse.SetActive(false);
                leftArrow.SetActive(true);
                rightArrow.SetActive(true);
                joystick.SetActive(false);
                break;
            //joystick
            case 2:
                reverse.SetActive(false);
                leftArrow.SetActive(false);
                rightArrow.SetActive(false);
                joystick.SetActive(true);
                break;
        }
    }
}
