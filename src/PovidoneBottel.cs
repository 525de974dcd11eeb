/*
 * Lets the player drag a bottle onto a cotton pad. Pressing arms the cotton's child target
 * collider, dragging moves the bottle with the pointer, and overlap with that armed collider locks
 * the bottle in a pouring pose, fades in the cotton's second child and schedules OnComplete. Five
 * seconds later OnComplete ends the effect, swaps the cotton colliders and slides the bottle off
 * to x = -7. IsDone stays true afterwards, so press and release stop responding and the bottle is
 * used only once.
 */
using UnityEngine;

public class PovidoneBottel : MonoBehaviour
{
    public GameObject CottonPointer;
    public GameObject Cotton;
    public GameObject PovidoneHint;

    private Vector3 screenPoint;
    private Vector3 offset;
    /// <summary>
    /// IsComp drives the fade in Update; IsDone blocks the press and release handlers; isDragging
    /// freezes OnMouseDrag once the bottle has reached the cotton.
    /// </summary>
    bool IsComp = false;
    bool IsDone = false;
    bool isDragging = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(IsComp)
        {
            // Alpha rises 0.004 per frame, so from 0 it reaches 1 after 250 frames, about 4.2
            // seconds at 60 fps. That is ahead of OnComplete, which forces it to 1 anyway. RGB is
            // reset to white on each step.
            if(Cotton.transform.GetChild(1).gameObject.GetComponent<tk2dSprite>().color.a < 1.0f)
            {
                Cotton.transform.GetChild(1).gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, Cotton.transform.GetChild(1).gameObject.GetComponent<tk2dSprite>().color.a + 0.004f);
            }
            else
            {
                IsComp = false;
            }
        }
    }

    private void OnMouseDown()
    {
        if(!IsDone)
        {
            CottonPointer.SetActive(true);
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", -10, "time", 0.5f, "easetype", iTween.EaseType.linear));
            PovidoneHint.SetActive(false);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The offset keeps the point where the bottle was grabbed under the pointer for the
            // whole drag.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // Arms the target that OnMouseDrag tests; OnComplete disarms it again.
            Cotton.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void OnMouseUp()
    {
        if(!IsDone)
        {
            CottonPointer.SetActive(false);
            PovidoneHint.SetActive(true);
            // Position snaps back at once, while scale and rotation ease back over 0.5 seconds.
            this.gameObject.transform.position = new Vector3(-2.18f, -3.73f, 0);
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }

    void OnMouseDrag()
    {
        // Once the pour starts, the bottle no longer follows the pointer. Because IsDone is set
        // too, releasing the press does not snap it back.
        if (isDragging)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (GetComponent<BoxCollider>().bounds.Intersects(Cotton.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().bounds))
        {
            // Overlap alone is not enough: the target must have been armed by OnMouseDown.
            if(Cotton.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled == true)
            {
                this.gameObject.GetComponent<AudioSource>().enabled = true;
                CottonPointer.SetActive(false);
                Cotton.transform.GetChild(1).gameObject.SetActive(true);
                this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                this.gameObject.transform.position = new Vector3(-0.35f, -2.8f, 0);
                iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.0f, "easetype", iTween.EaseType.linear));
                iTween.RotateTo(this.gameObject, iTween.Hash("z", -108.53f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                IsComp = true;
                IsDone = true;
                isDragging = true;
                // OnComplete is called by name, so renaming it breaks the sequence.
                Invoke("OnComplete", 5.0f);
            }

        }
    }

    public void OnComplete()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        CottonPointer.SetActive(false);
        Cotton.transform.GetChild(1).gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        IsComp = false;
        Cotton.transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = false;
        // Swaps which Cotton collider is active: the child target used by OnMouseDrag goes off and
        // the Cotton object's own collider comes on.
        Cotton.GetComponent<BoxCollider>().enabled = true;
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        this.gameObject.transform.position = new Vector3(-2.18f, -3.73f, 0);
        // Zero-time tweens reset the pose at once; the MoveTo then slides the bottle off along x
        // over 0.5 seconds.
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.0f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -7, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }
}
