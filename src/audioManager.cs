using UnityEngine;

/// <summary>
/// Plays the sound that a script asks for by setting playSound, once, through this object's
/// AudioSource.
/// </summary>
[System.Serializable]
public class audioManager : UnityEngine.MonoBehaviour
{
    public static string playSound = "";
    public UnityEngine.AudioClip laser;
    public UnityEngine.AudioClip hit;
    public UnityEngine.AudioClip explosion;
    public virtual void Update()
    {
        switch (audioManager.playSound)
        {
            case ("laser"):
            {
                (this.audio).PlayOneShot(this.laser);
                break;
            }
            case ("hit"):
            {
                (this.audio).PlayOneShot(this.hit);
                break;
            }
            case ("explosion"):
            {
                (this.audio).PlayOneShot(this.explosion);
                break;
            }
        }
        audioManager.playSound = "";
        return;
    }
}
