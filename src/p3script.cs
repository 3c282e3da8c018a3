/*
 * Runs player 3's ship in a two-team laser game. Start puts it on the red side (x -3, turned 180°)
 * or the cyan side (x 3) from globals.p3team, and resets the shot budget that every instance
 * shares. Each Update while globals.canMove is 1 does four things: it plays the hit flash,
 * publishes its height to globals.p3y, then either steers and fires as a CPU (globals.p3active 0)
 * or reads controller input. avoid() shifts the CPU's target away from an opposing laser lane.
 * OnCollisionEnter starts the flash or charges the team score, and the ship destroys itself once
 * globals.gameMode is no longer "game".
 */
using System;
using UnityEngine;

[Serializable]
public class p3script : MonoBehaviour
{
	public Material cyan;

	public Material red;

	public Material darkcyan;

	public Material darkred;

	public GameObject laser;

	public GameObject showScore;

	/// <summary>
	/// 0 means red and 1 means cyan; any other value leaves name, material and x untouched and
	/// fired lasers unnamed.
	/// </summary>
	public int team;

	/// <summary>
	/// Height the CPU steers toward; Start, avoid and every random redraw keep it within -1.75 to
	/// 1.75.
	/// </summary>
	public float targetPosn;

	/// <summary>
	/// Countdown gating avoid(): starting at 1 lets the first call act; after a miss it is set to
	/// 2, so the next call only decrements and the one after acts again.
	/// </summary>
	public int chill;

	/// <summary>
	/// Seconds of hit flash left; positive shows the dark material, and between 0 and -1 the normal
	/// material is restored. Below -1 the material is left alone.
	/// </summary>
	public float justhit;

	[NonSerialized]
	public static int shotsAvailable = 3;

	public p3script()
	{
		chill = 1;
	}

	public virtual void Start()
	{
		team = globals.p3team;
		// The CPU begins heading to a random height.
		targetPosn = UnityEngine.Random.Range(-1.75f, 1.75f);
		if (team == 0)
		{
			name = "redteam";
			base.renderer.material = red;
			Vector3 position = base.transform.position;
			position.x = -3f;
			base.transform.position = position;
			Quaternion rotation = base.transform.rotation;
			Vector3 eulerAngles = rotation.eulerAngles;
			eulerAngles.y = 180f;
			rotation.eulerAngles = eulerAngles;
			base.transform.rotation = rotation;
		}
		else if (team == 1)
		{
			name = "cyanteam";
			base.renderer.material = cyan;
			Vector3 position = base.transform.position;
			position.x = 3f;
			base.transform.position = position;
		}
		// Height is forced to -0.2 after the side is chosen, for any team value.
		Vector3 startPosition = base.transform.position;
		startPosition.y = -0.2f;
		base.transform.position = startPosition;
		// Example: shotLimit 0 gives 3 shots, shotLimit 2 gives 9.
		shotsAvailable = (globals.shotLimit + 1) * 3;
	}

	/// <summary>
	/// Called by the CPU once it reaches its target. When chill allows, it picks one of the three
	/// opposing laser heights. Example: laser at 0.5 and ship at 0.6 lies inside 0.35..0.65 and
	/// above it, so the target rises by up to 0.25; past 1.75 it drops back by 0.75–1. Outside the
	/// band a fresh random target is drawn. A ship exactly on the laser height gets neither nudge.
	/// </summary>
	public virtual void avoid()
	{
		chill--;
		if (chill < 1)
		{
			int index = UnityEngine.Random.Range(0, 3);
			float num = 0f;
			float num2 = 0.15f;
			// Red reads cyanLasers and cyan reads redLasers; any other team compares against 0.
			if (team == 0)
			{
				num = globals.cyanLasers[index];
			}
			else if (team == 1)
			{
				num = globals.redLasers[index];
			}
			float num3 = num + num2;
			float num4 = num - num2;
			if (base.transform.position.y < num3 && base.transform.position.y > num4)
			{
				if (base.transform.position.y > num)
				{
					targetPosn += UnityEngine.Random.Range(0f, 0.25f);
					if (targetPosn > 1.75f)
					{
						targetPosn -= UnityEngine.Random.Range(0.75f, 1f);
					}
				}
				if (base.transform.position.y < num)
				{
					targetPosn -= UnityEngine.Random.Range(0f, 0.25f);
					if (targetPosn < -1.75f)
					{
						targetPosn += UnityEngine.Random.Range(0.75f, 1f);
					}
				}
				return;
			}
			chill = 2;
			targetPosn = UnityEngine.Random.Range(-1.75f, 1.75f);
		}
	}

	public virtual void Update()
	{
		if (globals.canMove == 1)
		{
			// Decrements only while movement is allowed, so a pause freezes the flash.
			justhit -= Time.deltaTime;
			if (justhit > 0f)
			{
				if (team == 0)
				{
					base.renderer.material = darkred;
				}
				else if (team == 1)
				{
					base.renderer.material = darkcyan;
				}
			}
			if (justhit < 0f && justhit > -1f)
			{
				if (team == 0)
				{
					// Compares sharedMaterial so the material is only reassigned when it is not
					// already red.
					if (base.renderer.sharedMaterial != red)
					{
						base.renderer.material = red;
					}
				}
				else if (team == 1 && base.renderer.sharedMaterial != cyan)
				{
					base.renderer.material = cyan;
				}
			}
			// Adds a jitter of at most ±0.00001 every frame, in both CPU and manual mode.
			float num = base.transform.position.y + UnityEngine.Random.Range(-1E-05f, 1E-05f);
			Vector3 position = base.transform.position;
			position.y = num;
			base.transform.position = position;
			// Published before this frame's movement, so readers see the height from the start of
			// the step.
			globals.p3y = base.transform.position.y;
			if (globals.p3active == 0)
			{
				// Bounds are applied before the CPU moves, so a move this frame can leave y
				// slightly past ±1.75 until the next frame. Example with looping: 1.8 - 3.45 =
				// -1.65.
				if (base.transform.position.y > 1.75f)
				{
					if (globals.loopMovement == 1)
					{
						float num2 = base.transform.position.y - 3.45f;
						Vector3 position2 = base.transform.position;
						position2.y = num2;
						base.transform.position = position2;
					}
					else
					{
						Vector3 position3 = base.transform.position;
						position3.y = 1.75f;
						base.transform.position = position3;
					}
				}
				if (base.transform.position.y < -1.75f)
				{
					if (globals.loopMovement == 1)
					{
						float num4 = base.transform.position.y + 3.45f;
						Vector3 position4 = base.transform.position;
						position4.y = num4;
						base.transform.position = position4;
					}
					else
					{
						Vector3 position5 = base.transform.position;
						position5.y = -1.75f;
						base.transform.position = position5;
					}
				}
				int num6 = default(int);
				GameObject gameObject = null;
				// Easy: dead zone ±0.1 around the target, speed 1.75 units per second, new random
				// target on arrival. Range(0,100) yields 0–99, so >96 fires on 3% of frames.
				if (globals.cpuDifficulty == 0)
				{
					if (targetPosn + 0.1f < base.transform.position.y)
					{
						float num8 = base.transform.position.y - Time.deltaTime * 1.75f;
						Vector3 position6 = base.transform.position;
						position6.y = num8;
						base.transform.position = position6;
					}
					else if (targetPosn - 0.1f > base.transform.position.y)
					{
						float num9 = base.transform.position.y + Time.deltaTime * 1.75f;
						Vector3 position7 = base.transform.position;
						position7.y = num9;
						base.transform.position = position7;
					}
					else
					{
						targetPosn = UnityEngine.Random.Range(-1.75f, 1.75f);
					}
					num6 = UnityEngine.Random.Range(0, 100);
					if (num6 > 96 && shotsAvailable > 0)
					{
						shotsAvailable--;
						gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
						if (team == 0)
						{
							gameObject.name = "3redlaser";
							audioManager.playSound = "laser";
						}
						else if (team == 1)
						{
							gameObject.name = "3cyanlaser";
							audioManager.playSound = "laser";
						}
					}
				}
				else if (globals.cpuDifficulty == 1)
				{
					if (targetPosn + 0.2f < base.transform.position.y)
					{
						float num10 = base.transform.position.y - Time.deltaTime * 1.75f;
						Vector3 position8 = base.transform.position;
						position8.y = num10;
						base.transform.position = position8;
					}
					else if (targetPosn - 0.2f > base.transform.position.y)
					{
						float num11 = base.transform.position.y + Time.deltaTime * 1.75f;
						Vector3 position9 = base.transform.position;
						position9.y = num11;
						base.transform.position = position9;
					}
					else
					{
						avoid();
					}
					num6 = UnityEngine.Random.Range(0, 100);
					if (num6 > 94 && shotsAvailable > 0)
					{
						shotsAvailable--;
						gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
						if (team == 0)
						{
							gameObject.name = "3redlaser";
							audioManager.playSound = "laser";
						}
						else if (team == 1)
						{
							gameObject.name = "3cyanlaser";
							audioManager.playSound = "laser";
						}
					}
				}
				else if (globals.cpuDifficulty == 2)
				{
					if (targetPosn + 0.2f < base.transform.position.y)
					{
						float num12 = base.transform.position.y - Time.deltaTime * 1.75f;
						Vector3 position10 = base.transform.position;
						position10.y = num12;
						base.transform.position = position10;
					}
					else if (targetPosn - 0.2f > base.transform.position.y)
					{
						float num13 = base.transform.position.y + Time.deltaTime * 1.75f;
						Vector3 position11 = base.transform.position;
						position11.y = num13;
						base.transform.position = position11;
					}
					else
					{
						avoid();
					}
					// Only opposing players are aimed at. Each window fires with a 4% chance
					// (96–99): for p1 when y is within ±0.3 of p1y, for p2 when y lies in
					// (p2y-0.6, p2y+0.15).
					if (globals.p1team != team && globals.p1y + 0.3f > base.transform.position.y && globals.p1y - 0.3f < base.transform.position.y)
					{
						num6 = UnityEngine.Random.Range(0, 100);
						if (num6 > 95 && shotsAvailable > 0)
						{
							shotsAvailable--;
							gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
							if (team == 0)
							{
								gameObject.name = "3redlaser";
								audioManager.playSound = "laser";
							}
							else if (team == 1)
							{
								gameObject.name = "3cyanlaser";
								audioManager.playSound = "laser";
							}
						}
					}
					if (globals.p2team != team && globals.p2y + 0.15f > base.transform.position.y && globals.p2y - 0.6f < base.transform.position.y)
					{
						num6 = UnityEngine.Random.Range(0, 100);
						if (num6 > 95 && shotsAvailable > 0)
						{
							shotsAvailable--;
							gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
							if (team == 0)
							{
								gameObject.name = "3redlaser";
								audioManager.playSound = "laser";
							}
							else if (team == 1)
							{
								gameObject.name = "3cyanlaser";
								audioManager.playSound = "laser";
							}
						}
					}
					// p4 is considered only with more than one total player; the window is y in
					// (p4y-0.15, p4y+0.7).
					if (globals.totalPlayers > 1 && globals.p4team != team && globals.p4y + 0.7f > base.transform.position.y && globals.p4y - 0.15f < base.transform.position.y)
					{
						num6 = UnityEngine.Random.Range(0, 100);
						if (num6 > 95 && shotsAvailable > 0)
						{
							shotsAvailable--;
							gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
							if (team == 0)
							{
								gameObject.name = "3redlaser";
								audioManager.playSound = "laser";
							}
							else if (team == 1)
							{
								gameObject.name = "3cyanlaser";
								audioManager.playSound = "laser";
							}
						}
					}
					// Fires with no random roll at each of four enemy heights within ±0.1. That
					// shared entry is then lowered by 2 (0.5 becomes -1.5), so it stops matching
					// this ship's height.
					for (int i = 0; i < 4; i++)
					{
						if (globals.enemyPosns[i] + 0.1f > base.transform.position.y && globals.enemyPosns[i] - 0.1f < base.transform.position.y && shotsAvailable > 0)
						{
							shotsAvailable--;
							gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
							if (team == 0)
							{
								gameObject.name = "3redlaser";
								audioManager.playSound = "laser";
							}
							else if (team == 1)
							{
								gameObject.name = "3cyanlaser";
								audioManager.playSound = "laser";
							}
							globals.enemyPosns[i] = globals.enemyPosns[i] - 2f;
						}
					}
					// Baseline random shot on 9% of frames (91–99), on top of the aimed ones.
					num6 = UnityEngine.Random.Range(0, 100);
					if (num6 > 90 && shotsAvailable > 0)
					{
						shotsAvailable--;
						gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
						if (team == 0)
						{
							gameObject.name = "3redlaser";
							audioManager.playSound = "laser";
						}
						else if (team == 1)
						{
							gameObject.name = "3cyanlaser";
							audioManager.playSound = "laser";
						}
					}
				}
			}
			else
			{
				// Manual mode fires on the press frame only, and only while the shared budget
				// lasts.
				if (OuyaSDK.OuyaInput.GetButtonDown(2, 96) && shotsAvailable > 0)
				{
					shotsAvailable--;
					GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
					if (team == 0)
					{
						gameObject2.name = "3redlaser";
						audioManager.playSound = "laser";
					}
					else if (team == 1)
					{
						gameObject2.name = "3cyanlaser";
						audioManager.playSound = "laser";
					}
				}
				// Moving up wraps by 3.5 here. Example: 1.76 - 3.5 = -1.74.
				if (OuyaSDK.OuyaInput.GetAxis(2, 1) < -0.3f || OuyaSDK.OuyaInput.GetButton(2, 19))
				{
					float num14 = base.transform.position.y + Time.deltaTime * 1.75f;
					Vector3 position12 = base.transform.position;
					position12.y = num14;
					base.transform.position = position12;
					if (base.transform.position.y > 1.75f)
					{
						if (globals.loopMovement == 1)
						{
							float num15 = base.transform.position.y - 3.5f;
							Vector3 position13 = base.transform.position;
							position13.y = num15;
							base.transform.position = position13;
						}
						else
						{
							Vector3 position14 = base.transform.position;
							position14.y = 1.75f;
							base.transform.position = position14;
						}
					}
				}
				// Moving down mirrors the upward case. Example: -1.76 + 3.5 = 1.74.
				if (OuyaSDK.OuyaInput.GetAxis(2, 1) > 0.3f || OuyaSDK.OuyaInput.GetButton(2, 20))
				{
					float num17 = base.transform.position.y - Time.deltaTime * 1.75f;
					Vector3 position15 = base.transform.position;
					position15.y = num17;
					base.transform.position = position15;
					if (base.transform.position.y < -1.75f)
					{
						if (globals.loopMovement == 1)
						{
							float num18 = base.transform.position.y + 3.5f;
							Vector3 position16 = base.transform.position;
							position16.y = num18;
							base.transform.position = position16;
						}
						else
						{
							Vector3 position17 = base.transform.position;
							position17.y = -1.75f;
							base.transform.position = position17;
						}
					}
				}
			}
		}
		// Checked every frame, even while canMove is not 1.
		if (globals.gameMode != "game")
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// A laser named "redlaser" flashes only the cyan ship, and "cyanlaser" flashes only the red
	/// one. This script names its own lasers "3redlaser"/"3cyanlaser", which match neither.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		string name = collision.collider.name;
		if (name == "redlaser")
		{
			if (team == 1)
			{
				justhit = 0.35f;
			}
		}
		else if (name == "cyanlaser")
		{
			if (team == 0)
			{
				justhit = 0.35f;
			}
		}
		else if (name == "enemy")
		{
			// Red charges p1score and cyan charges p2score, 75 points each, with a score popup.
			// Other team values only play the sound and remove the enemy.
			audioManager.playSound = "explosion";
			GameObject scorePopup = null;
			if (team == 0)
			{
				globals.p1score -= 75;
				scorePopup = (GameObject)UnityEngine.Object.Instantiate(showScore, base.transform.position, Quaternion.identity);
				scorePopup.name = "03";
			}
			else if (team == 1)
			{
				globals.p2score -= 75;
				scorePopup = (GameObject)UnityEngine.Object.Instantiate(showScore, base.transform.position, Quaternion.identity);
				scorePopup.name = "13";
			}
			// Destroys the enemy's object, not this ship.
			UnityEngine.Object.Destroy(collision.collider.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
