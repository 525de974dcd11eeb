/*
 * Lets the player drag a tattoo machine over the tattoo area. Its first child's collider hides
 * each Mask object it touches and counts each Collider-tagged object once, growing the progress
 * bar by 0.2 per hit. At the fifth hit the bar is hidden, CameraButton is shown and
 * GameManager.Instance.IsBar is cleared, which also stops later presses from showing the bar and
 * pointer. Releasing always snaps the machine back to its rest position and turns its sound off.
 */
using UnityEngine;

public class TattooMachine : MonoBehaviour
{
    public GameObject MachinePointer;
    public GameObject CameraButton;
    public GameObject[] Mask;
    public GameObject[] EndCollider;
    public GameObject Clone;
    public GameObject PBar;

    private Vector3 screenPoint;
    private Vector3 offset;
    public int count = 0;
    bool isDragging = false;
    bool IsDone = false;
    // Start is called before the first frame update
    void Start()
    {
        PBar.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1, 0, 1);
        // Both arrays are refilled from tags here, replacing anything assigned in the Inspector;
        // only objects active at this moment are found.
        Mask = GameObject.FindGameObjectsWithTag("Mask");
        EndCollider = GameObject.FindGameObjectsWithTag("Collider");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDown()
    {
        if (GameManager.Instance.IsBar)
        {
            MachinePointer.SetActive(true);
            PBar.SetActive(true);
        }
        this.gameObject.GetComponent<AudioSource>().enabled = true;
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
    }

    private void OnMouseUp()
    {
        if (GameManager.Instance.IsBar)
        {
            MachinePointer.SetActive(false);
            PBar.SetActive(false);
        }
        this.gameObject.transform.position = new Vector3(-1.43f, -2.7f, -0.85f);
        this.gameObject.GetComponent<AudioSource>().enabled = false;
    }

    void OnMouseDrag()
    {
        if (isDragging)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        for (int i = 0; i < Mask.Length; i++)
        {
            // The hit test uses the first child's collider, not the machine's own.
            if (transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Mask[i].gameObject.GetComponent<BoxCollider>().bounds))
            {
                if (Mask[i].gameObject.GetComponent<BoxCollider>().enabled == true)
                {
                    MachinePointer.SetActive(false);
                    Mask[i].gameObject.SetActive(false);
                }
            }
        }

        for (int i = 0; i < EndCollider.Length; i++)
        {
            if (transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(EndCollider[i].gameObject.GetComponent<BoxCollider>().bounds))
            {
                if (EndCollider[i].gameObject.GetComponent<BoxCollider>().enabled == true)
                {
                    count++;
                    // Disabling the collider makes each end point count once. At 0.2 per hit, the
                    // bar's y-scale goes 0, 0.2, 0.4 and so on, reaching 1.0 at the fifth hit.
                    EndCollider[i].gameObject.GetComponent<BoxCollider>().enabled = false;
                    PBar.transform.GetChild(0).transform.localScale = new Vector3(1, PBar.transform.GetChild(0).transform.localScale.y + 0.2f, 1);
                    if(count == 5)
                    {
                        PBar.SetActive(false);
                        OpenCamera();
                        GameManager.Instance.IsBar = false;
                        // count returns to 0 after OpenCamera; the loop itself does not check
                        // IsBar.
                        count = 0;
                    }
                }
            }
        }
    }

    public void OpenCamera()
    {
        CameraButton.SetActive(true);
    }
}
