// The host's part that Unity plays: builds the game's two scenes and plays them from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    const float FrameTime = 0.02f;
    static GameObject hovered;

    public static void Main()
    {
        Start();
        string command;
        while ((command = Console.ReadLine()) != null)
        {
            Run(command);
            Console.WriteLine(string.Join(" | ", Object.FindObjectsOfType<TMP_Text>().Select(t => t.text)));
        }
    }

    public static void Start()
    {
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["SampleScene"] = SampleScene;
        SceneManager.LoadScene("Menu");
        Engine.Frame(FrameTime);
    }

    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        float seconds = FrameTime;
        switch (words.FirstOrDefault())
        {
            case "press":
                Button button = GameObject.Find(words[1]).GetComponent<Button>();
                if (button.enabled)
                {
                    button.onClick.Invoke();
                }
                break;
            case "hover":
                hovered?.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
                hovered = GameObject.Find(words[1]);
                hovered?.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
                break;
            case "key":
                Input.down.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "click":
                Input.mousePosition = new Vector3(Number(1), Number(2));
                Input.down.Add(KeyCode.Mouse0);
                break;
            case "wait":
                seconds = Number(1);
                break;
            case "map":
                for (int row = 0; row < 20; row++)
                {
                    Console.WriteLine(string.Concat(Enumerable.Range(0, 20).Select(column => MapGenerator.intMap[column, row] == 1 ? '#' : '.')));
                }
                break;
        }
        for (int frame = Math.Max(1, (int)Math.Round(seconds / FrameTime)); frame > 0; frame--)
        {
            Engine.Frame(FrameTime);
        }
    }

    static void Menu()
    {
        GameObject start = new GameObject("Start");
        Add<StartButton>(start, ("button", start.AddComponent<Button>()));
    }

    static void SampleScene()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        TMP_Text[] hud = { Text("Leben"), Text("Level"), Text("XP"), Text("Gold"), Text("Tower") };
        GameObject levelManager = new GameObject("LevelManager");
        LevelManager levels = levelManager.AddComponent<LevelManager>();
        GameObject entityManager = new GameObject("EntityManager");
        EntityManager entities = entityManager.AddComponent<EntityManager>();
        entities.levelManagerObject = levelManager;
        new GameObject("InputManager").AddComponent<InputManager>().entityManager = entities;

        GameObject towerTile = Prefab("TowerTile", 5);
        towerTile.AddComponent<TowerTile>();
        Add<MapGenerator>(new GameObject("MapGenerator"), ("pathTile", Prefab("PathTile", 5)), ("towerTile", towerTile));

        GameObject healthBar = Bar("HealthBar", "Green");
        GameObject Enemy<T>(string name) where T : NormalEnemy, new()
        {
            GameObject enemy = Prefab(name, 3);
            enemy.AddComponent<T>().healthBar = healthBar;
            return enemy;
        }
        EnemySpawner spawner = new GameObject("EnemySpawner").AddComponent<EnemySpawner>();
        spawner.enemyPrefab = new List<GameObject> { Enemy<FlyingEnemy>("FlyingEnemy"), Enemy<NormalEnemy>("NormalEnemy") };
        spawner.spawnPoint = new GameObject("SpawnPoint");
        spawner.entityManagerGameObject = entityManager;

        GameObject manaBar = Bar("ManaBar", "Blue");
        GameObject projectile = Engine.Prefab("Projectile");
        projectile.AddComponent<Projectile>();
        ButtonPreset Tower<T>(string name, int cost, params (string, object)[] fields) where T : BasicTower, new()
        {
            GameObject tower = Engine.Prefab(name);
            T t = Add<T>(tower, fields);
            t.line = tower.AddComponent<LineRenderer>();
            t.manaBar = manaBar;
            t.projectile = projectile;
            return new ButtonPreset { Name = name, Cost = cost, Tower = tower };
        }
        ButtonPreset[] presets =
        {
            Tower<ArcherTower>("ArcherTower", 2),
            Tower<HunterTower>("HunterTower", 3, ("crowfeetPrefab", Prefab("Crowfeet", 5))),
            Tower<LongbowTower>("LongbowTower", 2, ("aoeArrowsPrefab", Prefab("AoeArrow", 15))),
            Tower<MageTower>("MageTower", 4, ("aoeFirePrefab", Prefab("FireAOE", 15))),
            Tower<CrossbowTower>("CrossbowTower", 3),
            Tower<MeleeTower>("MeleeTower", 1),
        };
        ShopButton[] shop = Enumerable.Range(0, 5).Select(i =>
        {
            GameObject button = new GameObject("Shop" + i);
            return Add<ShopButton>(button, ("button", button.AddComponent<Button>()), ("nameText", Text("Shop" + i + "Name")),
                ("costText", Text("Shop" + i + "Cost")), ("levelManager", levelManager));
        }).ToArray();
        Add<TowerShop>(new GameObject("TowerShop"), ("buttons", shop), ("presets", presets));

        InventoryButton[] slots = Enumerable.Range(0, 7).Select(i =>
        {
            GameObject slot = new GameObject("Slot" + i);
            return Add<InventoryButton>(slot, ("button", slot.AddComponent<Button>()), ("text", Text("Slot" + i + "Text")),
                ("entityManager", entities), ("levelManager", levels));
        }).ToArray();
        InventoryUI inventory = Add<InventoryUI>(new GameObject("InventoryUI"), ("buttons", slots));

        // The player comes last, so that its HUD shows what the frame's input did.
        levels.playerGameObj = new GameObject("Player");
        BasePlayer basePlayer = Add<BasePlayer>(levels.playerGameObj, ("invUI", inventory));
        (basePlayer.lifeText, basePlayer.levelText, basePlayer.xpText, basePlayer.goldText, basePlayer.towerText) = (hud[0], hud[1], hud[2], hud[3], hud[4]);
    }

    // Sets the fields that the Unity editor would, private [SerializeField] ones too.
    static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component, new()
    {
        T component = gameObject.AddComponent<T>();
        foreach ((string field, object value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }

    static TMP_Text Text(string name)
    {
        return new GameObject(name).AddComponent<TMP_Text>();
    }

    static GameObject Prefab(string name, float radius)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<Collider2D>().radius = radius;
        return prefab;
    }

    static GameObject Bar(string name, string fill)
    {
        GameObject bar = Engine.Prefab(name);
        bar.AddComponent<Canvas>();
        GameObject child = new GameObject(fill);
        child.AddComponent<Image>();
        child.transform.parent = bar.transform;
        return bar;
    }
}
