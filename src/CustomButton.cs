/*
 * Animates a UI card button turning over about its Y axis, showing defaultCard below 90 degrees
 * and assignedImg from 90 up. Clicks go to MainScript on the main camera only when no flip is
 * running. FlipCard or DelayedFlip clears finishedFlip, and Update then calls FlipRotateCard each
 * frame until an end angle sets it again. rt is cached in Start, which flips and RestoreDefault
 * rely on.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomButton : MonoBehaviour
{
    public Sprite assignedImg;
    public Sprite defaultCard;
    private RectTransform rt;
    /// <summary>
    /// True means the next flip turns toward 180; false means it turns back toward 0.
    /// </summary>
    private bool sideC = true;
    /// <summary>
    /// False while a flip is animating, which makes Update rotate and SendInputMainScript ignore
    /// clicks.
    /// </summary>
    private bool finishedFlip = true;

    void Start()
    {
        rt = GetComponent<RectTransform>();
        
    }

    void Update()
    {
        if (!finishedFlip)
        {
            FlipRotateCard();
        }
    }
    public void SendInputMainScript()
    {
        if (finishedFlip)
        {
            Camera.main.GetComponent<MainScript>().InputReciving(this.gameObject);
        }
    }
    public void SetDefaultCard(Sprite df)
    {
        defaultCard = df;
        GetComponent<Button>().image.sprite = defaultCard;
    }
    public void FlipCard()
    {
        finishedFlip = false;
    }
    public void DisableButton() {
        GetComponent<Button>().interactable = false;
    }
    public void EnableButton() {
        GetComponent<Button>().interactable = true;
    }
    /// <summary>
    /// Clicks stay locked for 1 second: the flip starts at 0.7 s, so the button re-enables 0.3 s
    /// into the turn.
    /// </summary>
    public void DelayedFlip() {
        DisableButton();
        Invoke("FlipCard", 0.7f);
        Invoke("EnableButton", 1f);
    }
    private void FlipRotateCard()
    {
        if (sideC)
        {
            rt.eulerAngles = new Vector3(rt.eulerAngles.x, rt.eulerAngles.y + 12, rt.eulerAngles.z);
        }
        if(!sideC)
        {
            rt.eulerAngles = new Vector3(rt.eulerAngles.x, rt.eulerAngles.y - 4, rt.eulerAngles.z);
        }
        // Opening turns 12 degrees per frame, so 15 frames take 0 to 180 and stop. Closing turns 4
        // per frame, so 45 frames bring it back to 0. The side flag switches at each end, so the
        // next flip reverses direction. Both ends allow 2 degrees of float rounding.
        if (rt.eulerAngles.y >= 178 )
        {
            if (sideC)
            { 
              finishedFlip = true;
            }
            sideC = false;
        }
        if (rt.eulerAngles.y <= 2)
        {
            if (!sideC)
            {
                finishedFlip = true;
            }
            sideC = true;
        }
        // The face swaps at the halfway angle, while the card is edge-on.
        if (rt.eulerAngles.y >= 90) {
            GetComponent<Button>().image.sprite = assignedImg;
        }
        else
        {
            GetComponent<Button>().image.sprite = defaultCard;
        }

    }
    /// <summary>
    /// Makes the next flip open from 0 again, stops any running flip and clears the disabled state
    /// left by DelayedFlip.
    /// </summary>
    public void RestoreDefault() {
        sideC = true;
        finishedFlip = true;
        GetComponent<Button>().interactable = true;
        rt.eulerAngles = new Vector3(0, 0, 0);
    }
}
