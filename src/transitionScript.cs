/*
 * Covers the screen in black tiles one at a time, switches globals.gameMode to globals.newScreen
 * once the screen is full, then removes the tiles in reverse.
 */
using System;
using UnityEngine;

[Serializable]
public class transitionScript : MonoBehaviour
{
    public float lifeTime;
    public Texture blackTexture;

    public int blocks = 0;
    public float perBlock = 0.03125f;
    public int dir = 0;
    
    public virtual void Start()
    {
        dir = 0;
        blocks = 0;
        perBlock = 0.03125f;
    }

    public virtual void Update()
    {
        lifeTime += Time.deltaTime;
        // A tile is added every 1/32 s. The 16th tile fills the 4x4 grid and reverses dir, and
        // counting down never passes 15 again.
        if (lifeTime > perBlock)
        {
            lifeTime -= perBlock;
            if (dir == 0)
            {
                blocks++;
            }
            else
            {
                blocks--;
            }
            if (blocks > 15)
            {
                globals.gameMode = globals.newScreen;
                dir = -1;
            }
        }
    }

    public virtual void OnGUI()
    {
        // The GUI scale maps a 1920x1080 layout onto the screen. Tile i sits at column i%4 and row
        // i/4, so i = 5 is drawn at (480, 270).
        float num = Screen.width / 1920f;
        float single = Screen.height / 1080f;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(num, single, 1));
        GUI.depth = 1;
        
        for (int i = 0; i < blocks; i++)
        {
            GUI.DrawTexture(new Rect(480 * (i % 4), 270 * Mathf.Floor(i / 4), 480, 270), blackTexture);
        }
    }

    public virtual void Main()
    {
    }
}
