/*
 * Controls one game object that belongs to team 0 (red) or team 1 (cyan), with the team read from
 * globals.p4team in Start. Each Update while globals.canMove is 1, it shows a dark material after
 * a hit and publishes its y to globals.p4y. It then either steers itself toward targetPosn and
 * fires laser clones according to globals.cpuDifficulty, or, when globals.p4active is nonzero,
 * moves and fires from OuyaSDK.OuyaInput. Every shot spends one from the static shotsAvailable
 * pool, which Start resets. OnCollisionEnter either starts the hit flash through justhit or
 * handles an "enemy" collision by deducting score and spawning a showScore popup.
 */
using System;
using UnityEngine;

[Serializable]
public class p4script : MonoBehaviour
{
    /// <summary>
    /// Base team materials, put back after a hit flash ends.
    /// </summary>
    public Material cyan;
    public Material red;
    
    /// <summary>
    /// Darker variants, shown while justhit is positive.
    /// </summary>
    public Material darkcyan;
    public Material darkred;
    
    /// <summary>
    /// Prefab cloned for every shot, spawned at this object's position with no rotation and then
    /// renamed by team.
    /// </summary>
    public GameObject laser;
    /// <summary>
    /// Prefab cloned on an "enemy" collision; its name carries a colour digit and a score digit
    /// that showScoreScript parses.
    /// </summary>
    public GameObject showScore;
    
    /// <summary>
    /// 0 selects the red setup and 1 the cyan setup. Any other value skips every team-specific
    /// branch, so shots spawn unnamed and with no sound request.
    /// </summary>
    public int team;
    
    /// <summary>
    /// The y this object steers toward when it drives itself, kept roughly within -1.75..1.75.
    /// </summary>
    public float targetPosn;
    /// <summary>
    /// Countdown used by avoid(), which decrements it first. At 0 or below it re-evaluates; setting
    /// it to 2 makes the next call only drop it to 1 and do nothing.
    /// </summary>
    public int chill = 1;
    /// <summary>
    /// Seconds left in the hit flash. It is set to 0.35 on a hit and reduced by deltaTime on every
    /// moving frame, so it keeps going negative afterwards.
    /// </summary>
    public float justhit;

    /// <summary>
    /// Static, so one shot pool is shared by every p4script instance.
    /// </summary>
    [NonSerialized]
    public static int shotsAvailable = 3;

    public virtual void Start()
    {
        // Random starting target inside the same ±1.75 band that the movement code keeps y in.
        targetPosn = UnityEngine.Random.Range(-1.75f, 1.75f);
        team = globals.p4team;
        
        switch (team)
        {
            // Team 0 sits at x = -3 and is turned 180 degrees about y.
            case 0:
                renderer.material = red;
                name = "redteam";
                
                // Position and rotation are structs, so each one is copied, edited and written
                // back.
                Vector3 position1 = transform.position;
                position1.x = -3f;
                transform.position = position1;
                
                Quaternion quaternion = transform.rotation;
                Vector3 eulerAngle = quaternion.eulerAngles;
                eulerAngle.y = 180f;
                quaternion.eulerAngles = eulerAngle;
                
                transform.rotation = quaternion;
                break;
            // Team 1 sits at x = 3 with its rotation unchanged.
            case 1:
                renderer.material = cyan;
                name = "cyanteam";
                
                Vector3 position2 = transform.position;
                position2.x = 3f;
                transform.position = position2;
                break;
        }

        // Both teams start at the same height, y = -0.6.
        Vector3 vector3 = transform.position;
        vector3.y = -0.6f;
        transform.position = vector3;

        // Pool size is three times (shotLimit + 1): shotLimit 0 gives 3 shots, and shotLimit 2
        // gives 9.
        shotsAvailable = (globals.shotLimit + 1) * 3;
    }

    /// <summary>
    /// Called on difficulties 1 and 2 once the object has reached targetPosn. It picks a new
    /// target, steering away from a recorded laser height of the other team when that height is
    /// close.
    /// </summary>
    public virtual void avoid()
    {
        chill = chill - 1;
        if (chill < 1)
        {
            // Random.Range with int bounds excludes the top value, so the index is 0, 1 or 2.
            int num = UnityEngine.Random.Range(0, 3);
            float single = 0;
            float single1 = 0.15f;
            
            // Team 0 checks the cyan array and team 1 the red array, so each reacts to the other
            // team's entries; any other team leaves single at 0.
            switch (team)
            {
                case 0:
                    single = globals.cyanLasers[num];
                    break;
                case 1:
                    single = globals.redLasers[num];
                    break;
            }
            
            // The window is single ± 0.15. Example: single 0.5 gives 0.35..0.65. At y 0.6 the
            // target is nudged up by up to 0.25; at y 0.4 it is nudged down.
            float num1 = single + single1;
            float single2 = single - single1;
            
            if (transform.position.y < num1)
            {
                if (transform.position.y > single2)
                {
                    if (transform.position.y > single)
                    {
                        targetPosn += UnityEngine.Random.Range(0, 0.25f);
                        // Past the top of the band the target is pulled back by 0.75..1, so 1.8
                        // becomes about 0.8..1.05.
                        if (targetPosn > 1.75f)
                        {
                            targetPosn -= UnityEngine.Random.Range(0.75f, 1);
                        }
                    }
                    if (transform.position.y < single)
                    {
                        targetPosn -= UnityEngine.Random.Range(0, 0.25f);
                        if (targetPosn < -1.75f)
                        {
                            targetPosn += UnityEngine.Random.Range(0.75f, 1);
                        }
                    }
                    // Returning skips the chill reset, so chill stays below 1 and the next call
                    // checks the laser again.
                    return;
                }
            }
            // Outside the window: skip one call, then retarget randomly across the whole band.
            chill = 2;
            targetPosn = UnityEngine.Random.Range(-1.75f, 1.75f);
        }
    }

    /// <summary>
    /// Everything except the final gameMode check runs only while globals.canMove is 1, so the hit
    /// timer and movement both pause otherwise.
    /// </summary>
    public virtual void Update()
    {
        if (globals.canMove == 1)
        {
            justhit -= Time.deltaTime;
            // While the timer is positive, the dark material is assigned every frame.
            if (justhit > 0)
            {
                switch (team)
                {
                    case 0:
                        renderer.material = darkred;
                        break;
                    case 1:
                        renderer.material = darkcyan;
                        break;
                }
            }
            // For one second after the timer crosses zero the base material is restored. The
            // sharedMaterial comparison skips the assignment when that material is already in
            // place. Below -1 neither branch runs.
            if (justhit < 0 && justhit > -1f)
            {
                switch (team)
                {
                    case 0:
                        if (renderer.sharedMaterial != red)
                        {
                            renderer.material = red;
                        }
                        break;
                    case 1:
                        if (renderer.sharedMaterial != cyan)
                        {
                            renderer.material = cyan;
                        }
                        break;
                }
            }

            GameObject playerLaser;
            // Adds a random offset of at most 0.00001 to y every frame, before the value is
            // published.
            float single = transform.position.y + UnityEngine.Random.Range(-0.00001f, 0.00001f);
            Vector3 position = transform.position;
            position.y = single;
            transform.position = position;
            
            // Shared with other scripts through globals; this script reads p1y, p2y and p3y in the
            // same way.
            globals.p4y = transform.position.y;
            
            // A p4active of 0 means self-driven by targetPosn and cpuDifficulty; any other value
            // reads OuyaSDK input.
            if (globals.p4active == 0)
            {
                // Leaving the ±1.75 band either wraps by 3.45 when loopMovement is 1 (y 1.8
                // becomes -1.65) or clamps to the edge.
                if (transform.position.y > 1.75f)
                {
                    if (globals.loopMovement == 1)
                    {
                        float num = transform.position.y - 3.45f;
                        Vector3 position1 = transform.position;
                        position1.y = num;
                        transform.position = position1;
                    }
                    else
                    {
                        Vector3 vector3 = transform.position;
                        vector3.y = 1.75f;
                        transform.position = vector3;
                    }
                }
                if (transform.position.y < -1.75f)
                {
                    if (globals.loopMovement == 1)
                    {
                        float single3 = transform.position.y + 3.45f;
                        Vector3 position2 = transform.position;
                        position2.y = single3;
                        transform.position = position2;
                    }
                    else
                    {
                        Vector3 vector31 = transform.position;
                        vector31.y = -1.75f;
                        transform.position = vector31;
                    }
                }
                
                // num6 holds the 0..99 roll for each chance-based shot, and gameObject1 holds the
                // most recently spawned laser.
                int num6 = 0;
                GameObject gameObject1 = null;
                
                // Values other than 0, 1 and 2 neither move nor fire.
                switch (globals.cpuDifficulty)
                {
                    // Moves at 1.75 units per second toward targetPosn with a ±0.1 dead zone, and
                    // picks a fresh random target once inside it.
                    case 0:
                        if (targetPosn + 0.1f < transform.position.y)
                        {
                            float single5 = transform.position.y - Time.deltaTime * 1.75f;
                            Vector3 position3 = transform.position;
                            position3.y = single5;
                            transform.position = position3;
                        }
                        else if (targetPosn - 0.1f > transform.position.y)
                        {
                            float single7 = transform.position.y + Time.deltaTime * 1.75f;
                            Vector3 position4 = transform.position;
                            position4.y = single7;
                            transform.position = position4;
                        }
                        else
                        {
                            targetPosn = UnityEngine.Random.Range(-1.75f, 1.75f);
                        }
                        // An int roll of 0..99 above 96 leaves 97, 98 and 99, a 3% chance per
                        // frame while shots remain.
                        num6 = UnityEngine.Random.Range(0, 100);
                        if (num6 > 96 && shotsAvailable > 0)
                        {
                            // Each shot takes one from the shared pool, renames the clone by team
                            // and requests the laser sound through audioManager.playSound.
                            shotsAvailable = shotsAvailable - 1;
                            gameObject1 = (GameObject)Instantiate(laser, transform.position, Quaternion.identity);
                            
                            switch (team)
                            {
                                case 0:
                                    gameObject1.name = "4redlaser";
                                    audioManager.playSound = "laser";
                                    break;
                                case 1:
                                    gameObject1.name = "4cyanlaser";
                                    audioManager.playSound = "laser";
                                    break;
                            }
                        }
                        break;
                    // The dead zone widens to ±0.2, reaching the target hands over to avoid(), and
                    // a roll above 94 fires on 5% of frames.
                    case 1:
                        if (targetPosn + 0.2f < transform.position.y)
                        {
                            float single9 = transform.position.y - Time.deltaTime * 1.75f;
                            Vector3 position5 = transform.position;
                            position5.y = single9;
                            transform.position = position5;
                        }
                        else if (targetPosn - 0.2f > transform.position.y)
                        {
                            float num7 = transform.position.y + Time.deltaTime * 1.75f;
                            Vector3 vector32 = transform.position;
                            vector32.y = num7;
                            transform.position = vector32;
                        }
                        else
                        {
                            avoid();
                        }
                        num6 = UnityEngine.Random.Range(0, 100);
                        if (num6 > 94 && shotsAvailable > 0)
                        {
                            shotsAvailable = shotsAvailable - 1;
                            gameObject1 = (GameObject)Instantiate(laser, transform.position, Quaternion.identity);
                            
                            switch (team)
                            {
                                case 0:
                                    gameObject1.name = "4redlaser";
                                    audioManager.playSound = "laser";
                                    break;
                                case 1:
                                    gameObject1.name = "4cyanlaser";
                                    audioManager.playSound = "laser";
                                    break;
                            }
                        }
                        break;
                    // Same movement as case 1, but firing is layered. There are aimed chances at
                    // opposing players, certain shots at nearby enemyPosns entries, then a general
                    // chance, so several lasers can spawn in one frame.
                    case 2:
                        if (targetPosn + 0.2f < transform.position.y)
                        {
                            float num8 = transform.position.y - Time.deltaTime * 1.75f;
                            Vector3 position6 = transform.position;
                            position6.y = num8;
                            transform.position = position6;
                        }
                        else if (targetPosn - 0.2f > transform.position.y)
                        {
                            float single13 = transform.position.y + Time.deltaTime * 1.75f;
                            Vector3 position7 = transform.position;
                            position7.y = single13;
                            transform.position = position7;
                        }
                        else
                        {
                            avoid();
                        }
                        // For each of p1 and p2 that is on another team and within 0.5 of this y,
                        // a roll above 93 (94..99) fires on 6% of frames.
                        if (globals.p1team != team)
                        {
                            if (globals.p1y + 0.5f > transform.position.y)
                            {
                                if (globals.p1y - 0.5f < transform.position.y)
                                {
                                    num6 = UnityEngine.Random.Range(0, 100);
                                    if (num6 > 93 && shotsAvailable > 0)
                                    {
                                        shotsAvailable = shotsAvailable - 1;
                                        gameObject1 = (GameObject)Instantiate(laser, transform.position, Quaternion.identity);
                                        
                                        switch (team)
                                        {
                                            case 0:
                                                gameObject1.name = "4redlaser";
                                                audioManager.playSound = "laser";
                                                break;
                                            case 1:
                                                gameObject1.name = "4cyanlaser";
                                                audioManager.playSound = "laser";
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        if (globals.p2team != team)
                        {
                            if (globals.p2y + 0.5f > transform.position.y)
                            {
                                if (globals.p2y - 0.5f < transform.position.y)
                                {
                                    num6 = UnityEngine.Random.Range(0, 100);
                                    if (num6 > 93 && shotsAvailable > 0)
                                    {
                                        shotsAvailable = shotsAvailable - 1;
                                        gameObject1 = (GameObject)Instantiate(laser, transform.position, Quaternion.identity);
                                        
                                        switch (team)
                                        {
                                            case 0:
                                                gameObject1.name = "4redlaser";
                                                audioManager.playSound = "laser";
                                                break;
                                            case 1:
                                                gameObject1.name = "4cyanlaser";
                                                audioManager.playSound = "laser";
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        // p3 is considered only when globals.totalPlayers is above 0.
                        if (globals.totalPlayers > 0)
                        {
                            if (globals.p3team != team)
                            {
                                if (globals.p3y + 0.5f > transform.position.y)
                                {
                                    if (globals.p3y - 0.5f < transform.position.y)
                                    {
                                        num6 = UnityEngine.Random.Range(0, 100);
                                        if (num6 > 93 && shotsAvailable > 0)
                                        {
                                            shotsAvailable = shotsAvailable - 1;
                                            gameObject1 = (GameObject)Instantiate(laser, transform.position, Quaternion.identity);
                                            
                                            switch (team)
                                            {
                                                case 0:
                                                    gameObject1.name = "4redlaser";
                                                    audioManager.playSound = "laser";
                                                    break;
                                                case 1:
                                                    gameObject1.name = "4cyanlaser";
                                                    audioManager.playSound = "laser";
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Each of the four enemyPosns entries within 0.1 of y draws a shot with no
                        // roll.
                        for (int i = 0; i < 4; i++)
                        {
                            if (globals.enemyPosns[i] + 0.1f > transform.position.y)
                            {
                                if (globals.enemyPosns[i] - 0.1f < transform.position.y)
                                {
                                    if (shotsAvailable > 0)
                                    {
                                        shotsAvailable = shotsAvailable - 1;
                                        gameObject1 = (GameObject)Instantiate(laser, transform.position, Quaternion.identity);
                                        
                                        switch (team)
                                        {
                                            case 0:
                                                gameObject1.name = "4redlaser";
                                                audioManager.playSound = "laser";
                                                break;
                                            case 1:
                                                gameObject1.name = "4cyanlaser";
                                                audioManager.playSound = "laser";
                                                break;
                                        }
                                        // Lowering the entry by 2 takes it out of the 0.1 match
                                        // range at this height, so it does not fire again here;
                                        // for example 0.5 becomes -1.5.
                                        globals.enemyPosns[i] = globals.enemyPosns[i] - 2f;
                                    }
                                }
                            }
                        }
                        // A general 6% chance each frame, on top of the aimed shots.
                        num6 = UnityEngine.Random.Range(0, 100);
                        if (num6 > 93 && shotsAvailable > 0)
                        {
                            shotsAvailable = shotsAvailable - 1;
                            gameObject1 = (GameObject)Instantiate(laser, transform.position, Quaternion.identity);
                            
                            switch (team)
                            {
                                case 0:
                                    gameObject1.name = "4redlaser";
                                    audioManager.playSound = "laser";
                                    break;
                                case 1:
                                    gameObject1.name = "4cyanlaser";
                                    audioManager.playSound = "laser";
                                    break;
                            }
                        }
                        break;
                }
            }
            else
            {
                // Manual branch: a button press fires one shot while the shared pool has any left.
                // The two movement checks below are independent, so both run in the same frame if
                // both are held.
                if (OuyaSDK.OuyaInput.GetButtonDown(3, 96))
                {
                    if (shotsAvailable > 0)
                    {
                        shotsAvailable = shotsAvailable - 1;
                        playerLaser = (GameObject)Instantiate(laser, transform.position, Quaternion.identity);
                        
                        switch (team)
                        {
                            case 0:
                                playerLaser.name = "4redlaser";
                                audioManager.playSound = "laser";
                                break;
                            case 1:
                                playerLaser.name = "4cyanlaser";
                                audioManager.playSound = "laser";
                                break;
                        }
                    }
                }
                // An axis value below -0.3 or the listed button moves y up at 1.75 units per
                // second. The wrap here subtracts 3.5, so y 1.8 becomes -1.7.
                if (OuyaSDK.OuyaInput.GetAxis(3, 1) < -0.3f || OuyaSDK.OuyaInput.GetButton(3, 19))
                {
                    float single14 = transform.position.y + Time.deltaTime * 1.75f;
                    Vector3 position8 = transform.position;
                    position8.y = single14;
                    transform.position = position8;
                    if (transform.position.y > 1.75f)
                    {
                        if (globals.loopMovement == 1)
                        {
                            float num10 = transform.position.y - 3.5f;
                            Vector3 vector33 = transform.position;
                            vector33.y = num10;
                            transform.position = vector33;
                        }
                        else
                        {
                            Vector3 position9 = transform.position;
                            position9.y = 1.75f;
                            transform.position = position9;
                        }
                    }
                }
                // An axis value above 0.3 or the other button moves y down; wrapping adds 3.5, and
                // clamping holds y at -1.75.
                if (OuyaSDK.OuyaInput.GetAxis(3, 1) > 0.3f || OuyaSDK.OuyaInput.GetButton(3, 20))
                {
                    float num12 = transform.position.y - Time.deltaTime * 1.75f;
                    Vector3 position10 = transform.position;
                    position10.y = num12;
                    transform.position = position10;
                    if (transform.position.y < -1.75f)
                    {
                        if (globals.loopMovement == 1)
                        {
                            float num14 = transform.position.y + 3.5f;
                            Vector3 vector34 = transform.position;
                            vector34.y = num14;
                            transform.position = vector34;
                        }
                        else
                        {
                            Vector3 position11 = transform.position;
                            position11.y = -1.75f;
                            transform.position = position11;
                        }
                    }
                }
            }
        }
        // Runs even when canMove is not 1: the object removes itself once globals.gameMode is no
        // longer "game".
        if (globals.gameMode != "game")
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Reacts according to the collider's name. This script's own clones are named "4redlaser" and
    /// "4cyanlaser", so they do not match the laser cases below.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision)
    {
        switch (collision.collider.name)
        {
            // A red laser flashes only team 1 and a cyan laser only team 0, giving 0.35 s of dark
            // material.
            case "redlaser":
                if (team == 1)
                {
                    justhit = 0.35f;
                }
                break;
            case "cyanlaser":
                if (team == 0)
                {
                    justhit = 0.35f;
                }
                break;
            // Any team gets the explosion sound and destroys the colliding object; team 0 loses 75
            // from p1score and team 1 loses 75 from p2score.
            case "enemy":
                audioManager.playSound = "explosion";
                GameObject scorePopup = null;

                switch (team)
                {
                    case 0:
                        globals.p1score = globals.p1score - 75;
                        scorePopup = (GameObject)Instantiate(showScore, transform.position, Quaternion.identity);
                        // The popup name is a colour digit followed by a score digit: "03" gives
                        // red and the minus75 texture in showScoreScript.
                        scorePopup.name = "03";
                        break;
                    case 1:
                        globals.p2score = globals.p2score - 75;
                        scorePopup = (GameObject)Instantiate(showScore, transform.position, Quaternion.identity);
                        scorePopup.name = "13";
                        break;
                }
                Destroy(collision.collider.gameObject);
                break;
        }
    }

    public virtual void Main()
    {
    }
}
