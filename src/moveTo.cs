using UnityEngine;

/// <summary>
/// While enabled, slides its object to the place where it hides. The scripts enable it and disable
/// moveToNew to take a panel or popup away.
/// </summary>
public class moveTo : MonoBehaviour
{
    public Vector3 target;
    public float speed = 20f;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }
}
