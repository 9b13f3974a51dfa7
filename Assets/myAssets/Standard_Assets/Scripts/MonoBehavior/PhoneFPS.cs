/*
 * Shows a frame-rate figure in the lower right. In PerSecond mode it counts frames over each
 * second. In the other mode, every duration seconds, it estimates the rate from a single frame's
 * deltaTime.
 */
using UnityEngine;

public class PhoneFPS : MonoBehaviour {

    int fps;
    int fpsCount;

    float sec = 0;
    float lastTime = 0;

    public option PerSecond = option.PerSecond;
    public float duration = 0.1f;

    public void Update () {

           if (PerSecond == option.PerSecond) {

                sec += Time.deltaTime;

                  // deltaTime is scaled by timeScale, so the threshold is scaled too. At timeScale
                  // 0.5 the count is published once per real second.
                  if (sec >= 1.0f * Time.timeScale) {

                      sec = 0;
                   fps = fpsCount;
                   fpsCount = 0;
               }       

                fpsCount++;

           }
       else { 

             if (lastTime >= duration) {

                     fpsCount = 0;
                   sec = 0;


                   // Counts how many steps of this frame's deltaTime fit in one scaled second; a
                   // deltaTime of 0.02 gives about 50.
                   while (sec < 1.0f * Time.timeScale) {

                       sec += Time.deltaTime;

                           fpsCount++;

                       }

                   fps = fpsCount;

                     lastTime = 0;

             } else

                 lastTime += Time.deltaTime;

           }

    }

    public void OnGUI () {

       // Places the label 100 pixels in from the right and bottom edges.
       int w = Screen.width - 100;
        int h = Screen.height - 100;

        GUI.Label (new Rect (w, h, 100, 100), "fps: " + fps);

    }

}
