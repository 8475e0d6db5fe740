/*
 * Enabling an animator starts its barrier animation, and disabling the matching collider stops it
 * blocking. StartAnimation does this for one barrier, StartingAnimation for two.
 */
using UnityEngine;

public class BarrierUp : MonoBehaviour
{
    public Animator anim;
    public Collider col;
    public Animator barup;
    public Animator barup2;
    public Collider col1;
    public Collider col2;
    // Use this for initialization
    void Start()
    {

    }
    public void StartAnimation()
    {
        anim.enabled = true;
        col.enabled = false;
    }
    public void StartingAnimation()
    {
        barup.enabled = true;
        barup2.enabled = true;
        col1.enabled = false;
        col2.enabled = false;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
