// Traffic: traffic, the train, parked cars' skins, platforms and the bird in the level.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests
{
    static PathAgent1[] Civilians()
    {
        // Sorted by pathPercent, so an index picks a car by how far along its path it is rather
        // than by find order.
        return Object.FindObjectsOfType<PathAgent1>().OrderBy(c => c.pathPercent).ToArray();
    }

    // The distance, seen from above, to the nearest of 400 points of the car's path.
    static float OffRoad(PathAgent1 car)
    {
        Vector3 p = car.transform.position;
        // Samples 401 fractions from 0 to 1 in steps of 1/400 and keeps the smallest distance in x
        // and z only, so the height of a path node above the car does not count.
        return Enumerable.Range(0, 401).Select(i => iTween.PointOnPath(car.controlPath, i / 400f)).Min(q => new Vector2(q.x - p.x, q.z - p.z).magnitude);
    }

    static Transform[] Nodes(params Vector3[] points)
    {
        // Bare transforms used as path or road nodes; each holds only the given position.
        return points.Select(p => { Transform node = new GameObject("Node").transform; node.position = p; return node; }).ToArray();
    }

    [Fact]
    public void CiviliansDriveAlongTheirRoadTheTrainLoopsItsTrackAndStartlesTheBird()
    {
        DrivingTests.ToLevel();
        PathAgent1[] cars = Civilians();
        Assert.Equal(3, cars.Length);
        Transform engine = GameObject.Find("veturi_").transform;
        Vector3 centre = new Vector3(-120f, 0.5f, 0f);
        float turned = 0f;
        Vector3 last = engine.position - centre;
        float[] start = cars.Select(c => c.pathPercent).ToArray();
        for (int i = 0; i < 40; i++)
        {
            Play.Keys("wait 10");
            Vector3 now = engine.position - centre;
            // Precision 0 compares both values rounded to whole units, so the radius may vary by
            // under half a unit.
            Assert.Equal(30f, now.magnitude, 0);
            // Summing the angle between successive offsets measures how far round the engine has
            // gone over 40 samples of 10 frames.
            turned += Vector3.Angle(last, now);
            last = now;
        }
        Assert.True(turned > 360f);
        Assert.Equal(3, Object.FindObjectsOfType<TrainPathAgent>().Length);
        for (int i = 0; i < cars.Length; i++)
        {
            // Each car has moved over 5% of its path, still has velMag above 4 and stays within 2
            // units of its path.
            Assert.True(cars[i].pathPercent > start[i] + 0.05f);
            Assert.True(cars[i].carCtrl.velMag > 4f);
            Assert.True(OffRoad(cars[i]) < 2f);
        }
        // The bird has risen above 2 units, startled by the passing train.
        Assert.True(GameObject.Find("Bird").transform.position.y > 2f);
    }

    [Fact]
    public void AHitCivilianStopsIsRemovedAtItsPathEndAndComesBackAtThePathPositionItsSpawnerGives()
    {
        DrivingTests.ToLevel();
        // The first car of the pool, the one placed again first.
        PathAgent1 car = Civilians()[0];
        // GotHit(2) crashes the car; its rotation is stored to check that the crash leaves it
        // facing the same way.
        car.GetComponent<Hitpoints>().GotHit(2);
        Quaternion heading = car.transform.rotation;
        Play.Keys("wait 60");
        Assert.True(car.carCtrl.isCrashed());
        Assert.Equal(0f, car.carCtrl.axleInfos[1].leftWheel.motorTorque);
        Assert.Equal(heading, car.transform.rotation);
        // Moved to 94% of its path length, it reaches the end within 60 frames and is deactivated
        // there.
        car.pathPosition = car.pathLength * 0.94f;
        Play.Keys("wait 60");
        Assert.False(car.gameObject.activeSelf);
        // The player waits on the handbrake for the controller's next placing.
        for (int i = 0; i < 20 && !car.gameObject.activeSelf; i++) Play.Keys("hold Space 30");
        Assert.True(car.gameObject.activeSelf);
        // Placed again, it is back to 2 hit points and no longer crashed.
        Assert.Equal(2, car.GetComponent<Hitpoints>().hp);
        Assert.False(car.carCtrl.isCrashed());
        Vector3 onPath = iTween.PointOnPath(car.controlPath, car.pathPercent);
        // Its position lies within 25 units, in x and z, of the point its pathPercent names, and
        // within 2 units of the path.
        Assert.True(new Vector2(onPath.x - car.transform.position.x, onPath.z - car.transform.position.z).magnitude < 25f);
        Assert.True(OffRoad(car) < 2f);
        Play.Keys("wait 60");
        Assert.True(car.carCtrl.velMag > 2f);
    }

    [Fact]
    public void ACivilianPlacedOnTheAlternateRoadFollowsThatRoad()
    {
        DrivingTests.ToLevel();
        PathController1 road = Object.FindObjectOfType<PathController1>();
        // A second road, 18 units west of the first; every placing from now on picks it.
        road.pathAlt = Nodes(new Vector3(82f, 2f, -40f), new Vector3(82f, 2f, 100f), new Vector3(82f, 2f, 220f), new Vector3(82f, 2f, 440f));
        // A probability of 1 makes every later placing take pathAlt.
        road.altPathProbability = 1f;
        PathAgent1 car = Civilians()[0];
        // Deactivated, the car waits for the controller to place it again; the loop holds the
        // handbrake for up to 20 times 30 frames.
        car.gameObject.SetActive(false);
        for (int i = 0; i < 20 && !car.gameObject.activeSelf; i++) Play.Keys("hold Space 30");
        Assert.True(car.gameObject.activeSelf);
        Assert.True(Mathf.Abs(car.transform.position.x - 82f) < 2f);
        Play.Keys("wait 60");
        Assert.True(OffRoad(car) < 2f);
        Assert.True(car.carCtrl.velMag > 2f);
    }

    [Fact]
    public void ACivilianStopsForAnObstacleAheadAndDrivesOnOnceItIsGone()
    {
        DrivingTests.ToLevel();
        PathAgent1 car = Civilians()[1];
        Play.Keys("wait 60");
        GameObject block = new GameObject("Block");
        // Twelve units ahead and 1 up, 8 wide and 2 tall: broad enough that the car's forward rays
        // meet it.
        block.transform.position = car.transform.position + car.transform.forward * 12f + Vector3.up;
        block.AddComponent<BoxCollider>().size = new Vector3(8f, 2f, 1f);
        Play.Keys("wait 90");
        Assert.True(car.obstacleAhead);
        Assert.Equal("Block", car.obstacleFrontName);
        Assert.True(car.carCtrl.velMag < 0.5f);
        // A bumper of the car's own, ahead of where its rays start: once the block is gone the
        // centre ray meets it, and the car ignores it.
        GameObject bumper = new GameObject("Bumper");
        bumper.transform.SetParent(car.transform, false);
        bumper.transform.localPosition = new Vector3(0f, 0.75f, 2.3f);
        bumper.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.3f, 0.2f);
        // Destroy removes the block at the end of the frame; the 90 frames that follow let the car
        // find the road clear and pull away.
        Object.Destroy(block);
        Play.Keys("wait 90");
        // Only the bumper is left in front, and the car neither stops for it nor flags an obstacle
        // ahead.
        Assert.False(car.obstacleAhead);
        Assert.True(car.carCtrl.velMag > 2f);
    }

    [Fact]
    public void SkinsArePickedByPaintTypeAndTheSpotWithoutARareCarStaysEmpty()
    {
        // With this seed the parking row holds police cars, a van and a sedan.
        Play.Start("preload", 23);
        Play.Keys("wait 40", "Return", "wait 5");
        // Paint 3 is chosen before the level; the player's car is then expected in textures[4],
        // while manual-pick skins take textures[3].
        UpgradeManager.Instance.Paint(3);
        Play.Keys("Return", "wait 10", "DownArrow", "Return", "wait 60", "Mouse0", "wait 30");
        GameManager gm = GameManager.Instance;
        Assert.Equal(gm.textures[4], gm.getPlayerTransform().GetComponentInChildren<Renderer>().material.mainTexture);
        // Each paint type draws from its own table: police from copTextures, random from textures,
        // and human civilians from humanTextures.
        foreach (RandomTexture skin in Object.FindObjectsOfType<RandomTexture>())
        {
            Texture paint = skin.GetComponent<Renderer>()?.material.mainTexture;
            if (skin.myType == RandomTexture.PaintType.manualPick) Assert.Equal(gm.textures[3], paint);
            if (skin.myType == RandomTexture.PaintType.police) Assert.Contains(paint, gm.copTextures);
            if (skin.myType == RandomTexture.PaintType.random) Assert.Contains(paint, gm.textures);
            if (skin.myType == RandomTexture.PaintType.humanCivilian) Assert.Contains(paint, gm.humanTextures);
        }
        // Five parking spots; the one without a rare car is cancelled.
        Assert.Equal(4, Object.FindObjectsOfType<RandomTexture>().Count(s => s.transform.position.x == -30f));
        // The rare car holds three models with one shown; Y is expected to show the next, wrapping
        // after the third, in a texture from the random table.
        GameObject[] models = GameObject.Find("RandomCar").GetComponent<RandomCarObject>().carObject;
        int shown = System.Array.FindIndex(models, m => m.activeSelf);
        Play.Keys("Y");
        GameObject next = models[(shown + 1) % 3];
        Assert.True(next.activeSelf);
        Assert.Contains(next.GetComponent<Renderer>().material.mainTexture, gm.textures);
    }

    [Fact]
    public void PlatformsMoveOnTheirNonzeroAxesOnlyTheFerryStopsForPauseAndPhotoMode()
    {
        DrivingTests.ToLevel();
        Transform platform = GameObject.Find("Platform").transform;
        Transform ferry = GameObject.Find("Ferry").transform;
        Vector3 was = platform.position;
        float ferryX = ferry.position.x;
        Play.Keys("wait 30");
        // The platform keeps x 10 and z 0 while its y changes, and the ferry keeps y 1 and z 60
        // while its x changes, so each moves only on its nonzero axis.
        Assert.Equal(new Vector3(10f, platform.position.y, 0f), platform.position);
        Assert.NotEqual(was.y, platform.position.y);
        Assert.Equal(new Vector3(ferry.position.x, 1f, 60f), ferry.position);
        Assert.NotEqual(ferryX, ferry.position.x);
        // While paused, the ferry and the train hold still and the platform keeps moving.
        Play.Keys("Escape");
        ferryX = ferry.position.x;
        was = platform.position;
        Vector3 train = GameObject.Find("veturi_").transform.position;
        Play.Keys("wait 30");
        Assert.Equal(ferryX, ferry.position.x);
        Assert.Equal(train, GameObject.Find("veturi_").transform.position);
        Assert.NotEqual(was.y, platform.position.y);
        // Return leaves the pause menu; photo mode is then entered and left by direct calls, which
        // stop and restart the ferry.
        Play.Keys("Return", "wait 10");
        GameManager.Instance.EnterPhotoMode();
        ferryX = ferry.position.x;
        Play.Keys("wait 30");
        Assert.Equal(ferryX, ferry.position.x);
        GameManager.Instance.ExitPhotoMode();
        Play.Keys("wait 30");
        Assert.NotEqual(ferryX, ferry.position.x);
    }
    static Waypoint[] Route(string prefix)
    {
        // A name must be the prefix followed by digits only, so names such as waypoint_siviili_3
        // stay out of the waypoint_ route. Ordering by the parsed number puts waypoint_10 after
        // waypoint_9, not after waypoint_1.
        return Object.FindObjectsOfType<Waypoint>().Where(w => System.Text.RegularExpressions.Regex.IsMatch(w.gameObject.name, "^" + prefix + "[0-9]+$"))
            .OrderBy(w => int.Parse(w.gameObject.name.Substring(prefix.Length))).ToArray();
    }

    [Fact]
    public void LoopCarsComeInAtTheLoopsWaypointsAndDriveFromOneToTheNext()
    {
        DrivingTests.ToLevel();
        Waypoint[] loop = Route("waypoint_");
        PathController2 controller = Object.FindObjectOfType<PathController2>();
        // One waypoint per 40 units of loop, rounded: a 410-unit loop gives 10.
        Assert.Equal(Mathf.Round(iTween.PathLength(controller.controlPath) / 40f), loop.Length);
        // Each waypoint leads to the next, and the last wraps round to the first.
        for (int i = 0; i < loop.Length; i++) Assert.Same(loop[(i + 1) % loop.Length].transform, loop[i].nextTarget);
        // Selecting, for each teleporting waypoint, whether it is the last must give exactly one
        // true, so only the last teleports.
        Assert.Equal(new[] { true }, loop.Where(w => w.teleport).Select(w => w == loop[loop.Length - 1]));
        NPC[] cars = controller.pooledObjects.Select(c => c.GetComponent<NPC>()).ToArray();
        Play.Keys("wait 90");
        Assert.Equal(2, cars.Count(c => c.gameObject.activeSelf));
        List<Transform> points = loop.Select(w => w.transform).ToList();
        int[] heading = cars.Select(c => points.IndexOf(c.target)).ToArray();
        Play.Keys("wait 150");
        // Adding loop.Length before % keeps the difference positive across the wrap: going from
        // index 9 to 1 on a 10-waypoint loop gives (1 - 9 + 10) % 10 = 2.
        for (int i = 0; i < cars.Length; i++) Assert.InRange((points.IndexOf(cars[i].target) - heading[i] + loop.Length) % loop.Length, 1, 2);
        Assert.DoesNotContain(Host.errors, e => e.Contains("Reset"));
    }

    [Fact]
    public void ALoopCarComesInAtAWaypointOutOfViewHeadingForTheWaypointAfterIt()
    {
        DrivingTests.ToLevel();
        Waypoint[] loop = Route("waypoint_");
        GameObject car = Object.FindObjectOfType<PathController2>().pooledObjects[0];
        Play.Keys("wait 90");
        // The player stops on the loop's east side facing north: the waypoints nearest it are in
        // view, those further south are not.
        Transform player = GameManager.Instance.getPlayerTransform();
        player.position = loop[5].transform.position + new Vector3(-5f, 0.2f, -15f);
        player.rotation = Quaternion.identity;
        // Zero velocity plus the handbrake keep the player still, so the waypoints in view stay
        // the same while the car is placed.
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Play.Keys("hold Space 30");
        car.SetActive(false);
        for (int i = 0; i < 20 && !car.activeSelf; i++) Play.Keys("hold Space 10");
        Assert.True(car.activeSelf);
        // The waypoint nearest the placed car in x and z is taken as the one it came in at, and it
        // must not be the waypoint nearest the player.
        Waypoint placed = loop.OrderBy(w => new Vector2(w.transform.position.x - car.transform.position.x, w.transform.position.z - car.transform.position.z).magnitude).First();
        Assert.NotSame(loop.OrderBy(w => (w.transform.position - player.position).magnitude).First(), placed);
        // Transform lists its children, so Assert.Equal would compare two empty lists.
        Assert.Same(placed.nextTarget, car.GetComponent<NPC>().target);
    }

    [Fact]
    public void ALoopRunningPastTheGroundsEndGetsWaypointsOnTheGroundOnlyLinkedAcrossTheGap()
    {
        DrivingTests.ToLevel();
        PathController2 loop = Object.FindObjectOfType<PathController2>();
        GameObject prefab = Host.Prefab("CliffLoop");
        // The component is filled in on the prefab before Instantiate, so the copy starts with its
        // path and settings already in place.
        PathController2 cliff = prefab.AddComponent<PathController2>();
        // Its north side lies beyond the ground, which ends at z 500.
        Transform[] corners = Nodes(new Vector3(130f, 2f, 410f), new Vector3(210f, 2f, 410f), new Vector3(210f, 2f, 570f), new Vector3(130f, 2f, 570f));
        // The first corner repeats at the end, closing the loop.
        cliff.controlPath = new[] { corners[0], corners[1], corners[2], corners[3], corners[0] };
        cliff.common = loop.common;
        cliff.groundLayer = loop.groundLayer;
        cliff.waypointti = loop.waypointti;
        cliff.waypointDist = 40f;
        cliff.spawnCount = 1;
        cliff = Object.Instantiate(prefab).GetComponent<PathController2>();
        Play.Keys("wait 5");
        Assert.Single(cliff.pooledObjects);
        // From the first waypoint, at the loop's start, round the loop back to it.
        Transform first = Object.FindObjectsOfType<Waypoint>().Select(w => w.transform).First(t => t.position == new Vector3(130f, 0f, 410f));
        var visited = new HashSet<Transform>();
        // Follows nextTarget until a transform comes round again; HashSet.Add returns false on the
        // repeat, which ends the loop.
        for (Transform at = first; visited.Add(at); ) at = at.GetComponent<Waypoint>().nextTarget;
        // The walk holds at least 2 waypoints and fewer than the loop's full length gives, since
        // the stretch past z 500 gets none.
        Assert.InRange(visited.Count, 2, Mathf.Round(iTween.PathLength(cliff.controlPath) / 40f) - 1);
        Assert.All(visited, t => Assert.True(t.position.z < 500f));
    }

    [Fact]
    public void TheBlocksRoutesAreLinkedInALoopWithACarOrAPersonOnEveryNthWaypointAndFreerideHasNone()
    {
        DrivingTests.ToLevel();
        CivilianPathCreator street = GameObject.Find("Street").GetComponent<CivilianPathCreator>();
        List<GameObject> markers = street.waypointList;
        // One marker per whole 40 units, floored, less one: a 410-unit path gives 10 - 1 = 9.
        Assert.Equal(Mathf.Floor(iTween.PathLength(street.controlPath) / 40f) - 1, markers.Count);
        for (int i = 0; i < markers.Count; i++)
        {
            Waypoint w = markers[i].GetComponent<Waypoint>();
            // Linked in a closed loop, each with ID 2 and none teleporting.
            Assert.Same(markers[(i + 1) % markers.Count].transform, w.nextTarget);
            Assert.Equal(2, w.getID());
            Assert.False(w.teleport);
        }
        NPC[] people = Object.FindObjectsOfType<NPC>().Where(n => n.GetComponent<Walker>() != null && n.GetComponent<WalkerCop>() == null).ToArray();
        Assert.Equal(2, people.Length);
        Assert.All(people, p => Assert.Equal(1, p.getID()));
        NPC[] cars = Object.FindObjectsOfType<NPC>().Where(n => n.gameObject.name.StartsWith("civilian_ID2_")).ToArray();
        Assert.Equal(2, cars.Length);
        Assert.All(cars, c => Assert.Equal(2, c.getID()));

        Play.ToTitle();
        // Toggled at the title, the mode is in force when the level next loads: no street, no NPCs
        // and no street waypoints.
        GameManager.Instance.ToggleOmegaMan();
        Play.Keys("Return", "wait 10", "DownArrow", "Return", "wait 60", "Mouse0", "wait 30");
        Assert.Null(GameObject.Find("Street"));
        Assert.Empty(Object.FindObjectsOfType<NPC>());
        Assert.Empty(Route("waypoint_siviili_"));
    }
}
