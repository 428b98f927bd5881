using UnityEngine;

/// <summary>
/// The engine start/stop button. It keeps its own engine state; a click flips it and applies it to
/// the player's car, so the two stay in step.
/// </summary>
public class UIEngineStartStop : MonoBehaviour
{
    public bool engineOn = true;

    public void OnClicked()
    {
        engineOn = !engineOn;
        RCC_CarControllerV3 car = GameManager.ins.carController;
        if (engineOn)
            car.engineRunning = true;
        else
            car.KillEngine();
    }
}
