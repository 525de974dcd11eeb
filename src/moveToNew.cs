using UnityEngine;

/// <summary>
/// While enabled, slides its object to the place where it shows. The scripts enable it and disable
/// moveTo to bring a panel or popup in.
/// </summary>
public class moveToNew : MonoBehaviour
{
    public Vector3 target;
    public float speed = 20f;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }
}
