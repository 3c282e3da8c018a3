/*
 * Drives player one's ship: picks its side, flashes when hit, moves it vertically and fires
 * lasers. Start reads globals.p1team and renames the object "redteam" or "cyanteam", the names
 * laserScript tests for on collision. It also places the ship on the matching side and refills the
 * static shot pool. Each Update while globals.canMove is 1 runs the hit-flash timer, publishes the
 * ship's height to globals.p1y and reads keyboard and Ouya controller 0 input. Fired shots are
 * named "1" plus their colour, so laserScript can credit them back to this pool. The ship destroys
 * itself once globals.gameMode is no longer "game".
 */
using UnityEngine;

[System.Serializable]
public class p1script : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The bright materials are the normal team colours; darkcyan and darkred are shown only while
    /// justhit is positive.
    /// </summary>
    public UnityEngine.Material cyan;
    public UnityEngine.Material red;
    public UnityEngine.Material darkcyan;
    public UnityEngine.Material darkred;
    public UnityEngine.GameObject showScore;
    public UnityEngine.GameObject laser;
    /// <summary>
    /// 0 means red on the left at x = -3; 1 means cyan on the right at x = 3, turned 180 degrees
    /// about y.
    /// </summary>
    public int team;
    /// <summary>
    /// Seconds left in the hit flash; set to 0.35 by a collision and counted down in Update only
    /// while canMove is 1, so it keeps going negative after the flash ends.
    /// </summary>
    public float justhit;
    public p1script()
    {
    }
    /// <summary>
    /// Static so laserScript.restoreShot can add to it without a reference to this object; the
    /// initial 3 holds only until Start overwrites it.
    /// </summary>
    [System.NonSerialized]
    public static int shotsAvailable = 3;
    public virtual void Start()
    {
        this.team = globals.p1team;
        switch (this.team)
        {
            case 0:
            {
                // The object's name is how lasers recognise it as a target, so it must stay
                // exactly "redteam" or "cyanteam".
                this.name = "redteam";
                this.renderer.material = this.red;
                Vector3 position = this.transform.position;
                position.x = -3f;
                this.transform.position = position;
                break;
            }
            case 1:
            {
                this.name = "cyanteam";
                this.renderer.material = this.cyan;
                Vector3 position = this.transform.position;
                position.x = 3f;
                this.transform.position = position;
                Quaternion rotation = this.transform.rotation;
                Vector3 angles = rotation.eulerAngles;
                angles.y = 180f;
                rotation.eulerAngles = angles;
                this.transform.rotation = rotation;
                break;
            }
        }
        // The height is reset for either team; a team value other than 0 or 1 keeps the name,
        // material and x the object already had.
        Vector3 startPosition = this.transform.position;
        startPosition.y = 0.6f;
        this.transform.position = startPosition;
        // Three shots per shotLimit step: shotLimit 0 gives 3 shots and shotLimit 2 gives 9.
        p1script.shotsAvailable = (globals.shotLimit + 1) * 3;
    }
    public virtual void Update()
    {
        if (globals.canMove == 1)
        {
            this.justhit = this.justhit - UnityEngine.Time.deltaTime;
            // While the timer is positive the dark material is reassigned on every frame.
            if (this.justhit > 0)
            {
                switch (this.team)
                {
                    case 0:
                    {
                        this.renderer.material = this.darkred;
                        break;
                    }
                    case 1:
                    {
                        this.renderer.material = this.darkcyan;
                        break;
                    }
                }
            }
            // For about one second after the flash ends the base colour is put back, and only when
            // it differs, which saves reassigning it each frame. Because justhit starts at 0, the
            // first frame also lands here. Exactly 0 matches neither branch.
            if (this.justhit < 0 && this.justhit > -1)
            {
                switch (this.team)
                {
                    case 0:
                    {
                        if (this.renderer.sharedMaterial != this.red)
                        {
                            this.renderer.material = this.red;
                        }
                        break;
                    }
                    case 1:
                    {
                        if (this.renderer.sharedMaterial != this.cyan)
                        {
                            this.renderer.material = this.cyan;
                        }
                        break;
                    }
                }
            }
            // Adds a random offset of at most 0.00001 each frame, far too small to see.
            float jitteredY = this.transform.position.y + UnityEngine.Random.Range(-0.00001f, 0.00001f);
            Vector3 jittered = this.transform.position;
            jittered.y = jitteredY;
            this.transform.position = jittered;
            // Published before this frame's movement, so globals.p1y lags the input below by one
            // frame.
            globals.p1y = this.transform.position.y;
            // GetKeyDown is true only on the press frame, and each shot costs one from the pool.
            // The keyboard and the pad are checked separately, so both in one frame fire two
            // shots.
            if (UnityEngine.Input.GetKeyDown(KeyCode.Z) && p1script.shotsAvailable > 0)
            {
                p1script.shotsAvailable -= 1;
                // The shot starts at the ship's position with no rotation; laserScript.Start sets
                // its facing from the colour in its name.
                GameObject shot = (GameObject)UnityEngine.Object.Instantiate(this.laser, this.transform.position, UnityEngine.Quaternion.identity);
                switch (this.team)
                {
                    case 0:
                    {
                        // The leading "1" becomes pshot in laserScript and sends the refund to
                        // this class's pool through restoreShot case 1.
                        shot.name = "1redlaser";
                        audioManager.playSound = "laser";
                        break;
                    }
                    case 1:
                    {
                        shot.name = "1cyanlaser";
                        audioManager.playSound = "laser";
                        break;
                    }
                }
            }
            // Same firing logic for a press on controller index 0.
            if (OuyaSDK.OuyaInput.GetButtonDown(0, 96) && p1script.shotsAvailable > 0)
            {
                p1script.shotsAvailable -= 1;
                GameObject shot = (GameObject)UnityEngine.Object.Instantiate(this.laser, this.transform.position, UnityEngine.Quaternion.identity);
                switch (this.team)
                {
                    case 0:
                    {
                        shot.name = "1redlaser";
                        audioManager.playSound = "laser";
                        break;
                    }
                    case 1:
                    {
                        shot.name = "1cyanlaser";
                        audioManager.playSound = "laser";
                        break;
                    }
                }
            }
            // A 0.3 dead zone on the axis; a negative value moves up by 1.75 units per second,
            // about 0.035 at deltaTime 0.02.
            if (OuyaSDK.OuyaInput.GetAxis(0, 1) < -0.3f || OuyaSDK.OuyaInput.GetButton(0, 19))
            {
                float movedY = this.transform.position.y + UnityEngine.Time.deltaTime * 1.75f;
                Vector3 moved = this.transform.position;
                moved.y = movedY;
                this.transform.position = moved;
                if (this.transform.position.y > 1.75f)
                {
                    // With loopMovement 1 the ship wraps over the 3.5-unit span instead of
                    // stopping: y 1.76 becomes -1.74.
                    if (globals.loopMovement != 1)
                    {
                        Vector3 clamped = this.transform.position;
                        clamped.y = 1.75f;
                        this.transform.position = clamped;
                    }
                    else
                    {
                        float wrappedY = this.transform.position.y - 3.5f;
                        Vector3 wrapped = this.transform.position;
                        wrapped.y = wrappedY;
                        this.transform.position = wrapped;
                    }
                }
            }
            // Downward mirror of the block above, with the clamp or wrap at -1.75.
            if (OuyaSDK.OuyaInput.GetAxis(0, 1) > 0.3f || OuyaSDK.OuyaInput.GetButton(0, 20))
            {
                float movedY = this.transform.position.y - UnityEngine.Time.deltaTime * 1.75f;
                Vector3 moved = this.transform.position;
                moved.y = movedY;
                this.transform.position = moved;
                if (this.transform.position.y < -1.75f)
                {
                    if (globals.loopMovement != 1)
                    {
                        Vector3 clamped = this.transform.position;
                        clamped.y = -1.75f;
                        this.transform.position = clamped;
                    }
                    else
                    {
                        float wrappedY = this.transform.position.y + 3.5f;
                        Vector3 wrapped = this.transform.position;
                        wrapped.y = wrappedY;
                        this.transform.position = wrapped;
                    }
                }
            }
            // A moves down and Q moves up at the same speed and with the same bounds as the pad.
            // The pad and keys add up, so holding both moves twice as fast in one frame.
            if (UnityEngine.Input.GetKey(KeyCode.A))
            {
                float movedY = this.transform.position.y - UnityEngine.Time.deltaTime * 1.75f;
                Vector3 moved = this.transform.position;
                moved.y = movedY;
                this.transform.position = moved;
                if (this.transform.position.y < -1.75f)
                {
                    if (globals.loopMovement != 1)
                    {
                        Vector3 clamped = this.transform.position;
                        clamped.y = -1.75f;
                        this.transform.position = clamped;
                    }
                    else
                    {
                        float wrappedY = this.transform.position.y + 3.5f;
                        Vector3 wrapped = this.transform.position;
                        wrapped.y = wrappedY;
                        this.transform.position = wrapped;
                    }
                }
            }
            if (UnityEngine.Input.GetKey(KeyCode.Q))
            {
                float movedY = this.transform.position.y + UnityEngine.Time.deltaTime * 1.75f;
                Vector3 moved = this.transform.position;
                moved.y = movedY;
                this.transform.position = moved;
                if (this.transform.position.y > 1.75f)
                {
                    if (globals.loopMovement != 1)
                    {
                        Vector3 clamped = this.transform.position;
                        clamped.y = 1.75f;
                        this.transform.position = clamped;
                    }
                    else
                    {
                        float wrappedY = this.transform.position.y - 3.5f;
                        Vector3 wrapped = this.transform.position;
                        wrapped.y = wrappedY;
                        this.transform.position = wrapped;
                    }
                }
            }
        }
        // Outside the canMove check, so the ship is removed even while movement is frozen.
        if (globals.gameMode != "game")
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    public virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
        UnityEngine.GameObject scorePopup = null;
        string text = collision.collider.name;
        switch (text)
        {
            // Only an opposing-colour shot starts the flash, and points are handled in
            // laserScript; a same-colour shot does nothing here.
            case ("redlaser"):
            {
                if (this.team == 1)
                {
                    this.justhit = 0.35f;
                }
                break;
            }
            case ("cyanlaser"):
            {
                if (this.team == 0)
                {
                    this.justhit = 0.35f;
                }
                break;
            }
            // Touching an enemy costs 75 points, taken from p1score on team 0 and from p2score on
            // team 1, and removes the enemy.
            case ("enemy"):
            {
                audioManager.playSound = "explosion";
                switch (this.team)
                {
                    case 0:
                    {
                        globals.p1score = globals.p1score - 75;
                        scorePopup = (GameObject)UnityEngine.Object.Instantiate(this.showScore, this.transform.position, UnityEngine.Quaternion.identity);
                        scorePopup.name = "03";
                        break;
                    }
                    case 1:
                    {
                        globals.p2score = globals.p2score - 75;
                        scorePopup = (GameObject)UnityEngine.Object.Instantiate(this.showScore, this.transform.position, UnityEngine.Quaternion.identity);
                        scorePopup.name = "13";
                        break;
                    }
                }
                UnityEngine.Object.Destroy(collision.collider.gameObject);
                break;
            }
        }
    }
}
