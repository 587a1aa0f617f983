/*
 * Handles an opponent car being hit. Start takes hoMove from GrandParent, sets up a looping sound
 * at half volume and picks the car's lane from the sign of its local x, then saves its local pose
 * two seconds later. IamCrash hides the shadow, pauses the sound and plays one of two hit
 * animations for the lane. Six seconds later Reposition restores the pose, shadow, sound and
 * BoxCollider.
 */
using UnityEngine;

public class OpponenetCrash : MonoBehaviour
{

    float setLinePos;
    public Animation hitAnim;
    bool carInLeftLine;
    bool carInMidLine;
    bool carInRightLine;
    bool playMeOnce;
    public hoMove playerMover;
    public AudioSource source;
    Vector3 myInitialPos;
    Quaternion myInitialRot;

    // Use this for initialization


    void Start()
    {
        // The save is delayed so the stored pose includes any moves made in the first two seconds,
        // not just the pose at Start.
        Invoke("SaveMyTransform",2f);
        this.playerMover = GameObject.Find("GrandParent").GetComponent<hoMove>();
        this.hitAnim = this.gameObject.GetComponent<Animation>();
        this.source = GetComponent<AudioSource>();
        Invoke("SaveMyTransform",2f);
        transform.FindChild("OPShadow").localPosition = new Vector3(0,0.34f,-1.04f);
        source.volume = 0.5f;
        source.playOnAwake = true;
        source.loop = true;
        setLinePos = transform.localPosition.x;
            // An x of exactly 0 is the middle lane, positive is right and negative is left. Only
            // one lane flag is set, and none changes afterwards.
            if (setLinePos==0)
            {
                carInMidLine = true;
            }
            else if (setLinePos > 0)
            {
                carInRightLine = true;

            }
            else if (setLinePos < 0)
            {
                carInLeftLine = true;
            }




 
    }


    public void IamCrash()
    {
        transform.FindChild("OPShadow").gameObject.SetActive(false);
      // Hit animations scale with the player's speed: speed 100 plays them at 0.5, and speed 200
      // at the normal rate.
      var  animSpeed = playerMover.speed/200;
        if (!playMeOnce)
        {
            source.Pause();
            // Integer Random.Range excludes its maximum, so randVal is 1 or 2, choosing between
            // the two clips for the lane.
            var randVal = Random.Range(1,3);
            // Further calls do nothing until Reposition clears playMeOnce six seconds later.
            playMeOnce = true;
            if (carInMidLine)
            {

                switch (randVal)
                {
                    case 1:
                        hitAnim.Play("CarHit_Mid");
                        hitAnim["CarHit_Mid"].speed = animSpeed;
                        break;
                    case 2:
                        hitAnim.Play("CarHit_Mid 1");
                        hitAnim["CarHit_Mid 1"].speed = animSpeed;
                        break;

                }
            }
            else if (carInRightLine)
            {
                switch (randVal)
                {
                    case 1:
                        hitAnim.Play("CarHit_Right");
                        hitAnim["CarHit_Right"].speed = animSpeed;
                        break;
                    case 2:
                        hitAnim.Play("CarHit_Right 1");
                        hitAnim["CarHit_Right 1"].speed = animSpeed;
                        break;

                }

            }
            else if (carInLeftLine)
            {
                switch (randVal)
                {
                    case 1:
                        hitAnim.Play("CarHit_Left");
                        hitAnim["CarHit_Left"].speed = animSpeed;
                        break;
                    case 2:
                        hitAnim.Play("CarHit_Left 1");
                        hitAnim["CarHit_Left 1"].speed = animSpeed;
                        break;

                }
            }

            Invoke("Reposition", 6f);

        }


    }

    void SaveMyTransform()
    {
        print("Saving Transform");
        myInitialPos = gameObject.transform.localPosition;
        myInitialRot = gameObject.transform.localRotation;
    }

    void Reposition()
    {
        gameObject.transform.localPosition = myInitialPos;
        gameObject.transform.localRotation = myInitialRot;
        transform.FindChild("OPShadow").gameObject.SetActive(true);
        source.Play();
        playMeOnce = false;
        GetComponent<BoxCollider>().enabled = true;

    }

}
