/*
 * Shows a short-lived score popup whose colour and texture come from the object's two-character
 * name. It then fades the popup out while drifting it upward, and destroys it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class showScoreScript : MonoBehaviour
{
    /// <summary>
    /// Chosen by the second digit of the name: 1 picks plus250, 2 picks plus50, 3 picks minus75.
    /// </summary>
    public Texture plus50;
    public Texture plus250;
    public Texture minus75;

    public int myColor;
    public int myScore;
    
    public float lifeTime;
    
    public virtual void Start()
    {
        lifeTime = 1.2f;
        
        // The spawner sets the name before Start runs. For example, "13" gives colour 1 (cyan) and
        // score 3 (minus75).
        myColor = UnityBuiltins.parseInt(name.Substring(0, 1));
        myScore = UnityBuiltins.parseInt(name.Substring(1, 1));
        
        switch (myColor)
        {
            case 0:
                renderer.material.SetColor("_Color", Color.red);
                break;
            case 1:
                renderer.material.SetColor("_Color", Color.cyan);
                break;
        }
        
        switch (myScore)
        {
            case 1:
                renderer.material.mainTexture = plus250;
                break;
            case 2:
                renderer.material.mainTexture = plus50;
                break;
            case 3:
                renderer.material.mainTexture = minus75;
                break;
        }
    }

    public virtual void Update()
    {
        // Alpha equals the remaining life, so it starts at 1.2 and fades linearly while the popup
        // rises 0.1 units per second. The object is destroyed once life goes below 0.
        lifeTime = lifeTime - Time.deltaTime;
        Color color = renderer.material.color;
        color.a = lifeTime;
        renderer.material.color = color;
        
        float single2 = transform.position.y + Time.deltaTime * 0.1f;
        Vector3 position = transform.position;
        position.y = single2;
        transform.position = position;
        
        if (lifeTime < 0)
        {
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
