/*
 * Runs the in-game interface for a truck run. While the car moves faster than 5, LateUpdate counts
 * down three timers: the fuel timer drains the truck's fuel, and the other two lower hunger and
 * sleep. An empty tank opens a buy panel, and an empty hunger or sleep meter raises a warning.
 * BuyPanel stops the car and records the chosen station, and Buy refills at once but takes the
 * money only when a 13 s coroutine ends. Other members show crash damage, messages, the pause, the
 * game-over and success screens with timed score counts, FPS side-view camera turns and banner
 * ads. Fields such as selectedStation, _fromStation, currentGameTimeScale and defaultNCP are
 * written by one method and read by another, so call order matters.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DoozyUI;
using CodeStage.AntiCheat.ObscuredTypes;
using xLib;
using MoreMountains.NiceVibrations;

public class UIGame : Singleton<UIGame> {
    [Header("Remaining Time")]
    public GameObject remainingTime;
    public Text txtRemainingTime;

    [Header("BuyPanel")]
    public Text txtHeader;
    public Text txtPrice;

    [Header("Fuel")]
    public ProgressBarPro fuelBar;
    public ProgressBarPro buyBar;

    [Header("Sleep/Eat")]
    public Image imgPlayer;
    public Text txtWarning;
    public Text txtSleep;
    public Text txtEat;
    public Animator sleepEffect;

    [Header("Money")]
    public GameObject moneyObject;
    public Text txtMoney;

    [Header("Damage")]
    public ProgressBarPro damageBar;

    [Header("Message")]
    public Text txtMessageHeader;
    public Text txtMessage;
    public Text txtInfo;

    [Header("Success")]
    public Text txtDelivery;
    public Text txtParkExtra;
    public Text txtDamage;
    public Text txtDeliveryTime;
    public Text txtTotal;
    public Text txtCrashCount;
    public Text txtDeliveryTimeString;
    public GameObject buttonsSuccess;
    public GameObject buttonsGameOver;

    [Header("References")]
    public GameObject btnStartStop;
    public UICruiseControl cruiseControl;
    public UIRadio uiRadio;
    public xLib.libAdvert.xAudienceNetwork.AudienceNetworkBanner fbBanner;
    public xLib.libAdvert.xGoogleAds.GoogleAdsBanner googleBanner;

    public UIBottomPanel uiBottomPanel;

    /// <summary>
    /// Written by BuyPanel and by FuelControl when the tank is empty; Buy reads it to choose what
    /// to price and refill.
    /// </summary>
    private TriggerStation.Station selectedStation;

    /// <summary>
    /// Hunger and sleep run from 100 down to 0, are held at 0 once emptied, and go back to 100 when
    /// Buy refills them.
    /// </summary>
    private float hungry = 100f;
    private float sleep = 100f;
    /// <summary>
    /// Counts meters that have reached 0. It rises when hunger or sleep empties and falls when Buy
    /// refills a meter that was at 0.
    /// </summary>
    private int warning;

    /// <summary>
    /// Seconds left until the next drain step; each timer restarts from its GameManager interval
    /// after a step.
    /// </summary>
    private float _fuelTick;
    private float _hungryTick;
    private float _sleepTick;

    bool gamePaused;
    /// <summary>
    /// Set by GameOver and not cleared in this class, so later GameOver calls do nothing.
    /// </summary>
    bool gameOver;
    /// <summary>
    /// Set from a purchase until Animation has taken its price.
    /// </summary>
    bool buying;
    /// <summary>
    /// Saved by WaitPause before time is slowed, and written back by Resume and ResumeLoadScene.
    /// </summary>
    float currentGameTimeScale;

    /// <summary>
    /// Kept by BuyPanel for fuel purchases, so Buy charges the same station or road price that the
    /// panel showed.
    /// </summary>
    bool _fromStation;

    public override void Awake() {
        base.Awake();

        LoadingScreen.ins.FadeOut();
    }

    void Start() {
        // Timers start at full intervals, so the first drain step comes one interval after driving
        // begins.
        _fuelTick = GameManager.ins.fuelDecreaseTime;
        _hungryTick = GameManager.ins.eatDecreaseTime;
        _sleepTick = GameManager.ins.sleepDecreaseTime;

        imgPlayer.sprite = AvatarManager.ins.GetAvatar(Player.Instance.Avatar, Player.Instance.AvatarGender);

        remainingTime.SetActive(false);

        // Draws the saved fuel level at once, and opens the fuel buy panel right away if the truck
        // starts empty.
        FuelControl();
    }

    void LateUpdate() {
        // Meters drain only while a car exists and its speed is above 5; standing or slow driving
        // freezes all three timers.
        if (!GameManager.ins.carController || GameManager.ins.carController.speed <= 5) return;

        Fuel();
        Hungry();
        Sleep();
    }

    public void MissionStart() {
        RemaningTimeActive();
    }

    /// <summary>
    /// Together with RemaningTimePassive this makes a loop: shown for 10 s, hidden for 50 s. It
    /// repeats until CancelAllEffects cancels both invokes.
    /// </summary>
    void RemaningTimeActive() {
        remainingTime.SetActive(true);
        Invoke("RemaningTimePassive", 10f);
    }

    void RemaningTimePassive() {
        remainingTime.SetActive(false);
        Invoke("RemaningTimeActive", 50f);
    }

    void Fuel() {
        // A body whose drain amount is 0 never uses fuel, and its timer is left untouched.
        if (GameManager.ins.assetBody.fuelDecreaseAmount == 0)
            return;

        _fuelTick -= Time.deltaTime;
        // Fuel is not clamped, so the last step can take it below 0; FuelControl treats any value
        // at or below 0 as empty.
        if (_fuelTick <= 0 && GameManager.ins.selectedTruck.fuel > 0) {
            _fuelTick = GameManager.ins.fuelDecreaseTime;
            GameManager.ins.selectedTruck.fuel -= GameManager.ins.assetBody.fuelDecreaseAmount;
            FuelControl();
        }
    }

    /// <summary>
    /// Fuel is a fraction where 1 is full (Buy sets it to 1). An empty tank opens the buy panel at
    /// the road price.
    /// </summary>
    void FuelControl() {
        fuelBar.Value = GameManager.ins.selectedTruck.fuel;

        if (GameManager.ins.selectedTruck.fuel <= 0) {
            Debug.Log("Out Of Fuel!");
            selectedStation = TriggerStation.Station.fuel;
            BuyPanel(TriggerStation.Station.fuel, false);
        }
    }

    int FuelPriceCalculate(bool fromStation) {
        // The price scales with the missing part of the tank. With fuel 0.25 and a road price of
        // 200, restTruckFuel is 0.75 and the price is 150.
        float restTruckFuel = 1 - GameManager.ins.selectedTruck.fuel;
        ObscuredInt price = !fromStation ? GameManager.ins.fuelPriceRoad : GameManager.ins.fuelPriceStation;
        price = Number.ToInt(price * restTruckFuel);
        return price;
    }

    void Hungry() {
        _hungryTick -= Time.deltaTime;
        // Each interval takes eatDecreaseAmount off hunger. At 0 the meter stops changing and the
        // timer is no longer reset.
        if (_hungryTick <= 0 && hungry > 0) {
            _hungryTick = GameManager.ins.eatDecreaseTime;
            hungry -= GameManager.ins.eatDecreaseAmount;
            if (hungry <= 0) {
                Debug.Log("Hungry!");
                AudioManager.ins.Play("warning");
                hungry = 0;
                warning++;
                txtWarning.text = warning.ToString();
                HungrySound();
                // Plays the hunger sound now, then after 10 s and every 20 s, until Buy or
                // CancelAllEffects cancels it.
                InvokeRepeating("HungrySound", 10f, 20f);
            }
            txtEat.text = Number.ToInt(hungry).ToString();
            // Green and blue drop 2.5 for each point lost. At 100 the text is white, at 60 it is
            // (255,155,155), and at 0 both channels are 5, nearly pure red.
            txtEat.color = new Color32(255, (byte)(255 - ((100 - hungry) * 2.5f)), (byte)(255 - ((100 - hungry) * 2.5f)), 255);
        }
    }

    void HungrySound() {
        AudioManager.ins.Play("hungry");
    }

    void Sleep() {
        _sleepTick -= Time.deltaTime;
        // Same stepping as Hungry, using the sleep interval and amount.
        if (_sleepTick <= 0 && sleep > 0) {
            _sleepTick = GameManager.ins.sleepDecreaseTime;
            sleep -= GameManager.ins.sleepDecreaseAmount;
            if (sleep <= 0) {
                Debug.Log("Sleep!");
                AudioManager.ins.Play("warning");
                // Shows the sleep effect; Buy at a hotel or CancelAllEffects hides it again.
                sleepEffect.enabled = true;
                sleepEffect.gameObject.SetActive(true);
                sleep = 0;
                warning++;
                txtWarning.text = warning.ToString();
                SleepSound();
                // Plays the yawn now, then after 10 s and every 15 s.
                InvokeRepeating("SleepSound", 10f, 15f);
            }
            txtSleep.text = Number.ToInt(sleep).ToString();
            // Same colour rule as the hunger text.
            txtSleep.color = new Color32(255, (byte)(255 - ((100 - sleep) * 2.5f)), (byte)(255 - ((100 - sleep) * 2.5f)), 255);
        }
    }

    void SleepSound() {
        AudioManager.ins.Play("yawn");
    }

    /// <summary>
    /// Pays for the station chosen in BuyPanel. The price is worked out again the same way, the
    /// tank or meter is refilled at once, and Animation takes the money later.
    /// </summary>
    public void Buy() {
        // A tap while a purchase is still being paid buys nothing more.
        if (buying)
            return;

        int price = 0;

        // For fuel this reads the current fuel, as BuyPanel did, together with the price kind
        // stored in _fromStation.
        if (selectedStation == TriggerStation.Station.fuel)
            price = FuelPriceCalculate(_fromStation);
        else if (selectedStation == TriggerStation.Station.restaurant)
            price = GameManager.ins.foodPrice;
        else if (selectedStation == TriggerStation.Station.hotel)
            price = GameManager.ins.sleepPrice;

        // Money is checked now but only subtracted when Animation ends.
        if (Player.Instance.Money >= price) {
            if (selectedStation == TriggerStation.Station.fuel) {
                AudioManager.ins.Play("fuel");
                // Fills the tank to 1, saves the truck through Player.UpdateTruck, and redraws the
                // fuel bar.
                GameManager.ins.selectedTruck.fuel = 1;
                Player.UpdateTruck(GameManager.ins.selectedTruck);
                FuelControl();
            } else if (selectedStation == TriggerStation.Station.restaurant) {
                AudioManager.ins.Play("eat");
                // Only a meter that had reached 0 was counted in warning, so only then is the
                // count lowered.
                if (hungry <= 0) {
                    warning--;
                    txtWarning.text = warning.ToString();
                }
                hungry = 100;
                txtEat.color = Color.white;
                txtEat.text = hungry.ToString();
                CancelInvoke("HungrySound");
            } else if (selectedStation == TriggerStation.Station.hotel) {
                // A hotel stay moves the sky clock forward 6 hours and clears the sleep effect.
                TOD_Sky.Instance.Cycle.DateTime = TOD_Sky.Instance.Cycle.DateTime.AddHours(6);
                sleepEffect.enabled = false;
                sleepEffect.gameObject.SetActive(false);
                if (sleep <= 0) {
                    warning--;
                    txtWarning.text = warning.ToString();
                }
                sleep = 100;
                txtSleep.color = Color.white;
                txtSleep.text = sleep.ToString();
                CancelInvoke("SleepSound");
            }

            // Sets the buy bar full while animateBar stays on, unlike BuyBarUISetValue.
            buyBar.Value = 1;

            // buying stays true until Animation ends, so taps in the meantime return at once.
            buying = true;
            StartCoroutine(Animation(price));
        } else {
            ShowMessage(I2.Loc.Localization.Get("NotEnoughCashForThis"), I2.Loc.Localization.Get("NotEnoughCash"));
            Debug.Log("Not Enough Cash For Fuel!");
        }
    }

    /// <summary>
    /// Stops the remaining-time loop and the hunger and sleep sounds, and hides the sleep effect.
    /// The meters and the warning count are left as they are.
    /// </summary>
    public void CancelAllEffects() {
        CancelInvoke("RemaningTimeActive");
        CancelInvoke("RemaningTimePassive");
        CancelInvoke("SleepSound");
        CancelInvoke("HungrySound");
        remainingTime.SetActive(false);
        sleepEffect.enabled = false;
        sleepEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaves the buy panel and gives control back. FuelControl runs 3 s later, so a tank left
    /// empty opens the fuel panel again.
    /// </summary>
    public void BuyCancel() {
        EnableCar();
        UIManager.ShowUiElement("Game", "GamePlay");
        UIManager.HideUiElement("Buy", "GamePlay");
        Invoke("FuelControl", 3);
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so a pause stretches this wait. After it the price is
    /// taken, buying is cleared and BuyCancel closes the panel; EnableCar runs both here and inside
    /// BuyCancel.
    /// </summary>
    IEnumerator Animation(int price) {
        yield return new WaitForSeconds(13);
        EnableCar();
        AudioManager.ins.Play("cash");
        Player.AddMoney(-price);
        buying = false;
        BuyCancel();
    }

    /// <summary>
    /// Shows the amount for 3 s with its sound; no money is taken here.
    /// </summary>
    public void ShowPrice(int price) {
        txtInfo.text = string.Empty;
        txtMoney.text = "-" + price.ToString();
        moneyObject.SetActive(true);
        AudioManager.ins.Play("cash");
        Invoke("PriceDisable", 3f);
    }

    void PriceDisable() {
        moneyObject.SetActive(false);
    }

    /// <summary>
    /// Opens the purchase panel for a station. It turns off cruise control, holds the car, stops a
    /// running engine, shows the price and swaps the Game view for Buy. FuelControl passes false
    /// for the road price; the default uses the station price.
    /// </summary>
    public void BuyPanel(TriggerStation.Station station, bool fromStation = true) {
        cruiseControl.CruiseOff();
        
        DisableCar();

        // When the engine was running, the start/stop button is shown and its click handler called
        // after KillEngine.
        if (GameManager.ins.carController.engineRunning) {
            GameManager.ins.carController.KillEngine();
            btnStartStop.SetActive(true);
            btnStartStop.GetComponent<UIEngineStartStop>().OnClicked();
        }

        MMVibrationManager.Haptic(HapticTypes.Warning);
        AudioManager.ins.Play("click");

        selectedStation = station;

        int price = 0;

        if (selectedStation == TriggerStation.Station.fuel)
            price = FuelPriceCalculate(fromStation);
        else if (selectedStation == TriggerStation.Station.restaurant)
            price = GameManager.ins.foodPrice;
        else if (selectedStation == TriggerStation.Station.hotel)
            price = GameManager.ins.sleepPrice;

        if (selectedStation == TriggerStation.Station.fuel) {
            string header = string.Empty;
            // A body with isFuel false is charged rather than fuelled, so the header reads Charge;
            // with no assetBody the fuel header is used.
            if (GameManager.ins.assetBody && !GameManager.ins.assetBody.isFuel) {
                header = I2.Loc.Localization.Get("Charge");
            } else {
                header = I2.Loc.Localization.Get("BuyFuel");
            }
            txtHeader.text = header;
            _fromStation = fromStation;
            // The bar starts at the current fuel fraction; hotel and restaurant start at 0.
            BuyBarUISetValue(GameManager.ins.selectedTruck.fuel);
        } else if (selectedStation == TriggerStation.Station.hotel) {
            BuyBarUISetValue(0);
            txtHeader.text = I2.Loc.Localization.Get("BuySleep");
        } else if (selectedStation == TriggerStation.Station.restaurant) {
            BuyBarUISetValue(0);
            txtHeader.text = I2.Loc.Localization.Get("BuyFood");
        }

        txtPrice.text = price.ToString() + "$";


        UIManager.HideUiElement("Game", "GamePlay");
        UIManager.ShowUiElement("Buy", "GamePlay");
    }

    /// <summary>
    /// Turns animateBar off around the assignment so the value is set without animation, then turns
    /// it back on.
    /// </summary>
    void BuyBarUISetValue(float value) {
        buyBar.animateBar = false;
        buyBar.Value = value;
        buyBar.animateBar = true;
    }

    /// <summary>
    /// Damage adds up in GameManager, and 1 or more ends the game; for example, two hits of 0.6
    /// reach 1.2. Each crash shows the bar and restarts a 4 s hide timer, so the bar stays up while
    /// crashes keep coming.
    /// </summary>
    public void OnCrash(float value) {
        MMVibrationManager.Haptic(HapticTypes.Warning);

        damageBar.gameObject.SetActive(true);
        GameManager.ins.damage += value;
        damageBar.Value = GameManager.ins.damage;
        if (GameManager.ins.damage >= 1) {
            Debug.Log("Crashed!!");
            GameOver();
        }

        CancelInvoke("DisableDamageBar");
        Invoke("DisableDamageBar", 4f);
    }

    void DisableDamageBar() {
        damageBar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Holds the car with full brake and handbrake, no throttle and player control off; EnableCar
    /// clears both brakes and restores control.
    /// </summary>
    public void DisableCar() {
        GameManager.ins.carController.gasInput = 0f;
        GameManager.ins.carController.brakeInput = 1f;
        GameManager.ins.carController.handbrakeInput = 1f;
        GameManager.ins.carController.canControl = false;
    }

    public void EnableCar() {
        GameManager.ins.carController.gasInput = 0f;
        GameManager.ins.carController.brakeInput = 0f;
        GameManager.ins.carController.handbrakeInput = 0f;
        GameManager.ins.carController.canControl = true;
    }

    /// <summary>
    /// Restores the saved time scale and sound first, so the 1 s scaled wait in LoadWait runs at
    /// normal speed. The car is then stopped before the scene loads.
    /// </summary>
    public void ResumeLoadScene(string scene) {
        Time.timeScale = currentGameTimeScale;
        AudioListener.volume = 1;

        cruiseControl.CruiseOff();
        DisableCar();
        
        if (GameManager.ins.carController.engineRunning) {
            GameManager.ins.carController.KillEngine();
        }

        StartCoroutine(LoadWait(scene));
    }

    public void LoadScene(string scene) {
        StartCoroutine(LoadWait(scene));
    }

    IEnumerator LoadWait(string scene) {
        // At the pause scale of 0.0001 this 1 s wait would last 10 000 real seconds, which is why
        // ResumeLoadScene restores the scale first.
        yield return new WaitForSeconds(1);
        LoadingScreen.ins.LoadScene(scene);
    }

    public void ShowMessage(string message, string header = "") {
        AudioManager.ins.Play("click");

        // A null or empty header falls back to the localized Warning text.
        if (string.IsNullOrEmpty(header))
            header = I2.Loc.Localization.Get("Warning");

        txtMessageHeader.text = header;
        txtMessage.text = message;
        UIManager.ShowUiElement("Message", "GamePlay");
    }

    public void ShowInfo(string message) {
        // Makes the text transparent at once, then fades it in over 2 s, holds it 5 s and fades it
        // out over 2 s.
        txtInfo.DOFade(0, 0);
        txtInfo.text = message;
        var sq = DOTween.Sequence();
        sq.Append(txtInfo.DOFade(1, 2)).AppendInterval(5).Append(txtInfo.DOFade(0, 2));
    }

    public void PauseToggle() {
        if (gamePaused) {
            Resume();
        } else {
            // Pausing turns the radio off and mutes sound at once, but time is slowed only 0.2 s
            // later in WaitPause.
            uiRadio.RadioOff();
            AudioListener.volume = 0;
            Invoke("WaitPause", 0.2f);
        }
    }

    void Resume() {
        Time.timeScale = currentGameTimeScale;
        AudioListener.volume = 1;
        gamePaused = false;
        AudioManager.ins.Play("click");
    }

    void WaitPause() {
        currentGameTimeScale = Time.timeScale;
        // Time almost stops instead of stopping; at this scale a 13 s scaled wait lasts 130 000
        // real seconds.
        Time.timeScale = 0.0001f;
        gamePaused = true;
    }

    /// <summary>
    /// Runs only once. The buttons are hidden and shown 1.5 s later by ShowButtons, and an
    /// interstitial ad is requested.
    /// </summary>
    public void GameOver() {
        if (!gameOver) {
            gameOver = true;
            buttonsGameOver.SetActive(false);
            CancelAllEffects();
            UIManager.HideUiElement("Game", "GamePlay");
            UIManager.ShowUiElement("GameOver", "GamePlay");
            Invoke("ShowButtons", 1.5f);
            xLib.Singleton<xLib.libAdvert.HelperAdvert>.ins.TryShowInterstitial();
        }
    }

    /// <summary>
    /// The crash count and the time string appear at once; CalculateScores counts up the amounts.
    /// </summary>
    public void ShowSuccess(int delivery, int parkExtra, int damage, int deliveryTime, int total, int crashed, string deliveryTimeString) {
        buttonsSuccess.SetActive(false);
        CancelAllEffects();
        AudioManager.ins.Play("click");
        UIManager.HideUiElement("Delivery", "GamePlay");
        UIManager.HideUiElement("Game", "GamePlay");
        UIManager.ShowUiElement("GameSuccess", "GamePlay");
        txtCrashCount.text = crashed.ToString();
        txtDeliveryTimeString.text = deliveryTimeString;
        StartCoroutine(CalculateScores(delivery, parkExtra, damage, deliveryTime, total));
    }

    /// <summary>
    /// Reveals one line each second: delivery; park extra only if above 0; damage only if below 0,
    /// in red; delivery time with a plus sign, or in red when 0 or below; then the total. The
    /// buttons appear 2.5 s after the total starts.
    /// </summary>
    IEnumerator CalculateScores(int delivery, int parkExtra, int damage, int deliveryTime, int total) {
        yield return new WaitForSeconds(1);
        AudioManager.ins.Play("cash");
        StartCoroutine(txtDelivery.UpdateTextAmount(delivery, "+"));
        yield return new WaitForSeconds(1);
        if(parkExtra > 0) {
            AudioManager.ins.Play("cash");
            StartCoroutine(txtParkExtra.UpdateTextAmount(parkExtra, "+"));
        }
        yield return new WaitForSeconds(1);

        if (damage < 0) {
            AudioManager.ins.Play("cash");
            txtDamage.color = Color.red;
            StartCoroutine(txtDamage.UpdateTextAmount(damage));
        }
        yield return new WaitForSeconds(1);

        if (deliveryTime > 0) {
            AudioManager.ins.Play("cash");
            StartCoroutine(txtDeliveryTime.UpdateTextAmount(deliveryTime, "+"));
        } else {
            AudioManager.ins.Play("cash");
            txtDeliveryTime.color = Color.red;
            txtDeliveryTimeString.color = Color.red;
            StartCoroutine(txtDeliveryTime.UpdateTextAmount(deliveryTime));
        }
        yield return new WaitForSeconds(1);

        AudioManager.ins.Play("cash");
        StartCoroutine(txtTotal.UpdateTextAmount(total, "+"));

        yield return new WaitForSeconds(1);
        Invoke("ShowButtons", 1.5f);

        xLib.Singleton<xLib.libAdvert.HelperAdvert>.ins.TryShowInterstitial();
    }

    /// <summary>
    /// Called after both game over and success, so it turns on both button groups.
    /// </summary>
    void ShowButtons() {
        buttonsGameOver.SetActive(true);
        buttonsSuccess.SetActive(true);
    }

    /// <summary>
    /// Set by the mirror toggles; while true, BtnCameraNormal leaves the right mirror on.
    /// </summary>
    bool rightMirrorUi;

    /// <summary>
    /// Side views work only in FPS mode. The near clip plane is saved, unless a side view has
    /// already lowered it, and lowered to 0.1 while looking sideways.
    /// </summary>
    public void BtnCameraLeft() {
        if (GameManager.ins.carCamera.cameraMode != RCC_Camera.CameraMode.FPS)
            return;

        if (Camera.main.nearClipPlane != 0.1f)
            defaultNCP = Camera.main.nearClipPlane;

        Camera.main.nearClipPlane = 0.1f;

        // Turns the pivot to -5 on x and -48 on y over 1 s; the right view uses +48.
        Vector3 target = new Vector3(-5, -48);
        GameManager.ins.carCamera.pivot.transform.DOLocalRotate(target, 1f);
    }

    public void BtnCameraRight() {
        if (GameManager.ins.carCamera.cameraMode != RCC_Camera.CameraMode.FPS)
            return;

        // Looking right turns mirror 1 on; BtnCameraNormal turns it off again unless rightMirrorUi
        // is set.
        GameManager.ins.effectsBody.SetMirror(1, true);


        // The plane is saved only when it is not already 0.1, so going from left to right straight
        // away keeps the first saved value.
        if (Camera.main.nearClipPlane != 0.1f)
            defaultNCP = Camera.main.nearClipPlane;

        Camera.main.nearClipPlane = 0.1f;

        Vector3 target = new Vector3(-5, 48);
        GameManager.ins.carCamera.pivot.transform.DOLocalRotate(target, 1f);
    }

    public void BtnCameraNormal() {
        if (GameManager.ins.carCamera.cameraMode != RCC_Camera.CameraMode.FPS)
            return;

        Vector3 target = new Vector3(0, 0);
        // The clip plane is restored only when the turn back finishes, so it stays at 0.1 during
        // the 1 s rotation.
        GameManager.ins.carCamera.pivot.transform.DOLocalRotate(target, 1f).OnComplete(() => {
            Camera.main.nearClipPlane = defaultNCP;
        });

        if (!rightMirrorUi)
            GameManager.ins.effectsBody.SetMirror(1, false);
    }

    public void SetRightMirrorEnable() {
        rightMirrorUi = true;
        GameManager.ins.effectsBody.SetMirror(1, true);
    }

    public void SetRightMirrorDisable() {
        rightMirrorUi = false;
        GameManager.ins.effectsBody.SetMirror(1, false);
    }

    public void ShowBanner() {
        // Players with ads disabled get no banner calls at all.
        if (Player.Instance.AdDisabled)
            return;

        googleBanner.Show();
    }

    public void HideBanner() {
        if (Player.Instance.AdDisabled)
            return;

        // After hiding, Load is called on the banner.
        googleBanner.Hide();
        googleBanner.Load();
    }

    /// <summary>
    /// Holds the near clip plane from before a side view, for BtnCameraNormal to write back. It
    /// stays 0 until a side view has saved a value.
    /// </summary>
    float defaultNCP;
}
