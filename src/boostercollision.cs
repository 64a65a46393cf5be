/*
 * Runs a recycling track pickup. Each frame, once the rider has passed it, the object jumps ahead
 * into a random lane by a distance that depends on the bike. Touching it plays a clip and sets a
 * flag or counter on whichever rider controller belongs to the loaded scene. The object's name
 * decides which effect it gives. While the stored tutorial setting is 0, Start places the pickups
 * for the guided run and Update reacts to tutorialScript.lifebar.
 */
using UnityEngine;

public class boostercollision : MonoBehaviour
{
    public Transform player;
    /// <summary>
    /// Activated only when a stunt pickup is collected during the tutorial.
    /// </summary>
    public Transform gangster1;

    public AudioClip audioSound;

    /// <summary>
    /// Copy of the "show" preference. A value of 0, which GetInt also returns when the key was
    /// never saved, means the tutorial runs.
    /// </summary>
    private int showTutorial;
    private bool moveOnce;
    private float distance;
    /// <summary>
    /// X positions of the lanes. Respawning picks among the right, center and left entries.
    /// </summary>
    private float[] xAxisLanes = new float[4];

    void Start()
    {
        showTutorial = PlayerPrefs.GetInt("show");
        moveOnce = true;
        xAxisLanes[0] = 6.174322f;       //right lane
        xAxisLanes[1] = 2.718078f;       //center lane
        xAxisLanes[2] = -0.38569f;       //left lane
        xAxisLanes[3] = 4f;              //boostPickup lane

        // Tutorial placement: stunt (400 back) is reached before boost (350 back), both in fixed
        // lanes, while the life pickup is pushed 45000 units ahead until Update brings it in.
        if (showTutorial == 0)
        {
            if (transform.name.Contains("stunt"))
            {
                transform.position = new Vector3(xAxisLanes[0], 1.3f, transform.position.z - 400f);
            }

            if (transform.name.Contains("boost pickup"))
            {
                transform.position = new Vector3(5.5f, 1.3f, transform.position.z - 350f);
            }

            if (transform.name.Contains("life pickup"))
            {
                transform.position = new Vector3(5.5f, 1.3f, transform.position.z + 45000f);
            }
        }

        // The respawn gap grows with the selected bike. For example, bikeCount 5 gives 1400 units
        // between a pickup's old and new z.
        if (bikeSelection.bikeCount == 2 || bikeSelection.bikeCount == 1)
        {
            distance = 600f;
        }
        else if (bikeSelection.bikeCount == 4 || bikeSelection.bikeCount == 3 || bikeSelection.bikeCount == 7)
        {
            distance = 1000f;
        }
        else if (bikeSelection.bikeCount == 5 || bikeSelection.bikeCount == 6 || bikeSelection.bikeCount == 8)
        {
            distance = 1400f;
        }
        else if (bikeSelection.bikeCount == 9)
        {
            distance = 1600f;
        }
        else if (bikeSelection.bikeCount == 10)
        {
            distance = 2000f;
        }
    }

    void Update()
    {
        // Recycles the pickup once it is more than half a unit behind the rider. With pickup z
        // 100, rider z 101 and bikeCount 1, it moves to z 700 in a random lane, and y stays 1.3.
        if ((transform.position.z - player.position.z) < -0.5f)
        {
            // Random.Range with ints excludes the upper bound, so this yields 0, 1 or 2.
            int lane = Random.Range(0, 3);
            transform.position = new Vector3(xAxisLanes[lane], 1.3f, transform.position.z + distance);
        }

        // When the tutorial raises lifebar, the life pickup is placed in the left lane 50 units
        // ahead of the rider. The life pickup then clears the flag, so this runs on a single frame.
        if (showTutorial == 0 && tutorialScript.lifebar)
        {
            if (transform.name.Contains("life"))
            {
                transform.position = new Vector3(xAxisLanes[2], 1.3f, player.position.z + 50f);
                tutorialScript.lifebar = false;
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals("Player"))
        {
            // Plays through the rider's AudioSource, so the clip is still heard after the pickup
            // is moved or hidden right after.
            player.audio.PlayOneShot(audioSound);

            if (transform.name.Contains("stunt"))
            {
                // Each scene uses a different controller component, so the loaded scene name
                // decides which one receives the flag. Other scenes get only the sound and the
                // respawn.
                if (Application.loadedLevelName.Equals("sceneNewEnv"))
                {
                    player.GetComponent<PlayerControl>().stuntbool = true;
                }
                else if (Application.loadedLevelName.Equals("endlessMode"))
                {
                    player.GetComponent<endlessmodeControl>().stuntbool = true;
                }
                else if (Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
                {
                    player.GetComponent<tallguyControls>().stuntbool = true;
                }
                else if (Application.loadedLevelName.Equals("heavybikeGame"))
                {
                    player.GetComponent<endlessTallguyControl>().stuntbool = true;
                }

                // During the tutorial the pickup is hidden after use and the translate tilt is
                // set, with the gangster enabled for the next step.
                if (showTutorial == 0)
                {
                    player.root.GetComponent<translate>().tilt = 7;
                    gangster1.gameObject.SetActive(true);
                    transform.gameObject.SetActive(false);
                }
            }
            else if (transform.name.Contains("boost pickup"))
            {
                if (Application.loadedLevelName.Equals("sceneNewEnv"))
                {
                    player.GetComponent<PlayerControl>().boostbool = true;
                }
                else if (Application.loadedLevelName.Equals("endlessMode"))
                {
                    player.GetComponent<endlessmodeControl>().boostbool = true;
                }
                else if (Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
                {
                    player.GetComponent<tallguyControls>().stuntbool = true;
                }
                else if (Application.loadedLevelName.Equals("heavybikeGame"))
                {
                    player.GetComponent<endlessTallguyControl>().boostbool = true;
                }

                if (showTutorial == 0)
                {
                    player.root.GetComponent<translate>().tilt = 7;
                    transform.gameObject.SetActive(false);
                }
            }
            else if (transform.name.Contains("life pickup"))
            {
                // A life pickup zeroes the scene's attack or hit counter, and in the endless
                // scenes it also sets lifeBar. The tallguyControls count is static, so it needs no
                // component lookup.
                if (Application.loadedLevelName.Equals("sceneNewEnv"))
                {
                    player.transform.GetComponent<PlayerControl>().attackCount = 0;
                }
                else if (Application.loadedLevelName.Equals("endlessMode"))
                {
                    player.GetComponent<endlessmodeControl>().counter = 0;
                    player.GetComponent<endlessmodeControl>().lifeBar = true;
                }
                else if (Application.loadedLevelName.Equals("heavyBikeEnvoirment"))
                {
                    tallguyControls.attackCount = 0;
                }
                else if (Application.loadedLevelName.Equals("heavybikeGame"))
                {
                    player.transform.GetComponent<endlessTallguyControl>().counter = 0;
                    player.GetComponent<endlessTallguyControl>().lifeBar = true;
                }

                if (showTutorial == 0)
                {
                    // The tutorial life pickup uses tilt 35 instead of the 7 used by stunt and
                    // boost.
                    player.root.GetComponent<translate>().tilt = 35;
                    tutorialScript.changeOnce = true;
                    transform.gameObject.SetActive(false);
                }
            }
            // Every collected pickup is respawned ahead, including ones just deactivated by the
            // tutorial, whose position still changes while inactive.
            int lane = Random.Range(0, 3);
            transform.position = new Vector3(xAxisLanes[lane], 1.3f, transform.position.z + distance);
        }
    }
}
