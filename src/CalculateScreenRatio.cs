/*
 * Feeds the screen's width-to-height ratio into an AspectRatioFitter and then enables the fitter.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalculateScreenRatio : MonoBehaviour
{
    public AspectRatioFitter aspectRatio;
    public float ratio = 2; // 18:9;

    void Start(){
        ratio = (float)Screen.width / (float)Screen.height;
    }

    void OnEnable()
    {    
        // On first enable, OnEnable runs before Start, so ratio still holds its default 2 and is
        // measured here.
        if(ratio==2)
        ratio = (float)Screen.width / (float)Screen.height;
        aspectRatio.aspectRatio = ratio;
        aspectRatio.enabled = true;
    }
}
