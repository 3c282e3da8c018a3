/*
 * Scatters one background star with a random size, colour and position. Each frame it scrolls the
 * star left and, past the left edge, wraps it to the right at a new random height.
 */
using System;
using UnityEngine;

[Serializable]
public class starScript : MonoBehaviour
{
    public float speed = 1f;
    public int size = 1;
    
    public Color myColor;
    
    public virtual void Start()
    {
        // Int Range excludes 3, so size is 1 or 2. Speed then becomes 0.05 or 0.1 times its
        // starting value, so larger stars move faster.
        size = UnityEngine.Random.Range(1, 3);
        speed *= size * 0.05f;
        
        // The roll 0..7 matches one case each, so every star gets one of the eight colours.
        int colorIndex = UnityEngine.Random.Range(0, 8);
        
        switch (colorIndex)
        {
            case 0:
                myColor = Color.magenta;
                break;
            case 1:
                myColor = Color.red;
                break;
            case 2:
                myColor = Color.blue;
                break;
            case 3:
                myColor = Color.yellow;
                break;
            case 4:
                myColor = Color.green;
                break;
            case 5:
                myColor = Color.cyan;
                break;
            case 6:
                myColor = Color.white;
                break;
            case 7:
                myColor = Color.grey;
                break;
        }

        renderer.material.color = myColor;
        
        // Spawns anywhere within x ±17 and y ±9.5.
        float single = UnityEngine.Random.Range(-17f, 17f);
        Vector3 position = transform.position;
        position.x = single;
        transform.position = position;
        
        float num2 = UnityEngine.Random.Range(-9.5f, 9.5f);
        Vector3 vector3 = transform.position;
        vector3.y = num2;
        transform.position = vector3;
        
        // Uniform scale of 0.05 or 0.1, using the same size factor as the speed.
        float single3 = size * 0.05f;
        Vector3 localScale = transform.localScale;
        localScale.x = single3;
        transform.localScale = localScale;
        
        float num3 = size * 0.05f;
        Vector3 vector31 = transform.localScale;
        vector31.y = num3;
        transform.localScale = vector31;
        
        float single5 = size * 0.05f;
        Vector3 localScale1 = transform.localScale;
        localScale1.z = single5;
        transform.localScale = localScale1;
    }

    public virtual void Update()
    {
        float single = transform.position.x - speed * Time.deltaTime;
        Vector3 position = transform.position;
        position.x = single;
        transform.position = position;
        // Past x = -18 the star jumps 35 to the right (x -18.01 becomes 16.99) and takes a new
        // random y.
        if (transform.position.x < -18)
        {
            float single2 = transform.position.x + 35;
            Vector3 vector3 = transform.position;
            vector3.x = single2;
            transform.position = vector3;

            float num = UnityEngine.Random.Range(-9.5f, 9.5f);
            Vector3 position1 = transform.position;
            position1.y = num;
            transform.position = position1;
        }
    }

    public virtual void Main()
    {
    }
}
