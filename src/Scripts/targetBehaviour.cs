/*
 * Moves a target down the screen while it is active, returns it to its start position once it
 * falls below y -12, and scores it when the player touches it. It reads and writes shared static
 * state in gamevars, createUniverse and other classes. A pickup raises the combo and score, may
 * raise plate speed, and shortens obstacle spawn timing once the activation counter reaches zero.
 * A target that falls more than 2 units below the player clears the combo once per pass.
 */
using UnityEngine;

[System.Serializable]
public class targetBehaviour : MonoBehaviour
{
    public bool targetStateActive;      // is the target moving or still?    
    Vector3 initialPosition;            // position the target returns to when it's been destroyed
    GameObject explosionObject;
    public GameObject explosionPrefab;
    /// <summary>
    /// Makes a missed target zero the combo only once; it is cleared again when the target returns
    /// to its start.
    /// </summary>
    bool hasResetCombo;

    // Start is called before the first frame update
    public virtual void Start()
    {
        targetStateActive = false;
        hasResetCombo = false;
        // Both the off-screen reset and a pickup send the target back to this stored spot.
        initialPosition = transform.position;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (targetStateActive == true)
        {
            transform.Translate(new Vector3(0, -1, 0) * Time.deltaTime * gamevars.playerMoveSpeedCurrent * gamevars.gameSpeed);
        }

        // Rescaled every frame to a random size between 0.8 and 1.2.
        transform.localScale = new Vector3(1, 1, 1) * Random.Range(0.8f, 1.2f);

        if (createUniverse.playerIsAlive == true)
        {
            if (transform.position.y < GameObject.FindWithTag("Player").transform.position.y - 2)
            {
                if (!hasResetCombo)
                {
                    gamevars.currentCombo = 0;
                    hasResetCombo = true;
                }
            }
        }

        if (transform.position.y < -12)
        {
            targetStateActive = false;
            transform.position = initialPosition;
            gamevars.plateMoveSpeedCurrent = gamevars.plateMoveSpeedMin;
            hasResetCombo = false;

        }
    }

    // if we hit a target, then grab it, but first, decrease the obstacles activate count
    public virtual void OnCollisionEnter2D(Collision2D otherObject)
    {
        if (otherObject.gameObject.tag == "Player")
        {
            audiobank.audioCollect.Play();

            if (createUniverse.obstacleActivateCounter > 0)
            {
                createUniverse.obstacleActivateCounter -= 1;
            }

            if (createUniverse.obstacleActivateCounter <= 0)
            {
                if (gamevars.obstacleSpawnTimerCurrent > gamevars.obstacleSpawnTimerMin)
                {
                    // Each step is one Nth of the max-min range, where N is
                    // numberOfTargetsToReachMaxDensity. The check runs before subtracting, so the
                    // last step can land below min.
                    gamevars.obstacleSpawnTimerCurrent -= (gamevars.obstacleSpawnTimerMax - gamevars.obstacleSpawnTimerMin) / gamevars.numberOfTargetsToReachMaxDensity;
                }
            }

            gamevars.currentCombo += 1;
            comboBehaviour.comboUpdated = false;
            // The combo is raised before scoring, so a third pickup in a row earns 3 ×
            // pointsPerTarget.
            gamevars.gameScoreCurrent += gamevars.pointsPerTarget * gamevars.currentCombo;

            if (gamevars.currentCombo > 3)
            {
                if (gamevars.plateMoveSpeedCurrent < gamevars.plateMoveSpeedMax)
                {
                    gamevars.plateMoveSpeedCurrent += 10;
                }

            }

            explosionObject = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            cameraBehaviour.backgroundColourScale = 1;
            playerBehaviour.playerLifeTimer = gamevars.playerLifeTimerMax;
            targetStateActive = false;
            transform.position = initialPosition;
        }
    }
}
