/*
 * Checks how road pieces are laid out and filled, by calling RoadManager.SetNextRoad or firing the
 * loader trigger and then reading the scene back. Placed counts only pieces below y 1000, because
 * a freed piece sits higher, as the start land does at y 2000. Items lists the names of the active
 * children under a road's point objects, which shows what a piece was filled with. Every test
 * starts from the scene GameTest loads with seed 7, so the asserted names and positions are those
 * of that start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadTests : GameTest
{
    /// <summary>
    /// Looked up by name on each use, so it always follows the scene loaded by the latest Restart.
    /// </summary>
    static RoadManager Roads { get { return GameObject.Find("RoadManager").GetComponent<RoadManager>(); } }

    static List<RoadSetting> Placed()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(RoadSetting)).Cast<RoadSetting>()
            .Where(r => r.transform.position.y < 1000).ToList();
    }

    static string[] Items(GameObject[] points)
    {
        // Inactive children are left out, so an empty array means nothing is shown at those
        // points.
        return points.SelectMany(p => p.transform.Cast<Transform>()).Where(t => t.gameObject.active).Select(t => t.name).ToArray();
    }

    [Fact]
    public void FirstStartShowsTheDefaultCoinsAndTheMenu()
    {
        // 1000 is the coin count on a first start, because the GameTest constructor clears
        // PlayerPrefs.
        Assert.Equal("1000", Text("CoinText"));
        Assert.True(Shown("StartGUI"));
        Assert.False(Shown("PlayingGUI") || Shown("RoleGUI") || Shown("StoreGUI") || Shown("SettingGUI"));
        Do("click Button_Score");
        foreach (string record in new[] { "BestScore", "MostCoins", "FarthestDistance", "TotalCoins", "TotalDistance", "TotalLap" })
            Assert.Equal("0", Text(record));
    }

    [Fact]
    public void PiecesJoinByThePreviousDirectionAtMostThreeStayAndFreedOnesAreReused()
    {
        // The seeded start has a forward piece at z 88, just past the start land at the origin.
        RoadSetting first = Placed().Single(r => r.name == "Road_Forward_88");
        Assert.Equal(new Vector3(0, 0, 88), first.transform.position);
        Assert.Equal(Vector3.zero, GameObject.Find("Land_Start_88").transform.position);

        // Two more pieces are laid, forward and then left, 88 apart: 88, 176, 264. Three pieces
        // now stay on the road, and the start land is moved off it.
        Roads.SetNextRoad(0);
        Roads.SetNextRoad(0);
        RoadSetting left = Placed().Single(r => r.name == "Road_Left_88");
        Assert.Equal(new Vector3(0, 0, 264), left.transform.position);
        Assert.Equal(3, Placed().Count);
        Assert.Equal(2000, GameObject.Find("Land_Start_88").transform.position.y);

        // The piece after a left turn joins on the left, turned 270 degrees.
        Roads.SetNextRoad(0);
        // The piece after the turn is the only one left of x -1. It lies 88 to the left of the
        // turn, at z 264.
        RoadSetting afterLeft = Placed().Single(r => r.transform.position.x < -1);
        Assert.Equal(new Vector3(-88, 0, 264), afterLeft.transform.position);
        Assert.Equal(270, afterLeft.transform.rotation.eulerAngles.y, 3);
        // Laying a fourth piece frees the first, so no more than three stay placed.
        Assert.False(first.IsUsing);

        // Two more pieces put the freed first piece back in use instead of a new one, and the
        // count stays at three.
        Roads.SetNextRoad(0);
        Roads.SetNextRoad(0);
        Assert.True(first.IsUsing);
        Assert.Contains(first, Placed());
        Assert.Equal(3, Placed().Count);
    }

    [Fact]
    public void PiecesAreFilledByTheirType()
    {
        // Type 5 gets coins at its bonus points and nothing at its avoid points. Type 1 gets the
        // reverse, using only two obstacle prefabs.
        Roads.SetNextRoad(5);
        Road tokens = Placed().Last().GetComponent<Road>();
        Assert.Contains("XGold(Clone)", Items(tokens.BounsAllPoints));
        Assert.Empty(Items(tokens.AvoidAllPoints));

        Roads.SetNextRoad(1);
        Road dogs = Placed().Single(r => r.transform.position.z > 250).GetComponent<Road>();
        string[] avoid = Items(dogs.AvoidAllPoints);
        Assert.NotEmpty(avoid);
        Assert.All(avoid, name => Assert.True(name == "Dog(Clone)" || name == "TeddyPanda(Clone)", name));
        Assert.Empty(Items(dogs.BounsAllPoints));
    }

    [Fact]
    public void TheLoaderTriggerLaysTheNextPieceByItsCycle()
    {
        RoadLoaderTrigger loader = (RoadLoaderTrigger)UnityEngine.Object.FindObjectsOfType(typeof(RoadLoaderTrigger))[0];
        Collider body = Game.AllCharacter[0].GetComponent<Collider>();
        // The count runs in a cycle. 23 lays a coin piece and becomes 24, while 25 wraps round to
        // 1.
        Game.BarrierCount = 23;
        loader.SendMessage("OnTriggerEnter", body);
        Assert.Equal(24, Game.BarrierCount);
        Assert.Contains("XGold(Clone)", Items(Placed().Last().GetComponent<Road>().BounsAllPoints));

        Game.BarrierCount = 25;
        loader.SendMessage("OnTriggerEnter", body);
        Assert.Equal(1, Game.BarrierCount);
        Assert.Equal(3, Placed().Count);
    }

    [Fact]
    public void PickupsAreLaidOnRoadsOnlyOnceBought()
    {
        // With no magnet level saved, twelve laid pieces never contain a PropMagnet. Once level 1
        // is saved, later pieces do, so the level is read when each piece is laid.
        for (int i = 0; i < 6; i++) Roads.SetNextRoad(0);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(PropMagnet)));
        PlayerPrefsX.SetIntArray("PropMagnet", new int[] { 1 });
        for (int i = 0; i < 6; i++) Roads.SetNextRoad(0);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(PropMagnet)));
    }

    [Fact]
    public void PropBarrierCoinsMapsKindsToTheirPrefabs()
    {
        PropBarrierCoins lookup = GameObject.Find("PropBarrierCoins").GetComponent<PropBarrierCoins>();
        // Each kind maps to one prefab field. Barrier_Teddy and PropType.ALL have no prefab and
        // return null.
        Assert.Same(lookup.Prefab_Wupo, lookup.GetBarrierItem(BarrierNames.Barrier_Granny));
        Assert.Same(lookup.Prefab_Polices, lookup.GetBarrierItem(BarrierNames.Barrier_Police));
        Assert.Same(lookup.Prefab_Barrier, lookup.GetBarrierItem(BarrierNames.Barrier_Sort));
        Assert.Null(lookup.GetBarrierItem(BarrierNames.Barrier_Teddy));
        Assert.Same(lookup.Prefab_Rockect, lookup.GetPropItem(PropType.火箭));
        Assert.Same(lookup.Prefab_Time, lookup.GetPropItem(PropType.沙漏));
        Assert.Null(lookup.GetPropItem(PropType.ALL));
    }
}
