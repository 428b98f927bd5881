/*
 * Checks that money, truck fuel, deliveries and first-run flags survive a reload of the player
 * profile. An edit to a truck taken from GetTruck does not show in the profile until UpdateTruck.
 * Traced money: 5195 − 500 = 4695. IsFirstRun answers true once and then false after the reload.
 */
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void ProfileHoldsAfterLoad()
    {
        Player.Load();
        Player.Truck truck = Player.GetTruck(Player.GetSelectedTruck());
        Assert.Equal(0, truck.id);
        Assert.Equal(1f, truck.fuel);

        Player.AddMoney(5195);
        Player.AddMoney(-500);
        truck.fuel = 0.35f;
        Assert.Equal(1f, Player.GetTruck(0).fuel);
        Player.UpdateTruck(truck);
        Player.SetGameSuccess(1234);
        Assert.True(Player.IsFirstRun("Driving"));

        Player.Load();
        Assert.Equal(4695, Player.Instance.Money);
        Assert.Equal(0.35f, Player.GetTruck(0).fuel);
        Assert.Equal(new[] { 1234 }, Player.Instance.Deliveries);
        Assert.False(Player.IsFirstRun("Driving"));
        Assert.True(Player.IsFirstRun("Fuel"));
    }
}
