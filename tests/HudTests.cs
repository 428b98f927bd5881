/*
 * Tests the in-game HUD, UIGame, in a built trip scene: driving above speed 5 drains the fuel,
 * food and sleep meters, empty meters raise warnings and sounds, stations open a buy panel, and
 * pause, scene loading, messages, side cameras, mirrors and banners are checked too. Time moves in
 * 0.1 s Host steps, so delays are checked just before and just after each threshold.
 */
using System;
using System.Linq;
using DoozyUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using St = TriggerStation.Station;

public class HudTests : SceneTest
{
    TripScene s;
    UIGame ui;

    /// <summary>
    /// Hands setup to TripScene.Build, keeps the scene's UIGame in ui and runs 0.1 s so start-up
    /// has happened before the test acts.
    /// </summary>
    void Wake(Action<TripScene> setup = null) { s = TripScene.Build(setup); ui = s.ui; Run(.1f); }
    static void Run(float t) { Host.Run(t, .1f); }
    static bool Shown(string e) { return UIManager.shown.Contains("GamePlay/" + e); }
    string Panel() { return ui.txtHeader.text + " " + ui.txtPrice.text; }

    /// <summary>
    /// The speed is set again before every 0.1 s step while i stays below t * 10: Drive(2, 5) takes
    /// 20 steps and Drive(1.05f, 6) takes 11. Speed 0 afterwards means later Run calls drain
    /// nothing.
    /// </summary>
    void Drive(float t, float speed)
    {
        for (int i = 0; i < t * 10; i++) { s.car.speed = speed; Run(.1f); }
        s.car.speed = 0;
    }

    // The sounds playing; it stops them.
    string Sounds()
    {
        // Stopping each sound means the next call lists only sounds started since.
        return string.Join("+", s.audio.GetComponentsInChildren<AudioSource>().Where(a => a.isPlaying).Select(a => { a.Stop(); return a.clip.name; }));
    }

    void Meters(float eat, float sleep)
    {
        // Food and sleep drop every 0.5 s by the given amounts, so 60 empties a meter of 100 in
        // two drops.
        Wake(t => { t.gm.eatDecreaseTime = t.gm.sleepDecreaseTime = .5f; t.gm.eatDecreaseAmount = eat; t.gm.sleepDecreaseAmount = sleep; });
        Drive(1.3f, 6);
    }

    [Fact]
    public void StartAvatarLoadingFadesOut()
    {
        Player.Instance.AvatarGender = 1;
        Wake();
        Assert.Equal("driverF", ui.imgPlayer.sprite.name);
        Assert.False(LoadingScreen.ins.overlay.activeSelf);
    }

    [Fact]
    public void DrainsOnlyAboveSpeed5()
    {
        Wake(t => { t.gm.fuelDecreaseTime = t.gm.eatDecreaseTime = 1; t.gm.eatDecreaseAmount = 30; });
        Drive(2, 5);
        // Two seconds at exactly 5 drain nothing; 1.1 s at 6 gives one drop each: fuel 1 to 0.9
        // and food 100 - 30 = 70, with a green channel of 180.
        Assert.Equal(1, ui.fuelBar.Value);
        Drive(1.05f, 6);
        Assert.Equal(.9f, ui.fuelBar.Value, 3);
        Assert.Equal("70 180", ui.txtEat.text + " " + (int)(ui.txtEat.color.g * 255));
    }

    [Fact]
    public void DrainsNoFuelForZeroAmount()
    {
        Wake(t => { t.gm.fuelDecreaseTime = .1f; t.truckPrefab.GetComponent<AssetBody>().fuelDecreaseAmount = 0; });
        Drive(3, 20);
        Assert.Equal(1, s.gm.selectedTruck.fuel);
    }

    [Fact]
    public void DrainsEmptyMeterWarnsOnceRepeatsSound()
    {
        Meters(60, 60);
        // Two meters empty: the count reads 2, the sleep effect shows and the warning sound plays
        // once; ten more seconds repeat only hungry and yawn.
        Assert.Equal("2 True warning+hungry+yawn", ui.txtWarning.text + " " + ui.sleepEffect.gameObject.activeSelf + " " + Sounds());
        Drive(10.5f, 6);
        Assert.Equal("2 hungry+yawn", ui.txtWarning.text + " " + Sounds());
    }

    [Fact]
    public void PanelOutOfFuelChargeHoldsCar()
    {
        Player.Instance.Trucks[0].fuel = .1f;
        // Fuel 0.1 empties after one drop; with isFuel off the panel offers a charge, and the car
        // ends braked, uncontrolled and switched off.
        Wake(t => { t.gm.fuelDecreaseTime = 1; t.ui.btnStartStop.SetActive(false); t.truckPrefab.GetComponent<AssetBody>().isFuel = false; });
        ui.cruiseControl.isOn = true;
        Drive(1.1f, 10);
        Assert.Equal("Charge 1500$", Panel());
        Assert.True(Shown("Buy") && !Shown("Game") && ui.btnStartStop.activeSelf && s.car.brakeInput + s.car.handbrakeInput == 2);
        Assert.False(ui.cruiseControl.isOn || s.car.canControl || s.car.engineRunning);
    }

    [Theory]
    [InlineData(St.fuel, "Buy fuel 250$")]
    [InlineData(St.restaurant, "Eat at the restaurant 50$")]
    [InlineData(St.hotel, "Sleep at the hotel 100$")]
    public void PanelStationPrices(St station, string panel)
    {
        Player.Instance.Trucks[0].fuel = .5f;
        Wake();
        TriggerStation t = new GameObject("station").AddComponent<TriggerStation>();
        t.station = station;
        t.SendMessage("OnTriggerEnter", s.car.GetComponent<Collider>());
        Assert.Equal(panel, Panel());
    }

    [Fact]
    public void BuyFuelSavedCharged13sLater()
    {
        Player.Instance.Trucks[0].fuel = .5f;
        Player.AddMoney(1000);
        Wake();
        ui.BuyPanel(St.fuel);
        ui.Buy();
        // Player.Load rereads saved data: the fuel is saved full at once, while the 250$ is only
        // taken between 12.9 and 13.1 s later.
        Player.Load();
        Assert.Equal(1, Player.Instance.Trucks[0].fuel);
        Run(12.9f);
        Assert.Equal(1000, Player.Instance.Money);
        Run(.2f);
        Assert.True(Player.Instance.Money == 750 && s.car.canControl && Shown("Game"));
    }

    [Fact]
    public void BuyFoodRefillsEmptyHunger()
    {
        Player.AddMoney(100);
        Meters(60, 0);
        ui.BuyPanel(St.restaurant);
        ui.Buy();
        // The second Buy costs nothing, as money ends at 100 - 50 = 50; with the car stopped, no
        // meter drains during the 25 s.
        ui.Buy();
        Assert.Equal("0 100", ui.txtWarning.text + " " + ui.txtEat.text);
        Sounds();
        Run(25);
        Assert.DoesNotContain("hungry", Sounds());
        Assert.Equal(50, Player.Instance.Money);
    }

    [Fact]
    public void BuyHotel6hFoodKeepsOtherWarning()
    {
        Player.AddMoney(150);
        Meters(10, 60);
        ui.BuyPanel(St.restaurant);
        ui.Buy();
        Assert.Equal("1", ui.txtWarning.text);
        Run(13.1f);
        ui.BuyPanel(St.hotel);
        ui.Buy();
        Assert.Equal("0 100 False", ui.txtWarning.text + " " + ui.txtSleep.text + " " + ui.sleepEffect.gameObject.activeSelf);
        // The hotel moves the sky clock six hours, from 12 to 18.
        Assert.Equal(12 + 6, TOD_Sky.Instance.Cycle.DateTime.Hour);
    }

    [Fact]
    public void BuyNotEnoughMoney()
    {
        Wake();
        ui.BuyPanel(St.restaurant);
        ui.Buy();
        Assert.Equal("Not enough cash", ui.txtMessageHeader.text);
        Run(14);
        // Without money the car stays held and the message stays up, even past the delay after
        // which purchases are charged.
        Assert.True(Player.Instance.Money == 0 && !s.car.canControl && Shown("Message"));
    }

    [Fact]
    public void BuyCancelRechecks3sLater()
    {
        Player.Instance.Trucks[0].fuel = 0;
        Wake();
        ui.BuyCancel();
        Assert.True(s.car.canControl && Shown("Game") && !Shown("Buy"));
        // Fuel is still 0, so the buy panel returns between 2.9 and 3.1 s after cancelling.
        Run(2.9f);
        Assert.False(Shown("Buy"));
        Run(.2f);
        Assert.True(Shown("Buy"));
    }

    [Fact]
    public void PauseTogglesResumeLoadScene1sLater()
    {
        Wake();
        Time.timeScale = .5f;
        ui.PauseToggle();
        Run(.1f);
        // Pausing eases timeScale down to 0.0001 over about half a second rather than at once; the
        // next toggle brings the sum to 1.5 straight away.
        Assert.Equal(.5f, Time.timeScale + AudioListener.volume);
        Run(.4f);
        Assert.Equal(.0001f, Time.timeScale);
        ui.PauseToggle();
        Assert.Equal(1.5f, Time.timeScale + AudioListener.volume);
        ui.PauseToggle();
        Run(.5f);
        ui.ResumeLoadScene("Garage");
        Assert.Equal(1.5f, Time.timeScale + AudioListener.volume);
        Assert.False(s.car.canControl || s.car.engineRunning);
        // The scene load lands between 1.9 and 2.1 s after ResumeLoadScene, with the loading
        // overlay shown.
        Run(1.9f);
        Assert.Null(SceneManager.GetActiveScene().name);
        Run(.2f);
        Assert.True(SceneManager.GetActiveScene().name == "Garage" && LoadingScreen.ins.overlay.activeSelf);
    }

    [Fact]
    public void MessagesDefaultHeaderInfoFades()
    {
        Wake();
        ui.ShowMessage("Tyres worn");
        Assert.True(Shown("Message") && ui.txtMessageHeader.text == "Warning");
        ui.ShowInfo("Toll");
        Run(1);
        // Info text is about half faded in after 1 s, stays at full alpha until past 6.9 s and is
        // gone by 9.5 s.
        Assert.InRange(ui.txtInfo.color.a, .4f, .6f);
        Run(5.9f);
        Assert.Equal(1, ui.txtInfo.color.a);
        Run(2.6f);
        Assert.Equal(0, ui.txtInfo.color.a);
    }

    [Fact]
    public void SideViewsFpsOnlyClipRightMirror()
    {
        Wake();
        Camera.main.nearClipPlane = .5f;
        GameObject mirror = s.gm.effectsBody.mirrors[1];
        mirror.SetActive(false);
        ui.BtnCameraRight();
        Assert.False(mirror.activeSelf);
        s.gm.carCamera.ChangeCamera(RCC_Camera.CameraMode.FPS);
        ui.BtnCameraLeft();
        Run(1.2f);
        // After 1.2 s the left view has turned the pivot to 312 degrees, that is -48.
        Assert.Equal(312, s.gm.carCamera.pivot.transform.localEulerAngles.y, 2);
        ui.BtnCameraNormal();
        Run(.5f);
        // Going back to the normal view lowers the near clip plane to 0.1 for a while and restores
        // 0.5 by 1.2 s.
        Assert.Equal(.1f, Camera.main.nearClipPlane);
        Run(.7f);
        Assert.Equal(.5f, Camera.main.nearClipPlane);
        ui.BtnCameraRight();
        Assert.True(mirror.activeSelf);
        ui.BtnCameraNormal();
        // The normal view turns the right mirror off again unless SetRightMirrorEnable was called.
        Assert.False(mirror.activeSelf);
        ui.SetRightMirrorEnable();
        ui.BtnCameraNormal();
        Assert.True(mirror.activeSelf);
        ui.SetRightMirrorDisable();
        Assert.False(mirror.activeSelf);
    }

    [Fact]
    public void BannerHideLoadsNextNoneWhenAdsOff()
    {
        Wake();
        var b = ui.googleBanner;
        ui.ShowBanner();
        Assert.True(b.shown);
        ui.HideBanner();
        Player.Instance.AdDisabled = true;
        ui.ShowBanner();
        ui.HideBanner();
        // Only the first HideBanner loads a banner; with ads disabled, ShowBanner shows nothing
        // and HideBanner loads none.
        Assert.Equal("False 1", b.shown + " " + b.loads);
    }
}
