// Stand-in for Realistic Car Controller (RCC): the settings asset, the camera and the car controller
// keep the values that the game sets; no driving physics. The host moves the car and sets its speed.
using UnityEngine;
using UnityEngine.Events;

public class RCC_Settings : ScriptableObject
{
    public enum ControllerType { Keyboard, Mobile }
    public ControllerType controllerType;
    public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, TOP, FRONT }
    public CameraMode cameraMode;
    public float TPSDistance = 6, TPSHeight = 2;
    public GameObject pivot;
    public UnityEvent OnEnableFPS = new UnityEvent(), OnDisableFPS = new UnityEvent();

    /// <summary>Sets the mode; entering FPS fires OnEnableFPS, leaving it OnDisableFPS.</summary>
    public void ChangeCamera(CameraMode mode)
    {
        CameraMode was = cameraMode;
        cameraMode = mode;
        if (mode == CameraMode.FPS && was != CameraMode.FPS) OnEnableFPS.Invoke();
        if (was == CameraMode.FPS && mode != CameraMode.FPS) OnDisableFPS.Invoke();
    }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public event System.Action onCrash;
    public float engineTorque = 2000, maxspeed = 220, speed;
    public float gasInput, brakeInput, handbrakeInput;
    public bool engineRunning = true, canControl = true;
    public bool lowBeamHeadLightsOn, highBeamHeadLightsOn;

    public void KillEngine() { engineRunning = false; }

    void OnCollisionEnter(Collision collision)
    {
        if (onCrash != null) onCrash();
    }
}

public class RCC_UIDashboardButton : MonoBehaviour
{
    /// <summary>Shown state of the headlight button, as Check last read it from the scene's car.</summary>
    public bool isOn;

    public void Check()
    {
        RCC_CarControllerV3 car = FindObjectOfType<RCC_CarControllerV3>();
        isOn = car != null && (car.lowBeamHeadLightsOn || car.highBeamHeadLightsOn);
    }
}
