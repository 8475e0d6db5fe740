/*
 * Tracks whether the vehicle is raised or lowered and counts its fast hits on "stucktraffic"
 * objects, ending the game after enough of them. ChangeThePosition flips the shared
 * game.model.ui.isDown flag, swaps the up and down buttons, and sets the "CarUp" animator value.
 * Start sets isDown to true before calling it, so the first toggle takes the isDown branch and
 * leaves isDown false. Raising schedules SetWheelCollidersChangePosition one second later.
 */
using UnityEngine;

public class AnimationControl : GameElements
{
    public Animator this_car;
    public Transform WheelLeftFront;
    public Transform WheelLeftBack;
    public Transform WheelRightFront;
    public Transform WheelRightBack;
    public int numberofCollissions;
    public bool ishitted;
    // Use this for initialization
    void Start()
    {
        ishitted = false;
        game.model.ui.isDown = true;
        ChangeThePosition();
        numberofCollissions = 0;
        game.model.general.hitcounts.text = numberofCollissions.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeThePosition()
    {
        if (game.model.ui.isDown)
        {
            ReSetWheelCollidersChangePosition();
            game.model.ui.upBtn.SetActive(true);
            game.model.ui.downBtn.SetActive(false);
            game.model.ui.isDown = false;
            this_car.SetFloat("CarUp", 2);
        }
        else
        {
            // The delayed move rechecks isDown, so toggling back within the second cancels the
            // wheel shift.
            Invoke("SetWheelCollidersChangePosition", 1f);
            game.controller.sound.PlayShutterSound();
            game.model.ui.upBtn.SetActive(false);
            game.model.ui.downBtn.SetActive(true);
            game.model.ui.isDown = true;
            this_car.SetFloat("CarUp", 1);
        }



    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "stucktraffic")
        {
            // Counts only impacts faster than sqrt(8), about 2.83 units per second.
            if (GetComponent<EVP.VehicleController>().m_rigidbody.velocity.sqrMagnitude > 8)
            {
                numberofCollissions++;
                game.model.general.hitcounts.text = numberofCollissions.ToString();
            }
            // Fires on the tenth counted hit; ishitted keeps GameOver to a single call.
            if (numberofCollissions > 9 && !ishitted)
            {
                game.controller.general.GameOver();
                game.model.general.WatchVideoThings.SetActive(true);
                ishitted = true;
            }
        }
    }

    void SetWheelCollidersChangePosition()
    {
        if (game.model.ui.isDown)
        {
            WheelLeftFront.localPosition = new Vector3(-1.7f, WheelLeftFront.localPosition.y, WheelLeftFront.localPosition.z);
            WheelLeftBack.localPosition = new Vector3(-1.7f, WheelLeftBack.localPosition.y, WheelLeftBack.localPosition.z);
            WheelRightFront.localPosition = new Vector3(1.7f, WheelRightFront.localPosition.y, WheelRightFront.localPosition.z);
            WheelRightBack.localPosition = new Vector3(1.7f, WheelRightBack.localPosition.y, WheelRightBack.localPosition.z);

        }
    }
    /// <summary>
    /// Called right away when lowering, unlike the delayed outward move.
    /// </summary>
    public void ReSetWheelCollidersChangePosition()
    {
        WheelLeftFront.localPosition = new Vector3(-1.089571f, WheelLeftFront.localPosition.y, WheelLeftFront.localPosition.z);
        WheelLeftBack.localPosition = new Vector3(-1.089571f, WheelLeftBack.localPosition.y, WheelLeftBack.localPosition.z);
        WheelRightFront.localPosition = new Vector3(1.120173f, WheelRightFront.localPosition.y, WheelRightFront.localPosition.z);
        WheelRightBack.localPosition = new Vector3(1.120173f, WheelRightBack.localPosition.y, WheelRightBack.localPosition.z);
    }
}
