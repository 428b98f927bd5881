// Plays one delivery in the trip scene as a player would, printing what the screen shows at each step.
using System;
using System.Linq;
using HardCodeLab.TutorialMaster;
using UnityEngine;

static class Program
{
    static TripScene s;

    static void Show(string step)
    {
        Console.WriteLine("== " + step + "\n   " + s.Screen());
    }

    static void Main()
    {
        // Deleting every saved key makes Player.Load build a new profile with zero Money, empty
        // FirstRuns and Deliveries, and truck 0 full and selected, before the 1000 is added.
        PlayerPrefs.DeleteAll();
        Player.Load();
        Player.AddMoney(1000);
        s = TripScene.Build();
        Host.Step(.1f);
        Show("Trip scene loaded: job '" + MissionManager.ins.workName + "', truck at " + s.car.transform.position + ", raining " + TOD_EventManager.ins.isRaining);

        Host.Run(2.5f, .1f);
        Show("The driving tutorial starts");
        tutorial.NextFrame();
        Show("Next tutorial frame");
        s.startTutorial.btnTutorialSkip.onClick.Invoke();

        s.gm.StartGps();
        Host.Run(3.5f, .1f);
        Show("GPS started: route of " + MiniMap.ins.route.Count + " waypoints, " + MiniMap.ins.GetTotalDistance() + " m");

        // This loops over a copy of the route, so the list MiniMap holds can be replaced while the
        // truck drives.
        foreach (Transform waypoint in MiniMap.ins.route.ToList())
        {
            // DriveTo returns early when a panel opens or control is taken away. At speed 12, each
            // 0.1 s step covers 1.2 units at time scale 1.
            s.DriveTo(waypoint.position, 12);
            // Here, control lost on a leg is taken as the fuel station's stop. After the station,
            // the crash, the ticket and the engine restart, the second DriveTo finishes the same
            // leg.
            if (!s.car.canControl)
            {
                Show("Pulled into a fuel station at " + s.car.transform.position + ": " + s.ui.txtHeader.text + " " + s.ui.txtPrice.text);
                s.ui.Buy();
                Host.Run(14, .1f);
                Show("Tank filled and paid");
                s.car.SendMessage("OnCollisionEnter", new Collision());
                Show("Crashed into a barrier: damage " + s.gm.damage);
                s.gm.OnTrafficPenalty();
                Show("Speeding ticket: -" + s.ui.txtMoney.text.TrimStart('-') + ", cut from the pay");
                s.ui.btnStartStop.GetComponent<UIEngineStartStop>().OnClicked();
                s.DriveTo(waypoint.position, 12);
            }
            // Once the delivery panel shows, DriveTo's panel check has already stopped the truck,
            // so the rest of the route is skipped.
            if (DoozyUI.UIManager.shown.Contains("GamePlay/Delivery")) break;
        }
        Host.Run(.5f, .1f);
        Show("Arrived at the port");

        s.gm.SelectParkType(false);
        ParkArea park = UnityEngine.Object.FindObjectOfType<ParkArea>();
        // DriveTo ends with car.speed at 0 and the truck on the spot, inside ParkArea's 1.5-unit
        // radius. The park area's Update can then end the trip on a later frame.
        s.DriveTo(park.backSpot.position, 3);
        Host.Run(1, .1f);
        Show("Parked on the back spot");
        Host.Run(9, .1f);
        Show("Paid: delivery " + s.ui.txtDelivery.text + ", park " + s.ui.txtParkExtra.text + ", damage " + s.ui.txtDamage.text
            + ", time " + s.ui.txtDeliveryTime.text + " (" + s.ui.txtDeliveryTimeString.text + "), total " + s.ui.txtTotal.text + ", crashes " + s.ui.txtCrashCount.text);
    }
}
