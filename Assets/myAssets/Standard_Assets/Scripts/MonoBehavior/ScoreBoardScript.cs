/*
 * On start, it reads seven saved integer scores from PlayerPrefs under fixed keys and shows each
 * one in its TextMesh.
 */
using UnityEngine;

public class ScoreBoardScript : MonoBehaviour
{
    public TextMesh mineScore;
    public TextMesh valScore;
    public TextMesh crossScore;
    public TextMesh harbScore;
    public TextMesh sharkScore;
    public TextMesh hillScore;
    public TextMesh chargeScore;

    public void Start()
    {
        // GetInt returns 0 for a missing key, so a level with no saved score shows 0.
        string tempStr = PlayerPrefs.GetInt("minecurrentscore").ToString();
        if(tempStr != null){
            mineScore.text = tempStr;
        }

        tempStr = PlayerPrefs.GetInt("valleycurrentscore").ToString();
        if(tempStr != null){
            valScore.text = tempStr;
        }

        // The key name differs from the field name here: chinacurrentscore fills crossScore.
        tempStr = PlayerPrefs.GetInt("chinacurrentscore").ToString();
        if (tempStr != null)
        {
            crossScore.text = tempStr;
        }

        tempStr = PlayerPrefs.GetInt("harbourcurrentscore").ToString();
        if (tempStr != null)
        {
            harbScore.text = tempStr;
        }

        tempStr = PlayerPrefs.GetInt("sharkcurrentscore").ToString();
        if (tempStr != null)
        {
            sharkScore.text = tempStr;
        }

        tempStr = PlayerPrefs.GetInt("hillcurrentscore").ToString();
        if (tempStr != null)
        {
            hillScore.text = tempStr;
        }

        tempStr = PlayerPrefs.GetInt("chargecurrentscore").ToString();
        if (tempStr != null)
        {
            chargeScore.text = tempStr;
        }
    }

    public void Update()
    {

    }
}
