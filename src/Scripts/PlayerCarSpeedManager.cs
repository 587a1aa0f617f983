/*
 * Sets the player car's speed each frame and shows it as a whole number followed by " Mph". The
 * car gains speedIncrement per frame up to maxSpeed and loses 0.3 per frame toward minSpeed while
 * conditionalBreak is set. It also loses speedDeccrement inside five waypoint ranges. All changes
 * are per frame, not scaled by Time.deltaTime.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;


public class PlayerCarSpeedManager : MonoBehaviour {

    public hoMove playerCar;
    /// <summary>
    /// Each array needs two entries, the first and last waypoint inclusive: {10, 15} brakes from
    /// waypoint 10 through 15.
    /// </summary>
    public int[] speedBreakPointA,speedBreakPointB, speedBreakPointC, speedBreakPointD, speedBreakPointE;
    public Text CarSpeedText;
    bool carBreak;

    [HideInInspector]
    public  bool conditionalBreak;
    public float maxSpeed = 100;
    public float minSpeed = 5;
    public float speedIncrement = 0.1f;
    public float speedDeccrement = 0.2f;
    void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {
        CarSpeedText.text = "" + (int)playerCar.speed + " Mph";



        // This uses carBreak from the previous frame, so on entering a zone at speed 50 the car
        // first rises to 50.1, then drops to 49.9 below.
        if (playerCar.speed < maxSpeed && !carBreak && !conditionalBreak)
        {
            playerCar.speed += speedIncrement;

            playerCar.ChangeSpeed(playerCar.speed);
        }

        if (playerCar.speed > minSpeed && conditionalBreak)
        {
            playerCar.speed -= .3f;

            playerCar.ChangeSpeed(playerCar.speed);
        }







        // Ranges are tested A to E and only the first match applies, so overlapping ranges brake
        // no harder.
        if (playerCar.currentPoint >= speedBreakPointA[0] && playerCar.currentPoint <= speedBreakPointA[1])
        {

            // Speed can dip just under minSpeed: 5.1 - 0.2 gives 4.9, after which neither branch
            // changes it while in the zone.
            if (playerCar.speed > minSpeed)
            {
                carBreak = true;
                playerCar.speed -= speedDeccrement;

                playerCar.ChangeSpeed(playerCar.speed);
            }
        }

        else if (playerCar.currentPoint >= speedBreakPointB[0] && playerCar.currentPoint <= speedBreakPointB[1])
        {

            if (playerCar.speed > minSpeed)
            {
                carBreak = true;
                playerCar.speed -= speedDeccrement;

                playerCar.ChangeSpeed(playerCar.speed);
            }
        }

        else if (playerCar.currentPoint >= speedBreakPointC[0] && playerCar.currentPoint <= speedBreakPointC[1])
        {

            if (playerCar.speed > minSpeed)
            {
                carBreak = true;
                playerCar.speed -= speedDeccrement;

                playerCar.ChangeSpeed(playerCar.speed);
            }
        }

        else if (playerCar.currentPoint >= speedBreakPointD[0] && playerCar.currentPoint <= speedBreakPointD[1])
        {

            if (playerCar.speed > minSpeed)
            {
                carBreak = true;
                playerCar.speed -= speedDeccrement;

                playerCar.ChangeSpeed(playerCar.speed);
            }
        }

        else if (playerCar.currentPoint >= speedBreakPointE[0] && playerCar.currentPoint <= speedBreakPointE[1])
        {

            if (playerCar.speed > minSpeed)
            {
                carBreak = true;
                playerCar.speed -= speedDeccrement;

                playerCar.ChangeSpeed(playerCar.speed);
            }
        }
        else
        {
            // Leaving every range clears carBreak, so acceleration resumes next frame.
            carBreak = false;
        }





    }
}
