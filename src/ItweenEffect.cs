using UnityEngine;

public class ItweenEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Endless swing. This leg rotates to -25, onComplete rotates to +25 and calls Start again,
        // at 0.7 s per leg.
        iTween.RotateTo(gameObject, iTween.Hash("z", -25, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject));
       
    }
    public void onComplete()
    {
        iTween.RotateTo(gameObject, iTween.Hash("z", 25, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncomplete", "Start", "oncompletetarget", gameObject));
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
