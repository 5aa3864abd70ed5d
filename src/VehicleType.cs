/// <summary>
/// The player's vehicles, in the order of Player's children.
/// </summary>
public enum VehicleType
{
    Car,
    Bus
}
