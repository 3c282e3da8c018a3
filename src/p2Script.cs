/*
 * Drives the second player's paddle, which is either controller-driven or computer-driven
 * depending on globals.p2active. Start places it on its team's side. Each Update frame, while
 * globals.canMove is 1, it sets the hit tint, publishes its height to globals.p2y, and then moves
 * it and fires lasers, either by the CPU rules for globals.cpuDifficulty or from controller 1.
 * OnCollisionEnter sets the hit timer that Update reads and applies enemy-contact penalties. The
 * object destroys itself whenever globals.gameMode is not "game".
 */
using System;
using UnityEngine;

[Serializable]
public class p2Script : MonoBehaviour
{
	public Material cyan;

	public Material red;

	public Material darkcyan;

	public Material darkred;

	public GameObject showScore;

	public GameObject laser;

	/// <summary>
	/// Static, so every instance of this script shares one shot pool, and each Start overwrites it.
	/// </summary>
	[NonSerialized]
	public static int shotsAvailable = 3;

	public int team;

	/// <summary>
	/// Countdown used by avoid(). While it is above zero, avoid() only decrements it and does not
	/// react to lasers.
	/// </summary>
	public int chill;

	/// <summary>
	/// Height the CPU steers toward. It is drawn from -1.75..1.75, the same range the paddle is
	/// clamped to.
	/// </summary>
	public float targetPosn;

	/// <summary>
	/// Seconds left of the hit tint. Update subtracts deltaTime each frame, so after a hit it runs
	/// from 0.35 down through zero and below.
	/// </summary>
	public float justhit;

	private void Start()
	{
		team = globals.p2team;
		targetPosn = UnityEngine.Random.Range(-1.75f, 1.75f);
		Vector3 position;
		// Team 0 goes to the left at x = -3 and is turned 180 degrees about y. Team 1 goes to the
		// right at x = 3 with its rotation unchanged.
		switch (team)
		{
		case 0:
			base.renderer.material = red;
			base.name = "redteam";
			position = base.transform.position;
			position.x = -3f;
			base.transform.position = position;
			Quaternion rotation = base.transform.rotation;
			Vector3 eulerAngles = rotation.eulerAngles;
			eulerAngles.y = 180f;
			rotation.eulerAngles = eulerAngles;
			base.transform.rotation = rotation;
			break;
		case 1:
			base.renderer.material = cyan;
			base.name = "cyanteam";
			position = base.transform.position;
			position.x = 3f;
			base.transform.position = position;
			break;
		}
		position = base.transform.position;
		position.y = 0.2f;
		base.transform.position = position;
		// For example, shotLimit 0 gives 3 shots and shotLimit 2 gives 9.
		shotsAvailable = (globals.shotLimit + 1) * 3;
	}

	/// <summary>
	/// Dodging step for the CPU, called when the paddle has reached its target. It samples one of
	/// the opposing team's laser heights and pushes targetPosn away from that laser if the paddle
	/// is within 0.15 of it.
	/// </summary>
	private void avoid()
	{
		chill--;
		if (chill < 1)
		{
			// The int overload of Random.Range excludes its maximum, so only indices 0 to 6 are
			// sampled.
			int index = UnityEngine.Random.Range(0, 7);
			float num = 0;
			float num2 = 0.15f;
			switch (team)
			{
			case 0:
				num = globals.cyanLasers[index];
				break;
			case 1:
				num = globals.redLasers[index];
				break;
			}
			float num3 = num + num2;
			float num4 = num - num2;
			// Example: at y = 0.5 with a laser at 0.45, the band is 0.30..0.60. The paddle is
			// above the laser, so the target rises by up to 0.25.
			if (base.transform.position.y < num3 && base.transform.position.y > num4)
			{
				if (base.transform.position.y > num)
				{
					targetPosn += UnityEngine.Random.Range(0f, 0.25f);
					if (targetPosn > 1.75f)
					{
						// Overshooting the 1.75 ceiling pulls the target back down by 0.75 to 1
						// instead of clamping it, which keeps it moving away from the edge.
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
			}
			else
			{
				// No laser is close, so dodging is skipped for the next 3 calls and a fresh random
				// target is picked.
				chill = 3;
				targetPosn = UnityEngine.Random.Range(-1.75f, 1.75f);
			}
		}
	}

	private void Update()
	{
		if (globals.canMove == 1)
		{
			justhit -= Time.deltaTime;
			// A recent hit shows the dark team material.
			if (justhit > 0f)
			{
				switch (team)
				{
				case 0:
					base.renderer.material = darkred;
					break;
				case 1:
					base.renderer.material = darkcyan;
					break;
				}
			}
			// During the second after the tint expires, the normal material is restored. The
			// sharedMaterial check skips the assignment when it already matches.
			if (justhit < 0f && justhit > -1f)
			{
				switch (team)
				{
				case 0:
					if (base.renderer.sharedMaterial != red)
					{
						base.renderer.material = red;
					}
					break;
				case 1:
					if (base.renderer.sharedMaterial != cyan)
					{
						base.renderer.material = cyan;
					}
					break;
				}
			}
			Vector3 position;
			// Adds a tiny random offset of at most 1e-5 to the height every frame.
			float num = base.transform.position.y + UnityEngine.Random.Range(-1E-05f, 1E-05f);
			position = base.transform.position;
			position.y = num;
			base.transform.position = position;
			globals.p2y = base.transform.position.y;
			if (globals.p2active == 0)
			{
				// These bounds checks run before this frame's CPU movement, so the paddle can sit
				// one step past 1.75 until the next frame. Wrapping subtracts 3.45: for example,
				// 1.8 becomes -1.65.
				if (base.transform.position.y > 1.75f)
				{
					if (globals.loopMovement == 1)
					{
						float num2 = base.transform.position.y - 3.45f;
						position = base.transform.position;
						position.y = num2;
						base.transform.position = position;
					}
					else
					{
						position = base.transform.position;
						position.y = 1.75f;
						base.transform.position = position;
					}
				}
				if (base.transform.position.y < -1.75f)
				{
					if (globals.loopMovement == 1)
					{
						float num4 = base.transform.position.y + 3.45f;
						position = base.transform.position;
						position.y = num4;
						base.transform.position = position;
					}
					else
					{
						position = base.transform.position;
						position.y = -1.75f;
						base.transform.position = position;
					}
				}
				int num6 = default(int);
				GameObject gameObject = null;
				// All three levels move at 1.75 units per second toward targetPosn. Level 0 uses a
				// dead zone of ±0.1 and picks a new random target on arrival. Levels 1 and 2 use
				// ±0.2 and call avoid() on arrival.
				switch (globals.cpuDifficulty)
				{
				case 0:
					if (targetPosn + 0.1f < base.transform.position.y)
					{
						float num12 = base.transform.position.y - Time.deltaTime * 1.75f;
						position = base.transform.position;
						position.y = num12;
						base.transform.position = position;
					}
					else if (targetPosn - 0.1f > base.transform.position.y)
					{
						float num11 = base.transform.position.y + Time.deltaTime * 1.75f;
						position = base.transform.position;
						position.y = num11;
						base.transform.position = position;
					}
					else
					{
						targetPosn = UnityEngine.Random.Range(-1.75f, 1.75f);
					}
					num6 = UnityEngine.Random.Range(0, 100);
					// Range(0, 100) yields 0..99, so values above 96 (97 to 99) give a 3% chance
					// per frame while shots remain.
					if (num6 > 96 && shotsAvailable > 0)
					{
						shotsAvailable--;
						gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
						switch (team)
						{
						case 0:
							gameObject.name = "2redlaser";
							audioManager.playSound = "laser";
							break;
						case 1:
							gameObject.name = "2cyanlaser";
							audioManager.playSound = "laser";
							break;
						}
					}
					break;
				case 1:
					if (targetPosn + 0.2f < base.transform.position.y)
					{
						float num10 = base.transform.position.y - Time.deltaTime * 1.75f;
						position = base.transform.position;
						position.y = num10;
						base.transform.position = position;
					}
					else if (targetPosn - 0.2f > base.transform.position.y)
					{
						float num9 = base.transform.position.y + Time.deltaTime * 1.75f;
						position = base.transform.position;
						position.y = num9;
						base.transform.position = position;
					}
					else
					{
						avoid();
					}
					num6 = UnityEngine.Random.Range(0, 100);
					// Values 95 to 99 give a 5% chance per frame.
					if (num6 > 94 && shotsAvailable > 0)
					{
						shotsAvailable--;
						gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
						switch (team)
						{
						case 0:
							gameObject.name = "2redlaser";
							audioManager.playSound = "laser";
							break;
						case 1:
							gameObject.name = "2cyanlaser";
							audioManager.playSound = "laser";
							break;
						}
					}
					break;
				case 2:
					if (targetPosn + 0.2f < base.transform.position.y)
					{
						float num8 = base.transform.position.y - Time.deltaTime * 1.75f;
						position = base.transform.position;
						position.y = num8;
						base.transform.position = position;
					}
					else if (targetPosn - 0.2f > base.transform.position.y)
					{
						float num7 = base.transform.position.y + Time.deltaTime * 1.75f;
						position = base.transform.position;
						position.y = num7;
						base.transform.position = position;
					}
					else
					{
						avoid();
					}
					// Aimed fire: a 4% chance per frame when an opposing player's height is near.
					// For p1, that means the paddle is between p1y - 0.5 and p1y + 0.2.
					if (globals.p1team != team && globals.p1y + 0.2f > base.transform.position.y && globals.p1y - 0.5f < base.transform.position.y)
					{
						num6 = UnityEngine.Random.Range(0, 100);
						if (num6 > 95 && shotsAvailable > 0)
						{
							shotsAvailable--;
							gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
							switch (team)
							{
							case 0:
								gameObject.name = "2redlaser";
								audioManager.playSound = "laser";
								break;
							case 1:
								gameObject.name = "2cyanlaser";
								audioManager.playSound = "laser";
								break;
							}
						}
					}
					// p3 is considered only when totalPlayers > 0 and p4 only when totalPlayers >
					// 1. Their windows are p3y - 0.2..p3y + 0.5 and p4y ± 0.2.
					if (globals.totalPlayers > 0 && globals.p3team != team && globals.p3y + 0.5f > base.transform.position.y && globals.p3y - 0.2f < base.transform.position.y)
					{
						num6 = UnityEngine.Random.Range(0, 100);
						if (num6 > 95 && shotsAvailable > 0)
						{
							shotsAvailable--;
							gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
							switch (team)
							{
							case 0:
								gameObject.name = "2redlaser";
								audioManager.playSound = "laser";
								break;
							case 1:
								gameObject.name = "2cyanlaser";
								audioManager.playSound = "laser";
								break;
							}
						}
					}
					if (globals.totalPlayers > 1 && globals.p4team != team && globals.p4y + 0.2f > base.transform.position.y && globals.p4y - 0.2f < base.transform.position.y)
					{
						num6 = UnityEngine.Random.Range(0, 100);
						if (num6 > 95 && shotsAvailable > 0)
						{
							shotsAvailable--;
							gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
							switch (team)
							{
							case 0:
								gameObject.name = "2redlaser";
								audioManager.playSound = "laser";
								break;
							case 1:
								gameObject.name = "2cyanlaser";
								audioManager.playSound = "laser";
								break;
							}
						}
					}
					// Any of the 8 enemy heights within ±0.15 triggers a guaranteed shot while
					// shots remain.
					for (int i = 0; i < 8; i++)
					{
						if (globals.enemyPosns[i] + 0.15f > base.transform.position.y && globals.enemyPosns[i] - 0.15f < base.transform.position.y && shotsAvailable > 0)
						{
							shotsAvailable--;
							gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
							switch (team)
							{
							case 0:
								gameObject.name = "2redlaser";
								audioManager.playSound = "laser";
								break;
							case 1:
								gameObject.name = "2cyanlaser";
								audioManager.playSound = "laser";
								break;
							}
							// Lowering the stored height by 2 moves it out of the ±0.15 band, so
							// this entry does not trigger another shot on the next check unless
							// the array is rewritten.
							globals.enemyPosns[i] = globals.enemyPosns[i] - 2f;
						}
					}
					num6 = UnityEngine.Random.Range(0, 100);
					// A 1% chance per frame of an untargeted shot.
					if (num6 > 98 && shotsAvailable > 0)
					{
						shotsAvailable--;
						gameObject = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
						switch (team)
						{
						case 0:
							gameObject.name = "2redlaser";
							audioManager.playSound = "laser";
							break;
						case 1:
							gameObject.name = "2cyanlaser";
							audioManager.playSound = "laser";
							break;
						}
					}
					break;
				}
			}
			else
			{
				// Human control reads controller 1. Each button press spends one shot from the
				// shared pool.
				if (OuyaSDK.OuyaInput.GetButtonDown(1, 96) && shotsAvailable > 0)
				{
					shotsAvailable--;
					GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(laser, base.transform.position, Quaternion.identity);
					switch (team)
					{
					case 0:
						gameObject2.name = "2redlaser";
						audioManager.playSound = "laser";
						break;
					case 1:
						gameObject2.name = "2cyanlaser";
						audioManager.playSound = "laser";
						break;
					}
				}
				// A stick value below -0.3 moves the paddle up. Here the bounds are checked after
				// moving, and wrapping uses 3.5 rather than the CPU's 3.45.
				if (OuyaSDK.OuyaInput.GetAxis(1, 1) < -0.3f || OuyaSDK.OuyaInput.GetButton(1, 19))
				{
					float num15 = base.transform.position.y + Time.deltaTime * 1.75f;
					position = base.transform.position;
					position.y = num15;
					base.transform.position = position;
					if (base.transform.position.y > 1.75f)
					{
						if (globals.loopMovement == 1)
						{
							float num16 = base.transform.position.y - 3.5f;
							position = base.transform.position;
							position.y = num16;
							base.transform.position = position;
						}
						else
						{
							position = base.transform.position;
							position.y = 1.75f;
							base.transform.position = position;
						}
					}
				}
				if (OuyaSDK.OuyaInput.GetAxis(1, 1) > 0.3f || OuyaSDK.OuyaInput.GetButton(1, 20))
				{
					float num13 = base.transform.position.y - Time.deltaTime * 1.75f;
					position = base.transform.position;
					position.y = num13;
					base.transform.position = position;
					if (base.transform.position.y < -1.75f)
					{
						if (globals.loopMovement == 1)
						{
							float num14 = base.transform.position.y + 3.5f;
							position = base.transform.position;
							position.y = num14;
							base.transform.position = position;
						}
						else
						{
							position = base.transform.position;
							position.y = -1.75f;
							base.transform.position = position;
						}
					}
				}
			}
		}
		// This check runs even when canMove is not 1, so leaving the game removes the paddle
		// regardless of the pause state.
		if (globals.gameMode != "game")
		{
			CancelInvoke();
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Collisions are identified only by the other collider's name.
	/// </summary>
	private void OnCollisionEnter(Collision collision)
	{
		switch (collision.collider.name)
		{
		// Only lasers from the opposing team start the 0.35-second tint. Same-team lasers are
		// ignored.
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
		// Touching an enemy costs 75 points and spawns a score popup at the paddle. Team 0 deducts
		// from p1score and team 1 from p2score, and the enemy object is destroyed.
		case "enemy":
		{
			audioManager.playSound = "explosion";
			GameObject scorePopup = null;
			switch (team)
			{
			case 0:
				globals.p1score -= 75;
				scorePopup = (GameObject)UnityEngine.Object.Instantiate(showScore, base.transform.position, Quaternion.identity);
				scorePopup.name = "03";
				break;
			case 1:
				globals.p2score -= 75;
				scorePopup = (GameObject)UnityEngine.Object.Instantiate(showScore, base.transform.position, Quaternion.identity);
				scorePopup.name = "13";
				break;
			}
			UnityEngine.Object.Destroy(collision.collider.gameObject);
			break;
		}
		}
	}
}
