/*
 * Makes the injection a single-use drag tool. Pressing scales and tilts it, releasing snaps it
 * back below the screen, and dragging it onto InjectionPoint's enabled collider locks it in place
 * and plays the plunger animation. When iTween finishes shrinking child 1 it calls onComplete,
 * which returns the tool. After 0.5 s, AllDone slides the tool off to the left and brings
 * SprayBottel in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InjectionScript : MonoBehaviour
{
    public GameObject StarPart;
    public GameObject SprayBottel;
    public GameObject InjectionPoint;
    Vector3 ScreenPoint;
    Vector3 Offset;
    /// <summary>
    /// IsDone stops press and release handling once the injection has been given; isDragging stops
    /// further drags.
    /// </summary>
    bool IsDone;
    bool isDragging;

    void Start()
    {
        InjectionPoint.GetComponent<BoxCollider>().enabled = true;
    }

    void Update()
    {
    }
    
    void OnMouseDown()
    {
        if (!IsDone)
        {
            InjectionPoint.SetActive(true);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", .5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", -75f, "time", .5f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Offset keeps the grab point under the finger: it is the gap between the object's
            // position and the pointer's world point at press time, added back on every drag.
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }

    void OnMouseUp()
    {
        if (!IsDone)
        {
            InjectionPoint.SetActive(false);
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", .5f, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("z", -90f, "time", .5f, "easetype", iTween.EaseType.linear));
            gameObject.transform.position = new Vector3(0.2f, -4, 0);
        }
    }

    void OnMouseDrag()
    {
        if (isDragging) ///once injected, dragging is blocked
        {
            return;
        }

        Vector3 mousePoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 CurPosition = Camera.main.ScreenToWorldPoint(mousePoint) + Offset;
        transform.position = CurPosition;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(InjectionPoint.GetComponent<BoxCollider>().bounds) && InjectionPoint.GetComponent<BoxCollider>().enabled)
        {
            // Both flags are set first so later drag events return at once and do not move the
            // tool away from the snapped position.
            IsDone = true;
            isDragging = true;
            gameObject.transform.position = new Vector3(-0.59999f, 0.23f, 0);
            iTween.MoveTo(gameObject.transform.GetChild(2).gameObject, iTween.Hash("x", -0.0165f, "y", -0.42f, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
            // iTween calls onComplete by name on this object when this scale ends, so renaming
            // that method stops the sequence here.
            iTween.ScaleTo(gameObject.transform.GetChild(1).gameObject, iTween.Hash("y", 0f, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", this.gameObject));
            gameObject.GetComponent<AudioSource>().enabled = true;
        }
    }

    public void onComplete()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        iTween.ScaleTo(gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", .5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("z", -90f, "time", .5f, "easetype", iTween.EaseType.linear));
        gameObject.transform.position = new Vector3(0.2f, -4, 0);
        InjectionPoint.SetActive(false);
        // The 0.5 s wait lets the return tweens started above run before AllDone sends the tool
        // off and brings in SprayBottel.
        Invoke("AllDone", 0.5f);
    }

    public void AllDone()
    {
        StarPart.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("x", -7f, "time", .7f, "easetype", iTween.EaseType.linear));
        SprayBottel.SetActive(true);
        iTween.MoveTo(SprayBottel, iTween.Hash("x", 0f, "time", .7f, "easetype", iTween.EaseType.linear));
    }
}
