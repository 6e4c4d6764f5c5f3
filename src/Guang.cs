/*
 * Cycles a SpriteRenderer through a sprite sheet as time passes.
 */
using UnityEngine;

public class Guang : MonoBehaviour {
    public Sprite[] sprites;
    private float time;
    private int index;
    private int spriteCount = 6;
    private float eventtime = 0.15f;  
	void Start () {
	
	}
	
	void Update () {
        time += Time.deltaTime;  
        // Convert.ToInt32 rounds to nearest rather than truncating: with 0.15 s per frame, time
        // 0.2 gives 1.33, frame 1, and time 0.25 gives 1.67, frame 2; the modulo wraps over the
        // first six sprites, so the array needs at least six.
        index = (System.Convert.ToInt32(time / eventtime) % spriteCount);  
        GetComponent<SpriteRenderer>().sprite = sprites[index]; 
	}
}
