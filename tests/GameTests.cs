using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Each test plays the example's scenes with its commands, as a player would.
public class GameTests
{
    static readonly Vector3 Far = new Vector3(-1000, -1000);
    readonly BasePlayer player;
    readonly EntityManager entities;

    public GameTests()
    {
        Game.Start();
        Game.Run("wait 2");
        Game.Run("press Start");
        Game.Run("wait 0");
        player = Find<BasePlayer>("Player");
        entities = Find<EntityManager>("EntityManager");
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string[] Hud() => new[] { "Leben", "Level", "XP", "Gold", "Tower" }.Select(n => Find<TMP_Text>(n).text).ToArray();
    static string Slot(int i) => Find<TMP_Text>("Slot" + i + "Text").text;
    static NormalEnemy[] Enemies() => Object.FindObjectsOfType<NormalEnemy>();
    static Vector3[] FreeTiles() => Object.FindObjectsOfType<TowerTile>().Where(t => !t.hasTower()).Select(t => t.transform.position).ToArray();
    static Vector3 TileBeside(int pathIndex) => FreeTiles().MinBy(p => Vector3.Distance(p, MapGenerator.pathTiles[pathIndex].transform.position));
    static void Click(Vector3 p) => Game.Run($"click {p.x} {p.y}");

    static T Tower<T>(Vector3 position) where T : BasicTower
    {
        GameObject prefab = Find<TowerShop>("TowerShop").presets.First(p => p.Tower.GetComponent<T>() != null).Tower;
        T tower = Object.Instantiate(prefab, position, Quaternion.identity).GetComponent<T>();
        Game.Run("wait 0");
        return tower;
    }

    static NormalEnemy Spawn(int prefab, Vector3 position)
    {
        GameObject enemy = Object.Instantiate(Find<EnemySpawner>("EnemySpawner").enemyPrefab[prefab], position, Quaternion.identity);
        Game.Run("wait 0");
        return enemy.GetComponent<NormalEnemy>();
    }

    // A tower far from the path, with an enemy at an offset from it, one frame after its mana is full.
    static (T tower, NormalEnemy enemy) Charged<T>(Vector3 offset) where T : BasicTower
    {
        T tower = Tower<T>(Far);
        NormalEnemy enemy = Spawn(1, Far + offset);
        tower.mana = tower.maxMana;
        Game.Run("wait 0");
        return (tower, enemy);
    }

    [Fact]
    public void StartLoadsTheGame()
    {
        Assert.Null(GameObject.Find("Start"));
        Assert.NotNull(GameObject.Find("EnemySpawner"));
        Assert.Equal("Cost: 1", Find<TMP_Text>("Shop4Cost").text);
        Assert.NotNull(GameObject.Find("Slot6"));
    }

    [Fact]
    public void MapLaysAPathFromTopToBottom()
    {
        // Each load draws a new random path.
        for (int load = 0; load < 10; load++)
        {
            SceneManager.LoadScene("SampleScene");
            Game.Run("wait 0");
            Collider2D[] tiles = Object.FindObjectsOfType<Collider2D>().Where(c => c.name.EndsWith("Tile(Clone)")).ToArray();
            Assert.Equal(400, tiles.Length);
            foreach (Collider2D tile in tiles)
            {
                Vector3 p = tile.transform.position;
                Assert.Equal(MapGenerator.intMap[(int)p.x / 10, (190 - (int)p.y) / 10] == 1 ? "PathTile(Clone)" : "TowerTile(Clone)", tile.name);
            }
            List<GameObject> path = MapGenerator.pathTiles;
            Assert.Equal(path.Count, tiles.Count(t => t.name == "PathTile(Clone)"));
            Assert.Equal(1, Enumerable.Range(0, 20).Count(i => MapGenerator.intMap[i, 0] == 1));
            Assert.Equal((190f, 0f), (path[0].transform.position.y, path[^1].transform.position.y));
            for (int i = 1; i < path.Count; i++)
            {
                Assert.Equal(10, Vector3.Distance(path[i - 1].transform.position, path[i].transform.position));
            }
        }
    }

    [Fact]
    public void WavesLeaveTheEntryEveryFiveSeconds()
    {
        Assert.Equal(190, Assert.Single(Enemies()).transform.position.y);
        Game.Run("wait 4.9");
        Assert.Single(Enemies());
        Game.Run("wait 0.2");
        Assert.Equal(2, Enemies().Length);
    }

    [Fact]
    public void PassingEnemyHurtsThePlayer()
    {
        NormalEnemy enemy = Enemies()[0];
        enemy.waypointindex = MapGenerator.pathTiles.Count - 1;
        enemy.transform.position = MapGenerator.pathTiles[^1].transform.position;
        Game.Run("wait 0.1");
        Assert.True(enemy == null);
        Assert.Equal(90, player.health);
    }

    [Fact]
    public void HudFollowsThePlayer()
    {
        Assert.Equal(new[] { "Leben: 100", "Level: 1", "XP: 0 / 10", "Gold: 2", "Tower: 0 / 4" }, Hud());
        player.health = 70;
        player.gold = 9;
        Game.Run("wait 0");
        Assert.Equal(new[] { "Leben: 70", "Level: 1", "XP: 0 / 10", "Gold: 9", "Tower: 0 / 4" }, Hud());
    }

    [Fact]
    public void BuyAndSell()
    {
        Game.Run("press Shop2");
        Assert.Equal(0, player.gold);
        Assert.Equal("LongbowTower", Slot(0));
        Game.Run("press Slot0");
        Game.Run("hover Slot0");
        Game.Run("key E");
        Assert.Equal(2, player.gold);
        Assert.Equal("", Slot(0));
        // The sold slot is no longer selected, so a click on a tile places nothing.
        var output = new StringWriter();
        Console.SetOut(output);
        Click(FreeTiles()[0]);
        Assert.Empty(entities.towers);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void PlaceATowerFromTheInventory()
    {
        Vector3 tile = TileBeside(5);
        Game.Run("press Shop0");
        Game.Run("press Slot0");
        Click(tile);
        Assert.Equal(new Vector3(tile.x, tile.y, -1), Assert.Single(entities.towers).transform.position);
        Assert.Equal("Tower: 1 / 4", Hud()[4]);
        Assert.Equal("", Slot(0));
    }

    [Fact]
    public void RangedTowerShootsAnEnemy()
    {
        Tower<ArcherTower>(MapGenerator.pathTiles[0].transform.position + new Vector3(20, 0));
        NormalEnemy enemy = Enemies()[0];
        Game.Run("wait 0.5");
        Assert.Equal(95, enemy.health);
        Assert.Equal(0.95f, enemy.ownHealthBar.transform.Find("Green").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void KillGivesExperienceGoldAndALevel()
    {
        // Two lethal hits in one frame kill once.
        Enemies()[0].TakeDamage(200, DamageType.True);
        Enemies()[0].TakeDamage(200, DamageType.True);
        Game.Run("wait 0");
        Assert.Equal(new[] { "Leben: 100", "Level: 2", "XP: 0 / 25", "Gold: 12", "Tower: 0 / 5" }, Hud());
        // Level 10 is the last.
        (player.level, player.experience, player.levelUpThreshold) = (9, 290, 300);
        Spawn(1, Far).TakeDamage(200, DamageType.True);
        player.GainExperience(300);
        Game.Run("wait 0");
        Assert.Equal(new[] { "Leben: 100", "Level: 10", "XP: 300 / 300", "Gold: 22", "Tower: 0 / 10" }, Hud());
    }

    [Fact]
    public void ArcherBuffLastsFiveSeconds()
    {
        (ArcherTower archer, _) = Charged<ArcherTower>(new Vector3(500, 0));
        Game.Run("wait 4.9");
        Assert.Equal((15, 0.9f), (archer.damage, archer.attackCooldown));
        Game.Run("wait 0.2");
        Assert.Equal((10, 1f), (archer.damage, archer.attackCooldown));
    }

    [Fact]
    public void CrossbowsNextHitDoesThirty()
    {
        (CrossbowTower crossbow, NormalEnemy enemy) = Charged<CrossbowTower>(new Vector3(500, 0));
        crossbow.DealDamage(enemy);
        Assert.Equal(75, enemy.health);
        crossbow.DealDamage(enemy);
        Assert.Equal(60, enemy.health);
    }

    [Fact]
    public void HuntersCrowfeetHurtAnEnemyOnThePath()
    {
        HunterTower hunter = Tower<HunterTower>(TileBeside(MapGenerator.pathTiles.Count - 1));
        hunter.mana = hunter.maxMana;
        Game.Run("wait 0");
        GameObject crowfeet = GameObject.Find("Crowfeet(Clone)");
        Assert.Contains(MapGenerator.pathTiles, t => t.transform.position == crowfeet.transform.position + new Vector3(0, 0.5f)
            && Vector3.Distance(t.transform.position, hunter.transform.position) <= 55);
        NormalEnemy enemy = Spawn(1, crowfeet.transform.position);
        Assert.Equal(85, enemy.health);
        Assert.True(crowfeet == null);
    }

    [Fact]
    public void LongbowsArrowRainLastsOneSecond()
    {
        (_, NormalEnemy enemy) = Charged<LongbowTower>(new Vector3(20, 0));
        GameObject arrows = GameObject.Find("AoeArrow(Clone)");
        Assert.True(Vector3.Distance(arrows.transform.position, enemy.transform.position) < 1);
        // The rain hits once each half second, as the fire does.
        Game.Run("wait 0.1");
        Assert.Equal(65, enemy.health);
        Game.Run("wait 0.8");
        Assert.False(arrows == null);
        Game.Run("wait 0.2");
        Assert.True(arrows == null);
    }

    [Fact]
    public void MagesFireBurnsEveryHalfSecondForFiveSeconds()
    {
        (MageTower mage, _) = Charged<MageTower>(new Vector3(20, 0));
        mage.range = 0;
        GameObject fire = GameObject.Find("FireAOE(Clone)");
        Game.Run("wait 0.5");
        NormalEnemy enemy = Spawn(1, fire.transform.position);
        Assert.Equal(97, enemy.health);
        Game.Run("wait 0.4");
        Assert.Equal(97, enemy.health);
        Game.Run("wait 0.2");
        Assert.Equal(94, enemy.health);
        Game.Run("wait 4.1");
        Assert.True(fire == null);
    }

    [Fact]
    public void MeleeHitsGroundEnemiesOnlyAndSpendsItsMana()
    {
        MeleeTower melee = Tower<MeleeTower>(Far);
        NormalEnemy flying = Spawn(0, Far);
        Game.Run("wait 0.5");
        Assert.Equal(100, flying.health);
        NormalEnemy enemy = Spawn(1, Far);
        Assert.Equal(95, enemy.health);
        melee.mana = melee.maxMana;
        Game.Run("wait 0");
        Assert.Equal(0, melee.mana);
    }

    [Fact]
    public void DamageLessArmorOrResistNeverBelowZero()
    {
        NormalEnemy enemy = Enemies()[0];
        enemy.magicResist = 8;
        foreach ((int damage, DamageType type, int health) in new[] { (20, DamageType.Physical, 85), (20, DamageType.Magical, 73), (20, DamageType.True, 53), (3, DamageType.Physical, 53) })
        {
            enemy.TakeDamage(damage, type);
            Assert.Equal(health, enemy.health);
        }
    }

    [Fact]
    public void ShopAndInventoryRefusals()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Game.Run("press Shop3");
        Assert.Contains("Not enough Gold", output.ToString());
        Assert.Equal((2, ""), (player.gold, Slot(0)));
        Game.Run("hover Slot0");
        Game.Run("key E");
        Assert.Equal(2, player.gold);
        player.gold = 100;
        for (int i = 0; i < 8; i++)
        {
            Game.Run("press Shop4");
        }
        Assert.Equal(93, player.gold);
        Assert.Equal(Enumerable.Repeat("MeleeTower", 7), Enumerable.Range(0, 7).Select(Slot));
        Game.Run("hover Shop0");
        Game.Run("key E");
        Assert.Equal(93, player.gold);
        // A sold tower frees its place in the inventory.
        Game.Run("hover Slot3");
        Game.Run("key E");
        Game.Run("press Shop4");
        Assert.Equal((93, "MeleeTower"), (player.gold, Slot(3)));
    }

    [Fact]
    public void PlacementRefusals()
    {
        player.gold = 100;
        Vector3[] tiles = FreeTiles()[..5];
        Click(tiles[0]);
        for (int i = 0; i < 5; i++)
        {
            Game.Run("press Shop4");
        }
        Game.Run("press Slot0");
        Click(new Vector3(-100, -100));
        Click(MapGenerator.pathTiles[3].transform.position);
        Assert.Empty(entities.towers);
        Click(tiles[0]);
        Game.Run("press Slot1");
        Click(tiles[0]);
        Assert.Single(entities.towers);
        for (int i = 1; i < 5; i++)
        {
            Game.Run("press Slot" + i);
            Click(tiles[i]);
        }
        Assert.Equal(4, entities.towers.Count);
        Assert.Equal("MeleeTower", Slot(4));
    }
}
