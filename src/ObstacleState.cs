/*
 * Gives GOn and GOff opposite flags through Tools.Enabled and starts every obstacle in the on
 * state.
 */
using UnityEngine;
using Ixmefen.Utils;

public class ObstacleState : MonoBehaviour {

    public GameObject GOn;

    public GameObject GOff;

    void Start() {
        State(true);
    }

    public void State(bool state = false) {

        Tools.Enabled(GOn, state);
        Tools.Enabled(GOff, !state);
    }
 }
