/*
 * Moves a group of one to three opponent cars, children of this object, along a hoMove path and
 * shows them at a set waypoint. Awake builds three lane offsets and starts the mover at maxSpeed.
 * Start takes the first insideCarAre children, adds each one's lane offset to its local position
 * and hides them. Update rushes the hidden group at shiftingSpeed until the mover's currentPoint
 * equals startingPoint, then shows the cars and drops once to minSpeed. When the static
 * TakePosition.atMyPosition turns true, it sets maxSpeed and disables itself.
 */
using UnityEngine;

public class OpponentCars_AI : MonoBehaviour
{
    public hoMove myHomove;
    public  GameObject myCar_1;
    public  GameObject myCar_2;
    public  GameObject myCar_3;
    /// <summary>
    /// This is the number of children used as cars, 1 to 3, taken by child index, so the object
    /// needs at least that many children.
    /// </summary>
    public  int insideCarAre = 2;

    public enum CarLine
    {
        center = 0,
        left = 1,
        right = 2
    }

    /// <summary>
    /// car1Line defaults to center, the enum's zero value, car2Line to left and car3Line to right.
    /// </summary>
    public CarLine car1Line;
    public CarLine car2Line = CarLine.left;
    public CarLine car3Line = CarLine.right;

    /// <summary>
    /// These are the z parts of the lane offsets. They are read once in Awake, so later changes
    /// have no effect.
    /// </summary>
    public float zeePosCenter;
    public float zeePosLeft;
    public float zeePosRight;

    Vector3 center;
    Vector3 left;
    Vector3 right;

    

    /// <summary>
    /// These are static, so the speeds are shared by every group and keep their values across scene
    /// loads; changing one changes them for all.
    /// </summary>
    public static float maxSpeed = 25f;
    public static float minSpeed = 5f;
    public static float shiftingSpeed = 200f;

    public int startingPoint;
    bool positioned;
    bool onlyOnce;
    bool onceAgain;
    float time;

    void Awake()
    {
        // Offsets are added to the child's existing local position, not assigned: a child at
        // (0,0,2) in the right lane with zeePosRight 3 ends at (5.8,0.1,5).
        center = new Vector3(0, 0.1f, zeePosCenter);
        left = new Vector3(-5, 0.1f, zeePosLeft);
        right = new Vector3(5.8f, 0.1f, zeePosRight);

        myHomove = gameObject.GetComponent<hoMove>();
        myHomove.speed = maxSpeed;

    }

    // Use this for initialization
    void Start()
    {
        // Every group clears this static flag in its own Start, so it must be set true only after
        // all groups have started.
        TakePosition.atMyPosition = false;

        if (insideCarAre == 1)
        {
            myCar_1 = gameObject.transform.GetChild(0).gameObject;
        }
        else if (insideCarAre == 2)
        {
            myCar_1 = gameObject.transform.GetChild(0).gameObject;
            myCar_2 = gameObject.transform.GetChild(1).gameObject;
        }

        else if (insideCarAre == 3)
        {
            myCar_1 = gameObject.transform.GetChild(0).gameObject;
            myCar_2 = gameObject.transform.GetChild(1).gameObject;
            myCar_3 = gameObject.transform.GetChild(2).gameObject;
        }

        if (insideCarAre == 1)
        {
            if (car1Line == CarLine.center)
            {
                var N = myCar_1.transform.localPosition;
                N += center;
                myCar_1.transform.localPosition = N;
            }
            else if (car1Line == CarLine.left)
            {
                var N = myCar_1.transform.localPosition;
                N += left;
                myCar_1.transform.localPosition = N;
            }
            else if (car1Line == CarLine.right)
            {
                var N = myCar_1.transform.localPosition;
                N += right;
                myCar_1.transform.localPosition = N;
            }



            myCar_1.SetActive(false);
            // The null checks are needed because in a one-car group myCar_2 and myCar_3 may never
            // be assigned.
            if (myCar_2 != null) myCar_2.SetActive(false);
            if (myCar_3 != null) myCar_3.SetActive(false);

        }


        else if (insideCarAre == 2)
        {
            if (car1Line == CarLine.center)
            {
                var N = myCar_1.transform.localPosition;
                N += center;
                myCar_1.transform.localPosition = N;
            }
            else if (car1Line == CarLine.left)
            {
                var N = myCar_1.transform.localPosition;
                N += left;
                myCar_1.transform.localPosition = N;
            }
            else if (car1Line == CarLine.right)
            {
                var N = myCar_1.transform.localPosition;
                N += right;
                myCar_1.transform.localPosition = N;
            }



            if (car2Line == CarLine.center)
            {
                var N = myCar_2.transform.localPosition;
                N += center;
                myCar_2.transform.localPosition = N;
            }
            else if (car2Line == CarLine.left)
            {
                var N = myCar_2.transform.localPosition;
                N += left;
                myCar_2.transform.localPosition = N;
            }
            else if (car2Line == CarLine.right)
            {
                var N = myCar_2.transform.localPosition;
                N += right;
                myCar_2.transform.localPosition = N;
            }


            myCar_1.SetActive(false);
            myCar_2.SetActive(false);


        }

        if (insideCarAre == 3)
        {
            if (car1Line == CarLine.center)
            {
                var N = myCar_1.transform.localPosition;
                N += center;
                myCar_1.transform.localPosition = N;
            }
            else if (car1Line == CarLine.left)
            {
                var N = myCar_1.transform.localPosition;
                N += left;
                myCar_1.transform.localPosition = N;
            }
            else if (car1Line == CarLine.right)
            {
                var N = myCar_1.transform.localPosition;
                N += right;
                myCar_1.transform.localPosition = N;
            }



            if (car2Line == CarLine.center)
            {
                var N = myCar_2.transform.localPosition;
                N += center;
                myCar_2.transform.localPosition = N;
            }
            else if (car2Line == CarLine.left)
            {
                var N = myCar_2.transform.localPosition;
                N += left;
                myCar_2.transform.localPosition = N;
            }
            else if (car2Line == CarLine.right)
            {
                var N = myCar_2.transform.localPosition;
                N += right;
                myCar_2.transform.localPosition = N;
            }

            if (car3Line == CarLine.center)
            {
                var N = myCar_3.transform.localPosition;
                N += center;
                myCar_3.transform.localPosition = N;
            }
            else if (car3Line == CarLine.left)
            {
                var N = myCar_3.transform.localPosition;
                N += left;
                myCar_3.transform.localPosition = N;
            }
            else if (car3Line == CarLine.right)
            {
                var N = myCar_3.transform.localPosition;
                N += right;
                myCar_3.transform.localPosition = N;
            }


            myCar_1.SetActive(false);
            myCar_2.SetActive(false);
            myCar_3.SetActive(false);


        }
    }

    // Update is called once per frame
    void Update()
    {

        // Speed runs at maxSpeed from Awake, at shiftingSpeed until startingPoint, at minSpeed
        // once positioned, then at maxSpeed when TakePosition.atMyPosition is true.
        if (!positioned)
        {
          
            if (myHomove.currentPoint.Equals(startingPoint))
            {

                if (insideCarAre == 1)
                {
                    myCar_1.SetActive(true);
                    if (myCar_2 != null) myCar_2.SetActive(false);
                    if (myCar_3 != null) myCar_3.SetActive(false);

                }
                else if (insideCarAre == 2)
                {
                    myCar_1.SetActive(true);
                    myCar_2.SetActive(true);

                }

                else if (insideCarAre == 3)
                {
                    myCar_1.SetActive(true);
                    myCar_2.SetActive(true);
                    myCar_3.SetActive(true);

                }

                // onlyOnce keeps the hide-and-rush branch from running again after arrival.
                onlyOnce = true;
                positioned = true;


            }

            else if (!myHomove.currentPoint.Equals(startingPoint) && !onlyOnce)
            {
                // This is called every frame until arrival, keeping the hidden group moving at 200
                // by default.
                myHomove.ChangeSpeed(shiftingSpeed);


                if (insideCarAre == 1)
                {
                    myCar_1.SetActive(false);

                }
                else if (insideCarAre == 2)
                {
                    myCar_1.SetActive(false);
                    myCar_2.SetActive(false);

                }

                else if (insideCarAre == 3)
                {
                    myCar_1.SetActive(false);
                    myCar_2.SetActive(false);
                    myCar_3.SetActive(false);

                }


            }

        }

        // The flag is checked each frame even before the group is positioned, so a true flag sets
        // maxSpeed and stops Update at any phase, whether the cars are hidden or not.
        if (TakePosition.atMyPosition)
        {
            myHomove.ChangeSpeed(maxSpeed);
            enabled = false;

        }

        else if (positioned && !onceAgain)
        {
            enabled = true;
            // onceAgain limits the drop to minSpeed to the first frame after positioning.
            onceAgain = true;
            myHomove.ChangeSpeed(minSpeed);
        }

    }
}
