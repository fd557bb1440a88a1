/*
 * Flips through pages by horizontal swipes from the mouse or the first touch, which Update checks
 * every frame, and wraps around at both ends. Start shows only the first object in pages. NextPage
 * and PreviousPage work on pages1 instead and find the target by sibling index. The press start is
 * kept in a field between frames until the release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CollectionMenuController : MonoBehaviour
{
    int pageCount;
    int index;
    int newIndex;
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;


    public GameObject[] pages;
    public Transform[] pages1;
    // Start is called before the first frame update
    void Start()
    {
        // Assumes pages holds at least one object.
        pages[0].SetActive(true);
        for (int i = 1; i < pages.Length; i++) {
            pages[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Swipe();
    }

    //shows next page
    public void NextPage() {

        
        foreach (Transform t in pages1) {
            if (t.gameObject.activeSelf) {
                t.gameObject.SetActive(false);
                index = t.GetSiblingIndex();
                // With four pages, the active one at sibling index 3 gives (3 + 1) % 4 = 0, which
                // wraps to the first page. If no page is active, newIndex keeps its value from the
                // last call.
                newIndex = (index + 1) % pages1.Length;
            }
            

        }

        foreach (Transform t in pages1) {
            
            // This matches by sibling index, not by array position, so it only finds a page when
            // the pages1 entries sit at sibling indices 0 to Length - 1.
            if (t.GetSiblingIndex() == newIndex) {
               
                t.gameObject.SetActive(true);

            }
        }

        
    }

    //shows prevoius page
    public void PreviousPage() {

        
        foreach(Transform t in pages1) {
            if (t.gameObject.activeSelf) {
                print(t.name + " : " + t.GetSiblingIndex());
                t.gameObject.SetActive(false);
                index = t.GetSiblingIndex();
                newIndex = (index - 1);

                // Index 0 steps back to -1, which wraps to the last page, for example 3 of four.
                if (newIndex == -1) {
                    newIndex = pages1.Length - 1;
                    
                }
                
            }
            print("new Index : " + newIndex);
        }

        foreach (Transform t in pages1) {
            
            if (t.GetSiblingIndex() == newIndex) {

                t.gameObject.SetActive(true);

            }
        }

        
    }

    //checks swipe
    public void Swipe() {

        //aici e pt mouse
        if (Input.GetMouseButtonDown(0)) {
            // The same field also receives the start of a touch, so the mouse and touch paths
            // share it.
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        // A touch is reported as the mouse too; the touch path below takes it.
        if (Input.GetMouseButtonUp(0) && Input.touches.Length == 0) {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

            // Once normalized, a y between -0.5 and 0.5 means the drag is within about 30 degrees
            // of horizontal. A release at the press point gives a zero vector, which matches
            // neither branch.
            currentSwipe.Normalize();

            //swipe left
            if(currentSwipe.x < 0f && currentSwipe.y > -0.5f && currentSwipe.y <0.5f) {
                NextPage();
            }
            //swipe right
            if(currentSwipe.x> 0f && currentSwipe.y > -0.5f && currentSwipe.y <0.5f) {
                PreviousPage();
            }
        }

        //aici e pt touchscreen
        if (Input.touches.Length > 0) {
            // Only the first touch counts. A swipe is measured from its Began position to its
            // Ended position.
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began) {
                firstPressPos = new Vector2(t.position.x, t.position.y);
            }

            if (t.phase == TouchPhase.Ended) {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                currentSwipe.Normalize();

                //swipe left
                if (currentSwipe.x < 0f && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
                    NextPage();
                }
                //swipe right
                if (currentSwipe.x > 0f && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
                    PreviousPage();
                }
            }
        }
    }
}
