/*
 * Builds the main scene inside Engine.Load and registers the assets scene under "AssetsScene" for
 * a later load by name. Most objects come from Add, which makes a GameObject named after the
 * component type and attaches that component. Panel makes top-level UIPanel objects on layer 8,
 * and children placed under a panel take on its layer. AddVehicle gives each vehicle a Collider
 * and a Renderer.
 */
using _Authentication.Scripts;
using UnityEngine;

/// <summary>
/// The main scene as the Unity scene would hold it, one object per script named after its class,
/// and the assets scene that PSplash loads. Art is blank: a Renderer is enough.
/// </summary>
public static class Scene
{
    const int UI_LAYER = 8;

    public static void Build()
    {
        // The builder is registered before Load, so a later load of "AssetsScene" can find it.
        Engine.RegisterScene("AssetsScene", BuildAssets);
        Engine.Load(() =>
        {
            Add<GameManager>();
            Add<GameLoop>().enabled = false;
            Add<GuiManager>();
            GameObject rig = Add<CameraManager>().gameObject;
            rig.AddComponent<DrunkEffect>();
            Add<Camera>("Cam", rig);
            Add<Renderer>("Arrow", Add<ArrowPointer>(null, rig).gameObject).enabled = false;
            Add<ParkingChecker>();
            Transform camStart = Add<GameStartCamPosition>().transform;
            // The start camera stands 3 up and 8 back, aimed at a point 1 above the origin.
            camStart.position = new Vector3(0, 3, -8);
            camStart.LookAt(new Vector3(0, 1, 0));
            Add<GameStartPlayerPosition>();
            GameObject player = Add<Player>().gameObject;
            // Creates one vehicle per VehicleType in enum order, Car then Bus, under Player, which
            // indexes its vehicles by enum value. Only these vehicles get a Rigidbody, which
            // Player drives through velocity; the parked ones get none.
            foreach (VehicleType type in new[] { VehicleType.Car, VehicleType.Bus })
                AddVehicle(type.ToString(), player).AddComponent<Rigidbody>();
            Add<ScoreManager>();
            Add<VehicleSorter>();
            Add<PowerUpManager>();
            AddPowerUp<PuCashForCrash>();
            AddPowerUp<PuInvulnerable>();
            Add<LinkManager>();
            Add<Admob>();
            Add<BratalinAPI>();
            Add<HUDFPS>();

            Add<PSplash>(Panel("PSplash"));
            // The children are named like PBlack's BlackSprite and PreloaderTexture fields; only
            // the texture gets a Collider.
            GameObject black = Panel("PBlack");
            Add<UISprite>("BlackSprite", black);
            Add<UITexture>("PreloaderTexture", black).gameObject.AddComponent<Collider>();
            Add<PBlack>(black);
            Add<PTitle>(Panel("PTitle"));
            Add<PMenu>(Panel("PMenu"));
            GameObject settings = Panel("PSettings");
            Add<UILabel>("_volumeLabel", settings).text = "Volume";
            Add<UILabel>("_highscoreButton", settings).text = "Highscores";
            Add<PSettings>(settings);
            Add<PGameModeSelection>(Panel("PGameModeSelection"));
            Add<PTutorial>(Panel("PTutorial"));
            Add<PCarCustomization>(Panel("PCarCustomization"));
            Add<PRoundStart>(Panel("PRoundStart"));
            Add<PHud>(Panel("PHud"));
            Add<PHints>(Panel("PHints"));
            Add<PPauseMenu>(Panel("PPauseMenu"));
            GameObject postRound = Panel("PPostRound");
            // _scoreInput is nested under the _submitHighscoreWidgets label inside PPostRound.
            Add<UIInput>("_scoreInput", Add<UILabel>("_submitHighscoreWidgets", postRound).gameObject);
            Add<PPostRound>(postRound);
            Add<PRateUs>(Panel("PRateUs"));
            Add<PHighscoreTableScreen>(Panel("PHighscoreTableScreen"));
        });
    }

    /// <summary>
    /// "_Assets" with six parking places in a row, four of them taken by parked vehicles.
    /// </summary>
    static void BuildAssets()
    {
        // Creates places at x = -10, -6, -2, 2, 6, 10 on z = 20, and fills Place1 to Place4 with
        // Parked1 to Parked4. VehicleSorter leaves out the target place and the one just parked
        // in, which leaves 6 - 2 = 4 free places for the 4 vehicles.
        var assets = new GameObject("_Assets");
        for (int i = 0; i < 6; i++)
        {
            GameObject place = Add<Transform>("Place" + (i + 1), assets).gameObject;
            place.transform.position = new Vector3(-10 + 4 * i, 0, 20);
            if (i < 4)
                AddVehicle("Parked" + (i + 1), place);
        }
        // Added last, after every place and parked vehicle exists.
        Add<AssetsLoaded>();
    }

    static T Add<T>(GameObject on) where T : Component
    {
        return on.AddComponent<T>();
    }

    static T Add<T>(string name = null, GameObject parent = null) where T : Component
    {
        // With no name given, the object takes the type's name, e.g. Add<ScoreManager>() gives
        // "ScoreManager", the name that Commands looks up.
        var go = new GameObject(name ?? typeof(T).Name);
        if (parent != null)
        {
            go.layer = parent.layer;
            // False keeps the child's local position and rotation at zero under the parent.
            go.transform.SetParent(parent.transform, false);
        }
        // Every GameObject already has its Transform, so it is fetched rather than added.
        return typeof(T) == typeof(Transform) ? go.GetComponent<T>() : go.AddComponent<T>();
    }

    static GameObject Panel(string name)
    {
        GameObject panel = Add<UIPanel>(name).gameObject;
        panel.layer = UI_LAYER;
        return panel;
    }

    static GameObject AddVehicle(string name, GameObject parent)
    {
        GameObject vehicle = Add<Vehicle>(name, parent).gameObject;
        vehicle.AddComponent<Collider>();
        vehicle.AddComponent<Renderer>();
        return vehicle;
    }

    static void AddPowerUp<T>() where T : Component
    {
        GameObject powerUp = Add<T>().gameObject;
        // Trigger colliders report OnTriggerEnter, which the power-ups use for pickup, instead of
        // colliding.
        powerUp.AddComponent<Collider>().isTrigger = true;
        powerUp.AddComponent<Renderer>();
    }
}
