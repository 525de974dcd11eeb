/*
 * Lets the player wipe SprayPoint with a tissue. While the tissue overlaps SprayPoint's enabled
 * collider, each dragged frame lowers SprayPoint's alpha by 0.005 and grows the progress bar by
 * 0.005. When the bar is full, the tissue resets and sets GameManager.Instance.isUp and IsDragging
 * to lock itself. Half a second later OnComplete either brings SprayBottel in or, on the second
 * completion, shows TattooDrawButton. The lock stays until other code clears those flags, as
 * SprayScript.AllDone does.
 */
using UnityEngine;

public class TissueDrag : MonoBehaviour
{
    public GameObject TattooDrawButton;
    public GameObject SprayBottel;
    public GameObject Pbar;
    public GameObject SprayPoint;
    private Vector3 screenPoint;
    private Vector3 offset;
    bool IsDone = false;
    bool isDragging = false;
    public int count = 0;
    // Start is called before the first frame update
    void Start()
    {
        Pbar.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseDown()
    {
        // Press and release are ignored while isUp is set, so the bar and child sprites stay as
        // the completion left them.
        if (!GameManager.Instance.isUp)
        {
            Pbar.SetActive(true);
            // Child 0 is shown at rest and child 1 while held; OnMouseUp and completion swap them
            // back.
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            this.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }

    private void OnMouseUp()
    {
        if (!GameManager.Instance.isUp)
        {
            Pbar.SetActive(false);
            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
            this.gameObject.transform.position = new Vector3(-0.01f, -3.86f, 0.0f);
            this.gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }

    void OnMouseDrag()
    {
        // Dragging is gated by GameManager.Instance.IsDragging, not by this object's own flags, so
        // the lock lasts until another script clears it.
        if (GameManager.Instance.IsDragging)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (GetComponent<BoxCollider>().bounds.Intersects(SprayPoint.GetComponent<BoxCollider>().bounds))
        {
            if (SprayPoint.GetComponent<BoxCollider>().enabled == true)
            {
                SprayPoint.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, SprayPoint.GetComponent<tk2dSprite>().color.a - 0.005f);
                this.gameObject.GetComponent<AudioSource>().enabled = true;
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f, 1);

                // The check adds a further 0.005, so it fires once y reaches about 0.995: from 0
                // that takes roughly 199 overlapping drag frames.
                if (Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.005f) == 1)
                {
                    GameManager.Instance.isUp = true;
                    GameManager.Instance.IsDragging = true;
                    Pbar.SetActive(false);
                    this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    this.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    this.gameObject.transform.position = new Vector3(-0.01f, -3.86f, 0.0f);
                    Invoke("OnComplete", 0.5f);
                    // count is raised after OnComplete is scheduled but before it runs, so
                    // OnComplete sees the new value: 1 on the first wipe, 2 on the second.
                    count++;
                    this.gameObject.GetComponent<AudioSource>().enabled = false;
                }
            }
        }
    }

    public void OnComplete()
    {
        if(count == 2)
        {
            TattooDrawButton.SetActive(true);
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -7, "time", 0.7f, "easetype", iTween.EaseType.linear));
            SprayPoint.SetActive(false);
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -7, "time", 0.7f, "easetype", iTween.EaseType.linear));
            SprayBottel.SetActive(true);
            // OnComp runs on this object when SprayBottel's slide finishes, parking the tissue at
            // x = 7 with an empty bar for the next wipe.
            iTween.MoveTo(SprayBottel, iTween.Hash("x", 0, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncomplete", "OnComp", "oncompletetarget", this.gameObject));
        }
    }

    public void OnComp()
    {
        this.gameObject.transform.position = new Vector3(7f, -3.86f, 0.0f);
        Pbar.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1, 0, 1);
    }
}
