/*
 * Finds the gameplay managers and the camera once, sets up a level from its config, and forwards
 * teardown and move-finished calls to the matching manager. Init depends on Awake having run,
 * because every manager reference is filled there.
 */
using DefaultNamespace.Managers;
using UnityEngine;

public class GameplayManager : MonoBehaviour
{
    public static GameplayManager Instance { get; set; }

    public RoadManager RoadManager { get; private set; }
    public SheepManager SheepManager { get; private set; }
    public ObstacleManager ObstacleManager { get; private set; }
    public PointerContainer PointerContainer { get; set; }
    public GameObject Hero { get; private set; }

    public ScoreManager ScoreManager { get; set; }
    public MushroomManager MushroomManager { get; set; }

    private CameraController _cameraController;

    private Gameplay.Level.LevelConfig _levelsConfig;

    public void Awake()
    {
        // Only the first instance registers itself and looks up references; later instances leave
        // Instance unchanged and skip the lookups.
        if (Instance == null)
        {
            Instance = this;
            InitGameObjects();
        }
    }

    private void InitGameObjects()
    {
        RoadManager = GameObject.Find("Road").GetComponent<RoadManager>();
        // Both managers are read from the same object named Road, so that exact name must exist in
        // the loaded scene.
        ObstacleManager = GameObject.Find("Road").GetComponent<DefaultNamespace.Managers.ObstacleManager>();
        _cameraController = GameObject.Find("Main Camera").GetComponent<CameraController>();
        PointerContainer = GameObject.Find("PointerContainer").GetComponent<PointerContainer>();
        SheepManager = transform.GetComponent<SheepManager>();
        ScoreManager = transform.GetComponent<ScoreManager>();
        MushroomManager = transform.GetComponent<MushroomManager>();
    }

    public void Init(Gameplay.Level.LevelConfig levelsConfig)
    {
        _levelsConfig = levelsConfig;
        // Order matters. Obstacles are set up before roads because InitRoads receives their hard
        // obstacle positions. Sheep items are set up before the hero is assigned, since both
        // targets come from SheepManager.Hero.
        SheepManager.InitItems();
        ObstacleManager.Init(_levelsConfig);
        RoadManager.InitRoads(_levelsConfig, ObstacleManager.HardObstaclesPosition);

        StartLevel();
    }

    void StartLevel()
    {
        InitHero();
    }

    void InitHero()
    {
        // Hero is found by scene path here, while the camera and pointer follow SheepManager.Hero;
        // these are two separate lookups.
        Hero = GameObject.Find("SheepContainer/Hero");
        AssignHero();
    }

    void AssignHero()
    {
        _cameraController.target = SheepManager.Hero.gameObject;
        PointerContainer.target = SheepManager.Hero.gameObject;
    }

    public void RemoveSheeps()
    {
        SheepManager.Remove();
    }

    public void RemoveRoad()
    {
        RoadManager.Remove();
    }

    public void RemoveObstacles()
    {
        ObstacleManager.Remove();
    }

    public void RemoveMushrooms()
    {
        MushroomManager.Remove();
    }

    public void MoveFinished()
    {
        SheepManager.MoveFinished();
        PointerContainer.Hide();
    }
}
