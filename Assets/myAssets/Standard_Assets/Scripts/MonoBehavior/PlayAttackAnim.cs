/*
 * Plays the "gallop_attack" animation at six times normal speed with a crossfade once, on start.
 */
using UnityEngine;

public class PlayAttackAnim : MonoBehaviour
{
    public void Start()
    {
        GetComponent<Animation>()["gallop_attack"].speed = 6;
        GetComponent<Animation>().CrossFade("gallop_attack");
    }

    public void Update()
    {
       
    }

    
}
