using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour {
    public GameObject panel;

    public Text fpsText;
    public Text resolutionText;
    private string resolution;

    // How often should this script refresh the FPS number
    public float frequency = 0.5f;
    // Number of decimal places to put on displayed FPS number
    public int nbDecimal = 1;

    private float accum; // accumulate of FPS between calculation
    private int frames; // number of FPS measuring between calculation

    void Start() {
        if (resolutionText != null) {
            resolutionText.text = Screen.width + "x" + Screen.height + "px " + Screen.dpi.ToString("#.#") + "ppi";
        }

        StartCoroutine(CoroutineFPS());
    }

    // Measure time elapsed for each frame to be drawn
    void Update() {
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
    }

    private IEnumerator CoroutineFPS() {
        while (true) {
            // Get FPS
            float fps = accum / frames;

            // Display FPS as String, once a frame was counted
            if (frames > 0)
                fpsText.text = fps.ToString("f" + Mathf.Clamp(nbDecimal, 0, 10)) + " FPS";

            // Reset variables between calculation
            accum = 0.0f;
            frames = 0;

            // Wait ferequency second before refreshing FPS
            yield return new WaitForSeconds(frequency);
        }
    }

    public void Toggle() {
        panel.SetActive(!panel.activeSelf);
    }
}
