using UnityEngine;
using System.Timers;
using UnityEngine.SceneManagement;

/// <summary>
/// Cotton pad drag: wiping over the dirt raises its alpha and fills the progress bar, and when full
/// the injection step starts.
/// </summary>
public class CottonDrag : MonoBehaviour
{
    public GameObject StarPart;
    public GameObject Injection;
    public GameObject CottonEffect;
    public GameObject Pbar;
    public GameObject CottonPointer;
    bool IsDone;
    bool isDragging;
    Vector3 ScreenPoint;
    Vector3 Offset;

    void Start()
    {
        // The bar fill starts empty: y scale 0.
        Pbar.transform.GetChild(0).gameObject.transform.localScale = new Vector3(1, 0, 1);
    }

    void Update()
    {
    }

    void OnMouseDown()
    {
        if (!IsDone)
        {
            Pbar.SetActive(true);
            CottonPointer.SetActive(true);
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", .5f, "easetype", iTween.EaseType.linear));
            
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The offset keeps the pad from snapping its centre to the pointer while it is
            // dragged.
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        }
    }
    
    void OnMouseUp()
    {
        if (!IsDone)
        {
            CottonPointer.SetActive(false);
            Pbar.SetActive(false);
            // Letting go before the wipe is done sends the pad back to its rest spot at (0, -4).
            this.gameObject.transform.position = new Vector3(0, -4, 0);
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", .5f, "easetype", iTween.EaseType.linear));
        }
    }

    void OnMouseDrag()
    {
        // Once the wipe is done, further drag frames are ignored so the completion code runs only
        // once.
        if (isDragging) ///for one press cotton does not wipe over everything
        {
            return;
        }

        Vector3 mousePoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 CurPosition = Camera.main.ScreenToWorldPoint(mousePoint) + Offset;
        transform.position = CurPosition;

        //for wipping of image
        if ((gameObject.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds) && CottonEffect.GetComponent<BoxCollider>().enabled))
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            CottonPointer.SetActive(false);

            ///to reduce the dirt increase alpha of the dirt
            CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, CottonEffect.GetComponent<tk2dSprite>().color.a + 0.005f);   ///50 times * by 255 to get actual color of alpha +85 alpha
            

            ///pbar 0 to 1 on every swipe
            Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, Pbar.transform.GetChild(0).transform.localScale.y + 0.005f, 1);    ///50 times * by 0.02(for 100) to get 1+

            ///controll to round off the dirt glasses
            if (Mathf.FloorToInt(Pbar.transform.GetChild(0).transform.localScale.y + 0.005f) == 1)
            {
                
                Pbar.SetActive(false);
                CottonPointer.SetActive(false);

                ///moving the cotton pad off 
                this.gameObject.transform.position = new Vector3(0, -4, 0);
                gameObject.GetComponent<AudioSource>().enabled = false;

                ///after some delay calling onComplte
                Invoke("OnComplete", 0.5f);

                ///bool to block the interraction n dragging after calling enabled
                IsDone = true;
                isDragging = true;
            }
        }
    }

    public void OnComplete()
    {
        StarPart.SetActive(true);

        ///moving offscreen to left side
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -7f, "time", .7f, "easetype", iTween.EaseType.linear));
        Injection.SetActive(true);
        iTween.MoveTo(Injection, iTween.Hash("x", .2f, "time", .7f, "easetype", iTween.EaseType.linear));
    }
}
