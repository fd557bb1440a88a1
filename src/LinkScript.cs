using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class LinkScript : MonoBehaviour
{
    public Button envelopeButton;
    // One address for each goTo… method, in the order they are written; set by the scene.
    public string[] links;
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
        Application.OpenURL(links[0]);
    }
    public void goToFreddyMemory() {
        Application.OpenURL(links[1]);
    }

    public void goToSurpriseFreddyFiveToys() {
        Application.OpenURL(links[2]);
    }

    public void goToSurpriseEggCrafters() {
        Application.OpenURL(links[3]);
    }

}
