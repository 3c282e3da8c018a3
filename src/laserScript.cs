/*
 * Moves one laser shot sideways across the field and resolves what it hits. Each shot is spawned
 * with a name of one digit plus a colour, such as "1redlaser". Start splits that name into the
 * owner's player number and the colour, sets the facing and records the shot's height in a random
 * slot of a globals array. Update then moves red shots toward +x and cyan shots toward -x, and
 * collisions award points to p1score for red and p2score for cyan. Every way a shot ends calls
 * restoreShot first, handing the shot back to its owner's static shotsAvailable pool, except the
 * cleanup when play stops.
 */
using UnityEngine;

[System.Serializable]
public class laserScript : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Owner player number, 1 to 4, read from the first character of the spawn name; restoreShot
    /// uses it to pick which player's pool to refill.
    /// </summary>
    public int pshot;
    /// <summary>
    /// Prefab spawned where a scoring hit happens; each copy is renamed with a two-character code
    /// for the kind of hit.
    /// </summary>
    public UnityEngine.GameObject showScore;
    public laserScript()
    {
    }
    public virtual void Start()
    {
        // The first character must be a digit or int.Parse throws; "1redlaser" gives pshot 1, and
        // the next line leaves the name "redlaser", which Update and every collision check compare
        // against.
        this.pshot = int.Parse(this.name.Substring(0, 1));
        this.name = this.name.Substring(1, this.name.Length - 1);
        // Range with ints excludes the maximum, so slot is 0 to 7 and each globals laser array
        // needs at least eight entries; the shot overwrites whichever entry is picked.
        int slot = UnityEngine.Random.Range(0, 8);
        string laserName = this.name;
        // Any other colour name skips both the rotation and the globals write.
        switch (laserName)
        {
            case ("redlaser"):
            {
                Quaternion rotation = this.transform.rotation;
                Vector3 angles = rotation.eulerAngles;
                // Red and cyan shots are turned to opposite z angles (270 and 90) to match their
                // opposite travel directions.
                angles.z = 270f;
                rotation.eulerAngles = angles;
                this.transform.rotation = rotation;
                globals.redLasers[slot] = this.transform.position.y;
                break;
            }
            case ("cyanlaser"):
            {
                Quaternion rotation = this.transform.rotation;
                Vector3 angles = rotation.eulerAngles;
                angles.z = 90f;
                rotation.eulerAngles = angles;
                this.transform.rotation = rotation;
                globals.cyanLasers[slot] = this.transform.position.y;
                break;
            }
        }
    }
    public virtual void restoreShot()
    {
        // A pshot outside 1 to 4 matches no case, so no pool is refilled.
        switch (this.pshot)
        {
            case 1:
            {
                p1script.shotsAvailable += 1;
                return;
            }
            case 2:
            {
                p2Script.shotsAvailable += 1;
                return;
            }
            case 3:
            {
                p3script.shotsAvailable += 1;
                return;
            }
            case 4:
            {
                p4script.shotsAvailable += 1;
                return;
            }
        }
    }
    public virtual void Update()
    {
        string text = this.name;
        switch (text)
        {
            case ("redlaser"):
            {
                // Speed is scaled by frame time; with laserSpeed 5 and deltaTime 0.02 the shot
                // moves 0.1 units this frame.
                float newX = this.transform.position.x + (globals.laserSpeed * UnityEngine.Time.deltaTime);
                Vector3 position = this.transform.position;
                position.x = newX;
                this.transform.position = position;
                // Leaving past x = 4 counts as a miss: the owner gets the shot back before the
                // object is removed.
                if (this.transform.position.x > 4)
                {
                    this.restoreShot();
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                break;
            }
            case ("cyanlaser"):
            {
                float newX = this.transform.position.x - (globals.laserSpeed * UnityEngine.Time.deltaTime);
                Vector3 position = this.transform.position;
                position.x = newX;
                this.transform.position = position;
                if (this.transform.position.x < -4)
                {
                    this.restoreShot();
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                break;
            }
        }
        // Checked after movement on every frame, so shots vanish once the mode leaves "game" or
        // movement is frozen; this path does not call restoreShot.
        if (globals.gameMode != "game" || globals.canMove == 0)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    public virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
        UnityEngine.GameObject scorePopup = null;
        string text = this.name;
        switch (text)
        {
            case ("redlaser"):
            {
                // "cyanteam" is the name a player object takes in Start when it is on team 1.
                string otherName = collision.collider.name;
                if (otherName == "cyanteam")
                {
                    // The branches are separate ifs, but a collider has only one name, so at most
                    // one of them runs per collision.
                    audioManager.playSound = "explosion";
                    scorePopup = (GameObject)UnityEngine.Object.Instantiate(this.showScore, this.transform.position, UnityEngine.Quaternion.identity);
                    scorePopup.name = "01";
                    globals.p1score = globals.p1score + 250;
                    this.restoreShot();
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                if (collision.collider.name == "enemy")
                {
                    audioManager.playSound = "hit";
                    scorePopup = (GameObject)UnityEngine.Object.Instantiate(this.showScore, this.transform.position, UnityEngine.Quaternion.identity);
                    scorePopup.name = "02";
                    this.restoreShot();
                    globals.p1score = globals.p1score + 50;
                    // Hitting an enemy removes the enemy as well as the shot.
                    UnityEngine.Object.Destroy(collision.collider.gameObject);
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                // Shot against shot scores nothing; each laser's own handler refills its owner's
                // pool and removes itself.
                if (collision.collider.name == "cyanlaser")
                {
                    audioManager.playSound = "hit";
                    this.restoreShot();
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                break;
            }
            case ("cyanlaser"):
            {
                // Mirror of the red case: hitting "redteam" pays 250 and hitting an enemy pays 50,
                // both to p2score.
                if (collision.collider.name == "redteam")
                {
                    audioManager.playSound = "explosion";
                    scorePopup = (GameObject)UnityEngine.Object.Instantiate(this.showScore, this.transform.position, UnityEngine.Quaternion.identity);
                    scorePopup.name = "11";
                    this.restoreShot();
                    globals.p2score = globals.p2score + 250;
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                if (collision.collider.name == "enemy")
                {
                    audioManager.playSound = "hit";
                    scorePopup = (GameObject)UnityEngine.Object.Instantiate(this.showScore, this.transform.position, UnityEngine.Quaternion.identity);
                    scorePopup.name = "12";
                    this.restoreShot();
                    globals.p2score = globals.p2score + 50;
                    UnityEngine.Object.Destroy(collision.collider.gameObject);
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                if (collision.collider.name == "redlaser")
                {
                    audioManager.playSound = "hit";
                    this.restoreShot();
                    UnityEngine.Object.Destroy(this.gameObject);
                }
                break;
            }
        }
    }
}
