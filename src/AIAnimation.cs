using UnityEngine;

public class AIAnimation : MonoBehaviour
{
    public Animator this_car;
    // Use this for initialization
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartAnimation()
    {
        
        // Sets the same CarUp parameter as AnimationControl: 1 here, 2 in EndAnimation.
        this_car.SetFloat("CarUp", 1);
    }
    public void EndAnimation()
    {
        this_car.SetFloat("CarUp", 2);
    }
}
