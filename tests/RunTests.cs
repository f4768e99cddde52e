/*
 * Plays whole runs and checks what happens in them. Each test presses Play, usually moves the
 * player to an empty stretch, places items ahead with Ahead or Place, waits in game seconds, and
 * then checks lives, lane, position, score, pickups and saved records. The wait lengths bracket
 * the timings the game is expected to have, such as a speed of 11 meters per second, so a wait
 * either falls just inside or just after an effect. LeftTurn lays two pieces and returns the left
 * turn at z 264, giving a known corner to run at. Z is the player's current z.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    static float Z { get { return Game.Player.transform.position.z; } }

    /// <summary>
    /// The first SetNextRoad lays a forward piece and the second lays the turn. The turn is then
    /// found by name among the pieces still on the road.
    /// </summary>
    static RoadSetting LeftTurn()
    {
        RoadManager roads = GameObject.Find("RoadManager").GetComponent<RoadManager>();
        roads.SetNextRoad(0);
        roads.SetNextRoad(0);
        return UnityEngine.Object.FindObjectsOfType(typeof(RoadSetting)).Cast<RoadSetting>()
            .Single(r => r.name == "Road_Left_88" && r.transform.position.y < 1000);
    }

    [Fact]
    public void PlaySpawnsTheSavedCharacterWithThreeLivesOnLapOneAndTheCameraFollows()
    {
        // Uncle is saved as bought and index 2 as selected, so Play spawns the Uncle.
        PlayerPrefsX.SetIntArray("RoleUncle", new int[] { 1 });
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID, new int[] { 2 });
        Do("click Button_PlayGame");
        Assert.True(Shown("PlayingGUI"));
        Assert.False(Shown("StartGUI"));
        // The pause button is on screen during the countdown but refuses clicks. Program.Run is
        // called directly because Do would fail on the non-empty reply.
        Assert.Contains("does not take clicks", Program.Run("click Button_Pause"));
        Do("wait 3.1");
        Assert.Equal(CharacterTypes.Uncle, Player.CharacterType);
        Assert.Equal("Player", Game.Player.name);
        Assert.Equal(3, Game.PlayerVarManager.Life);
        Assert.Equal(1, Game.PlayerVarManager.Lap);
        Assert.Same(Game.Player.transform, Camera.main.GetComponent<SmoothFollow>().target);
        // After two more seconds the camera has settled 5 to 9 behind the player and 2 to 4 above.
        Do("wait 2");
        Vector3 behind = Game.Player.transform.position - Camera.main.transform.position;
        Assert.InRange(behind.z, 5, 9);
        Assert.InRange(-behind.y, 2, 4);
    }

    [Fact]
    public void ALockedSavedCharacterFallsBackToTheBoy()
    {
        // Index 3 is selected but was never bought, so the boy is spawned in its place.
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID, new int[] { 3 });
        Play();
        Assert.Equal(CharacterTypes.Boy, Player.CharacterType);
    }

    [Fact]
    public void TheRunnerRunsAndTheSwipesChangeLaneJumpAndGlide()
    {
        Play();
        // One second adds 11 meters and 110 points, which is 10 points per meter.
        float meters = Player.CurrentMeters, score = Player.CurrentScores;
        Do("wait 1");
        Assert.Equal(11, Player.CurrentMeters - meters, 0);
        Assert.Equal(110, Player.CurrentScores - score, 0);
        Assert.Equal(((int)Player.CurrentScores).ToString(), Text("ScoreText"));

        // Lanes are 1 apart in x. The sequence left, left, right, right goes from lane 0 to -1,
        // stays at -1, then goes to 0 and 1. This shows that a swipe past the outer lane is
        // dropped.
        Do("swipe left", "wait 0.3");
        Assert.Equal(-1, Game.Player.transform.position.x, 3);
        Do("swipe left", "swipe right", "swipe right", "wait 0.3");
        Assert.Equal(1, Player.Lane);
        Assert.Equal(1, Game.Player.transform.position.x, 3);

        // The jump is near height 1 at 0.3 seconds and has landed by 0.8. The camera's isJump flag
        // follows it up and down.
        Do("swipe up", "wait 0.3");
        Assert.InRange(Game.Player.transform.position.y, 0.8f, 1.2f);
        Assert.True(Camera.main.GetComponent<SmoothFollow>().isJump);
        Do("wait 0.5");
        Assert.Equal(0, Game.Player.transform.position.y);
        Assert.False(Camera.main.GetComponent<SmoothFollow>().isJump);

        // A glide halves the collider height from 1.5 to 0.75 and shows the glide smoke, and both
        // are back to normal within 0.9 seconds.
        BoxCollider body = Game.Player.GetComponent<BoxCollider>();
        Do("swipe down");
        Assert.Equal(0.75f, body.size.y);
        Assert.True(Player.PlayerEffect.GlideSmook.active);
        Do("wait 0.9");
        Assert.Equal(1.5f, body.size.y);
        Assert.False(Player.PlayerEffect.GlideSmook.active);
    }

    [Fact]
    public void AJumpClearsTheBoardsAndAGlidePassesUnderTheCars()
    {
        Play();
        ToEmptyStretch();
        // The board is jumped and the first car is glided under, so no life is lost. The same car
        // met without a glide costs one life.
        Ahead(Game.ItemLeftBarrier, 0, 3);
        Do("swipe up", "wait 1");
        Ahead(Game.ItemCars, 0, 3);
        Do("swipe down", "wait 1");
        Assert.Equal(3, Game.PlayerVarManager.Life);
        Ahead(Game.ItemCars, 0, 3);
        Do("wait 1");
        Assert.Equal(2, Game.PlayerVarManager.Life);
    }

    [Fact]
    public void ASwipeOnATurningPieceTurnsAtTheCornerOntoTheNextPiece()
    {
        Play();
        // The player starts 8 units short of the turn's position and swipes left early. The turn
        // waits for the corner, so afterwards the player faces -x with z equal to the corner's.
        // Running on reaches the next piece's exit, which raises the lap to 2.
        Transform corner = LeftTurn().transform;
        Game.Player.transform.position = corner.position - corner.forward * 8;
        Do("wait 0.1", "swipe left", "wait 1");
        Assert.Equal(-1, Game.Player.transform.forward.x, 3);
        Assert.Equal(corner.position.z, Game.Player.transform.position.z, 3);
        Assert.InRange(Game.Player.transform.position.x, -6, -3);
        Do("wait 3.5");
        Assert.Equal(2, Game.PlayerVarManager.Lap);
        Assert.Equal(3, Game.PlayerVarManager.Life);
    }

    [Fact]
    public void WithoutATurnTheWallCostsALifeAndTheRunStopsAtThePiecesEnd()
    {
        Play();
        // The player starts 4 units short with no swipe and hits the wall, losing one life. Four
        // seconds later it is at rest 44 past the turn's position, half the 88 between pieces. A
        // left swipe still turns it after that.
        Transform corner = LeftTurn().transform;
        Game.Player.transform.position = corner.position - corner.forward * 4;
        Do("wait 2.5");
        Assert.Equal(2, Game.PlayerVarManager.Life);
        Do("wait 4");
        Assert.Equal(corner.position.z + 44, Z, 3);
        Do("swipe left", "wait 1");
        Assert.Equal(-1, Game.Player.transform.forward.x, 3);
    }

    [Fact]
    public void TheSwipeDistanceNeededShrinksAsTheSensitivityGrows()
    {
        Play();
        // Each RaiseFingerDown starts a new touch. The same 100-pixel move changes lane at
        // sensitivity 1.5 but not at 0.5. The upward move later in that touch adds no jump, since
        // y stays 0.
        Vector2 centre = new Vector2(400, 240), moved = new Vector2(500, 240);
        GlobalVariables.SensitivityValue = 0.5f;
        FingerGestures.RaiseFingerDown(0, centre);
        FingerGestures.RaiseFingerMove(0, moved);
        Do("wait 0.1");
        Assert.Equal(0, Player.Lane);
        GlobalVariables.SensitivityValue = 1.5f;
        FingerGestures.RaiseFingerDown(0, centre);
        FingerGestures.RaiseFingerMove(0, moved);
        FingerGestures.RaiseFingerMove(0, new Vector2(400, 340));
        Do("wait 0.1");
        Assert.Equal(1, Player.Lane);
        Assert.Equal(0, Game.Player.transform.position.y);
    }

    [Fact]
    public void ACoinAddsToTheRunAndTheMagnetTakesNearCoins()
    {
        Play();
        ToEmptyStretch();
        // The five-coin line placed 2 ahead is collected within 1.3 seconds, and each coin is
        // deactivated.
        GameObject line = Place(Game.ItemLineCoinsList[0], 0, 2);
        Do("wait 1.3");
        Assert.Equal(5, Player.CurrentCoins);
        Assert.Equal("5", Text("GoldText"));
        Assert.All(line.transform.Cast<Transform>(), coin => Assert.False(coin.gameObject.active));

        // Gold in lane 3 is out of reach, so the count stays 5. With magnet level 1 saved, the
        // magnet then pulls in a whole line in lane 3, making 10.
        Ahead(Game.ItemLineGold, 3, 2);
        Do("wait 1.3");
        Assert.Equal(5, Player.CurrentCoins);
        PlayerPrefsX.SetIntArray("PropMagnet", new int[] { 1 });
        Ahead(Game.ItemMagnet, 0, 1);
        Place(Game.ItemLineCoinsList[1], 3, 3);
        Do("wait 1.3");
        Assert.Equal(10, Player.CurrentCoins);
    }

    [Fact]
    public void ABarrierCostsALifeThenControlComesBack()
    {
        Play();
        ToEmptyStretch();
        // The dog hits within 0.3 seconds and stops the player. It is still stopped at 0.9 seconds
        // and running again by 1.4.
        Ahead(Game.ItemDog, 0, 1.5f);
        Do("wait 0.3");
        Assert.Equal(2, Game.PlayerVarManager.Life);
        Assert.False(Player.IsAlive());
        float z = Z;
        Do("wait 0.6");
        Assert.Equal(z, Z);
        Do("wait 0.5");
        Assert.True(Player.IsAlive());
        Assert.True(Z > z);
    }

    [Fact]
    public void ProtectionAndTheRocketLetBarriersPass()
    {
        // Both props are saved at level 1. Protection lets the dog pass and is still on at 8.8
        // seconds but gone by 9.3. The rocket then lets a dog pass as well.
        PlayerPrefsX.SetIntArray("PropProtect", new int[] { 1 });
        PlayerPrefsX.SetIntArray("PropRocket", new int[] { 1 });
        Play();
        ToEmptyStretch();
        Ahead(Game.ItemProtection, 0, 1);
        Ahead(Game.ItemDog, 0, 4);
        Do("wait 0.6");
        Assert.Equal(3, Game.PlayerVarManager.Life);
        Do("wait 8.2");
        Assert.True(Player.PlayerEffect.PropProtect.active);
        Do("wait 0.5");
        Assert.False(Player.PlayerEffect.PropProtect.active);
        Ahead(Game.ItemRocket, 0, 1);
        Ahead(Game.ItemDog, 0, 4);
        Do("wait 0.6");
        Assert.Equal(3, Game.PlayerVarManager.Life);
        Assert.True(Player.PlayerEffect.PropRocket.enabled);
        Assert.False(Player.PlayerEffect.PropProtect.active);
    }

    [Fact]
    public void TheThirdHitShowsTheResultsSavesTheRecordsAndAddsTheCoins()
    {
        // The gold line gives 5 coins. Three dog hits 1.2 seconds apart use up all lives. The
        // playing screen stays briefly, and a second later the results show, the records are saved
        // and the 5 coins are added to the 1000, making 1005.
        Play();
        ToEmptyStretch();
        Ahead(Game.ItemLineGold, 0, 2);
        Do("wait 1.3");
        for (int hit = 0; hit < 3; hit++)
        {
            Ahead(Game.ItemDog, 0, 1);
            Do("wait 1.2");
        }
        Assert.Equal(0, Game.PlayerVarManager.Life);
        Assert.False(Player.IsAlive());
        Assert.True(Shown("PlayingGUI"));
        Do("wait 1");
        Assert.True(Shown("RoleGUI"));
        Assert.False(Shown("PlayingGUI"));
        int score = (int)Player.CurrentScores, meters = (int)Player.CurrentMeters;
        Assert.Equal(new[] { score.ToString(), meters.ToString(), "5", "1" },
            new[] { Text("ResultScore"), Text("ResultDistance"), Text("ResultCoins"), Text("ResultLap") });
        Assert.Equal(score, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerBestScore)[0]);
        Assert.Equal(meters, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerFarthestDistance)[0]);
        Assert.Equal(5, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerMostCoins)[0]);
        Assert.Equal(5, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalCoins)[0]);
        Assert.Equal(1, PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalLap)[0]);
        Assert.Equal(1005, Game.GetPlayerTotalCoin());
        Assert.Equal("1005", Gui.CoinText.text);
    }

    [Fact]
    public void EachPickupLastsItsShopLevelsTime()
    {
        // The time funnel slows the run to 5.5 meters per second, and by about 5.5 seconds the
        // speed is back to 11. The magnet is still on at 6.5 seconds and off by 11. The level-2
        // rocket runs at 16.5 meters per second, is on at 7.3 seconds and off by 8.3.
        PlayerPrefsX.SetIntArray("PropMagnet", new int[] { 1 });
        PlayerPrefsX.SetIntArray("PropRocket", new int[] { 2 });
        PlayerPrefsX.SetIntArray("PropTimeFunnel", new int[] { 1 });
        Play();
        ToEmptyStretch();
        Ahead(Game.ItemTimeFunnel, 0, 1);
        Ahead(Game.ItemMagnet, 0, 3);
        Do("wait 0.5");
        float meters = Player.CurrentMeters;
        Do("wait 1");
        Assert.Equal(5.5f, Player.CurrentMeters - meters, 1);
        Do("wait 4");
        meters = Player.CurrentMeters;
        Do("wait 1");
        Assert.Equal(11, Player.CurrentMeters - meters, 1);
        Assert.True(Player.PlayerEffect.PropMagnet.active);
        Do("wait 4.5");
        Assert.False(Player.PlayerEffect.PropMagnet.active);

        Ahead(Game.ItemRocket, 0, 1);
        Do("wait 0.3");
        meters = Player.CurrentMeters;
        Do("wait 1");
        Assert.Equal(16.5f, Player.CurrentMeters - meters, 1);
        Do("wait 6");
        Assert.True(Player.PlayerEffect.PropRocket.enabled);
        Do("wait 1");
        Assert.False(Player.PlayerEffect.PropRocket.enabled);
    }

    [Fact]
    public void TheExitTriggerRaisesTheLapAndShowsItForOneSecond()
    {
        Play();
        // The exit trigger is fired by hand after one frame. The lap is 2 at once, and the lap
        // banner is shown at 0.9 seconds and gone by 1.1.
        RoadExitTrigger exit = LeftTurn().GetComponentsInChildren<RoadExitTrigger>()[0];
        Do("wait 0.03");
        exit.SendMessage("OnTriggerEnter", Game.Player.GetComponent<Collider>());
        Assert.Equal(2, Game.PlayerVarManager.Lap);
        Assert.Equal("2", Text("LapText"));
        Do("wait 0.9");
        Assert.True(Shown("LapGUI"));
        Do("wait 0.2");
        Assert.False(Shown("LapGUI"));
    }

    [Fact]
    public void TheGuideShowsNearAnUnseenObstacleKindAndIsThenMarkedSeen()
    {
        Play();
        // 100 lives keep the run going while it waits. Frames of 0.03 seconds are stepped, at most
        // 600, until the guide wave appears.
        Game.PlayerVarManager.Life = 100;
        NewPlayerGuide guide;
        for (int frame = 0; frame < 600 && !Shown("GuiderWave"); frame++)
            Do("wait 0.03");
        Assert.True(Shown("GuiderWave"));
        guide = UnityEngine.Object.FindObjectsOfType(typeof(NewPlayerGuide)).Cast<NewPlayerGuide>()
            .Single(g => (g.transform.position - Game.Player.transform.position).magnitude < 25);
        // The kind's name is its PlayerPrefs key. It is unset while the wave shows and holds 1
        // once the wave has gone.
        string kind = guide.BarrierNamesKey.ToString();
        Assert.False(PlayerPrefs.HasKey(kind));
        Do("wait 5");
        Assert.False(Shown("GuiderWave"));
        Assert.Equal(1, PlayerPrefsX.GetIntArray(kind)[0]);
    }

    [Fact]
    public void TheStartDoorOpensOnItsTriggerAndThePoliceMoveWhenThePlayerIsNear()
    {
        Play();
        // The door starts its animation within half a second of the run starting. Police 20 ahead
        // start moving when the player is between 17.8 and 13.4 away, which is 0.2 and 0.6 seconds
        // at 11 meters per second.
        Animation door = GameObject.Find("DoorOpen").animation;
        Assert.False(door.isPlaying);
        Do("wait 0.5");
        Assert.True(door.isPlaying);

        ToEmptyStretch();
        GameObject police = Ahead(Game.ItemPlice, 1, 20);
        Do("wait 0.2");
        Assert.False(police.animation.isPlaying);
        Do("wait 0.4");
        Assert.True(police.animation.isPlaying);
    }
}
