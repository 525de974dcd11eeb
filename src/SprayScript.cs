/*
 * Drives a spray bottle that the player drags to a target. Pressing shows SprayPoint and the
 * bottle's first child, and dragging moves the bottle with the pointer. Overlap with SprayPoint's
 * enabled collider locks the bottle in a spraying pose for five seconds while Update fades
 * SprayEffect in. OnDone then returns it to its rest pose. Half a second later AllDone slides it
 * off, brings Tissue in, clears GameManager.Instance.IsDragging and isUp, and resets its own flags
 * so the sequence can run again.
 */
using UnityEngine;

public class SprayScript : MonoBehaviour
{
    public GameObject StarPart;
    public GameObject Tissue;
    public GameObject SprayPoint;
    public GameObject SprayEffect;

    private Vector3 screenPoint;
    private Vector3 offset;
    bool IsComp = false;
    bool IsDone = false;
    bool isDragging = false;
    // Start is called before the first frame update
    void Start()
    {
        // SprayPoint's collider must be enabled for OnMouseDrag to accept a hit.
        SprayPoint.GetComponent<BoxCollider>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsComp)
        {
            if (SprayEffect.GetComponent<tk2dSprite>().color.a < 1.0f)
            {
                // Alpha rises 0.004 per frame. From 0 it needs 250 frames, about 4.2 seconds at 60
                // fps, before the else branch clamps it to exactly 1.
                SprayEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, SprayEffect.GetComponent<tk2dSprite>().color.a + 0.004f) ;
            }
            else
            {
                SprayEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
                IsComp = false;
            }
        }
    }

    private void OnMouseDown()
    {
        if (!IsDone)
        {
            // SprayPoint is shown only while the bottle is held; OnMouseUp hides it again.
            SprayPoint.SetActive(true);
            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }

    private void OnMouseUp()
    {
        if (!IsDone)
        {
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            SprayPoint.SetActive(false);
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 30, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // Rest pose is position (0, -3.69), scale 0.9 and a 30 degree tilt; OnDone returns to
            // the same pose.
            this.gameObject.transform.position = new Vector3(0.0f, -3.69f, 0.0f);
        }
    }

    void OnMouseDrag()
    {
        // isDragging freezes the bottle where it was placed during the five-second spray. IsDone
        // likewise stops the release from snapping it back.
        if (isDragging)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (GetComponent<BoxCollider>().bounds.Intersects(SprayPoint.GetComponent<BoxCollider>().bounds))
        {
            if (SprayPoint.GetComponent<BoxCollider>().enabled == true)
            {
                IsComp = true;
                IsDone = true;
                isDragging = true;
                this.gameObject.GetComponent<AudioSource>().enabled = true;
                this.gameObject.transform.position = new Vector3(-0.62f, 0.36f, 0.0f);
                iTween.RotateTo(this.gameObject, iTween.Hash("z", -42, "time", 0.2f, "easetype", iTween.EaseType.linear));
                // Hiding SprayPoint removes it as a target until the next press shows it again.
                SprayPoint.SetActive(false);
                // OnDone and AllDone are reached by name through Invoke, so renaming either breaks
                // the chain.
                Invoke("OnDone", 5.0f);
            }
        }
    }

    public void OnDone()
    {
        this.gameObject.GetComponent<AudioSource>().enabled = false;
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.1f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 30, "time", 0.1f, "easetype", iTween.EaseType.linear));
        this.gameObject.transform.position = new Vector3(0.0f, -3.69f, 0.0f);
        Invoke("AllDone", 0.5f);
    }

    public void AllDone()
    {
        StarPart.SetActive(true);
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -7, "time", 0.7f, "easetype", iTween.EaseType.linear));
        Tissue.SetActive(true);
        iTween.MoveTo(Tissue, iTween.Hash("x", -0.01f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        // TissueDrag sets both flags when its progress bar fills; clearing them here lets the
        // tissue be pressed and dragged again.
        GameManager.Instance.IsDragging = false;
        GameManager.Instance.isUp = false;
        IsDone = false;
        isDragging = false;
    }
}
