using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the parking places of the assets scene, the children of its "_Assets" object, and the
/// parked vehicles that stand on them. Sorting moves the parking target to another place and
/// shuffles the vehicles over the rest.
/// </summary>
public class VehicleSorter : AlrorioSingleton<VehicleSorter>
{
    Transform[] _places;
    Vehicle[] _vehicles;
    int _target = -1;

    public void LoadVehicles(GameObject assets) {
        Transform root = assets.transform;
        _places = Enumerable.Range(0, root.childCount).Select(root.GetChild).ToArray();
        _vehicles = assets.GetComponentsInChildren<Vehicle>();
    }

    public void SortVehicles() {
        int last = _target;
        // The target leaves the place just parked in, or OnPark would fire again on the next frame.
        do
            _target = Random.Range(0, _places.Length);
        while (_target == last);
        ParkingChecker.I.ThisT.position = _places[_target].position;
        ParkingChecker.I.ThisT.rotation = _places[_target].rotation;

        // The place just parked in stays free too, so that no vehicle lands on the player.
        Transform[] free = _places.Where((place, i) => i != _target && i != last).OrderBy(place => Random.value).ToArray();
        for (int i = 0; i < _vehicles.Length; i++) {
            _vehicles[i].ThisT.position = free[i].position;
            _vehicles[i].ThisT.rotation = free[i].rotation;
        }
    }
}
