using UnityEngine;

public class LoadingScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Child 0 grows to x = 1 over 3 s, then onComplete hides this object. CallAds fires at 1
        // s, before the bar finishes.
        iTween.ScaleTo(this.gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", 1, "time", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject));
        Invoke("CallAds", 1.0f);
    }

    public void onComplete()
    {
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CallAds()
    {
    }
}
