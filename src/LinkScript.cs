using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class LinkScript : MonoBehaviour
{
    public Button envelopeButton;
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        // The envelope button needs an Animator with a bool parameter "Play".
        anim = envelopeButton.GetComponent<Animator>();
        anim.SetBool("Play", true);
    }

    public void continueAnim() {
        anim.SetBool("Play", true);
    }
    public void goToFreddyRunner() {
    }
    public void goToFreddyMemory() {
    }

    public void goToSurpriseFreddyFiveToys() {
    }

    public void goToSurpriseEggCrafters() {
    }

}
