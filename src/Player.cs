using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The player's saved profile: money, chosen controls, camera and avatar, trucks, the names already
/// run and the finished deliveries. Kept as JSON in PlayerPrefs; every change is saved at once.
/// </summary>
public class Player
{
    public class Truck
    {
        public int id;
        /// <summary>1 is a full tank.</summary>
        public float fuel = 1;
    }

    const string Key = "Player";
    static Player instance;

    public int Money;
    public int SelectedControl, SelectedCamera;
    public int Avatar, AvatarGender;
    public bool AdDisabled;
    public int SelectedTruck;
    public List<Truck> Trucks = new List<Truck>();
    public List<string> FirstRuns = new List<string>();
    /// <summary>The distance of each finished delivery.</summary>
    public List<int> Deliveries = new List<int>();

    public static Player Instance
    {
        get
        {
            if (instance == null) Load();
            return instance;
        }
    }

    /// <summary>Reads the profile from PlayerPrefs. A new profile owns truck 0, full and selected.</summary>
    public static void Load()
    {
        string json = PlayerPrefs.GetString(Key);
        instance = json == "" ? new Player { Trucks = { new Truck() } } : JsonConvert.DeserializeObject<Player>(json);
    }

    static void Save()
    {
        PlayerPrefs.SetString(Key, JsonConvert.SerializeObject(instance));
        PlayerPrefs.Save();
    }

    /// <summary>True the first time this name is asked, false after.</summary>
    public static bool IsFirstRun(string name)
    {
        if (Instance.FirstRuns.Contains(name)) return false;
        instance.FirstRuns.Add(name);
        Save();
        return true;
    }

    public static int GetSelectedTruck() { return Instance.SelectedTruck; }

    /// <summary>A copy of the owned truck: changes hold once it is passed to UpdateTruck.</summary>
    public static Truck GetTruck(int id)
    {
        Truck owned = Instance.Trucks.Find(t => t.id == id);
        return new Truck { id = owned.id, fuel = owned.fuel };
    }

    public static void UpdateTruck(Truck truck)
    {
        Instance.Trucks.Find(t => t.id == truck.id).fuel = truck.fuel;
        Save();
    }

    public static void AddMoney(int amount)
    {
        Instance.Money += amount;
        Save();
    }

    /// <summary>Records a finished delivery and its distance.</summary>
    public static void SetGameSuccess(int distance)
    {
        Instance.Deliveries.Add(distance);
        Save();
    }
}
