/*
 * Exercises single game scripts through the shared GameTest setup. Most tests load a numbered
 * scene or build one in place, drive it with text commands such as hold, axis and wait, then read
 * component state. Two tests need no scene. One samples Noise directly, and the other round-trips
 * vehicle network state through a NetworkWriter and a NetworkReader, where reads must follow the
 * write order.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Unity;
using Xunit;
using Net = RCC_UNetNetwork;

public class ScriptTests : GameTest
{
    [Fact]
    public void KeyCTurnsRightWhileHeldAndBackWhenReleased()
    {
        Engine.Load(5);
        // The first wait lets the scene start before the key goes down; after 0.1 s held, yaw must
        // read 90 to three decimal places.
        Do("wait 0.1", "hold C", "wait 0.1");
        var r = Find<RCCcontrollerScript>();
        Assert.Equal(90, r.transform.eulerAngles.y, 3);
        Do("release C", "wait 0.1");
        // Releasing must bring yaw back to 0 rather than leave it turned.
        Assert.Equal(0, r.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void MouseLookTurnsAndPitchesWithinItsLimitsForEachAxesSetting()
    {
        MouseLook both = null, yaw = null, pitch = null;
        // One MouseLook per axes setting; only both gets a Rigidbody, so the freezeRotation check
        // at the end concerns it alone.
        Build(() =>
        {
            both = new GameObject("both").AddComponent<MouseLook>();
            both.gameObject.AddComponent<Rigidbody>();
            yaw = new GameObject("yaw").AddComponent<MouseLook>();
            yaw.axes = MouseLook.RotationAxes.MouseX;
            pitch = new GameObject("pitch").AddComponent<MouseLook>();
            pitch.axes = MouseLook.RotationAxes.MouseY;
        });
        // Unity reports angles in 0 to 360, so 330 means a pitch of -30; one 0.02 s step with X
        // input 1 and Y input 2 gives yaw 15 and pitch -30, and each single-axis object moves only
        // on its own axis.
        Do("axis Mouse X 1", "axis Mouse Y 2", "wait 0.02");
        Assert.Equal((330f, 15f), (both.transform.localEulerAngles.x, both.transform.localEulerAngles.y), new Near());
        Assert.Equal((0f, 15f), (yaw.transform.localEulerAngles.x, yaw.transform.localEulerAngles.y), new Near());
        Assert.Equal((330f, 0f), (pitch.transform.localEulerAngles.x, pitch.transform.localEulerAngles.y), new Near());
        // After a further 0.1 s the asserts expect pitch at 300, that is -60, and yaw on both at
        // 90; the yaw object is not checked again.
        Do("wait 0.1");
        Assert.Equal((300f, 90f), (both.transform.localEulerAngles.x, both.transform.localEulerAngles.y), new Near());
        Assert.Equal((300f, 0f), (pitch.transform.localEulerAngles.x, pitch.transform.localEulerAngles.y), new Near());
        Assert.True(both.GetComponent<Rigidbody>().freezeRotation);
    }

    /// <summary>
    /// Matches two angle pairs to within 0.01 per component; GetHashCode returns 0 for every pair
    /// so hashing never separates pairs that Equals would call near.
    /// </summary>
    class Near : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) => Math.Abs(a.Item1 - b.Item1) < 0.01 && Math.Abs(a.Item2 - b.Item2) < 0.01;
        public int GetHashCode((float, float) a) => 0;
    }

    [Fact]
    public void FieldOfViewFollowsTheOtherCamera()
    {
        Engine.Load(6);
        var m = Find<matchFOV>();
        // cam is the camera being followed; each change must reach this object's Camera after one
        // 0.02 s step.
        var cam = m.cam;
        cam.fieldOfView = 40;
        Do("wait 0.02");
        Assert.Equal(40, m.GetComponent<Camera>().fieldOfView);
        cam.fieldOfView = 55;
        Do("wait 0.02");
        Assert.Equal(55, m.GetComponent<Camera>().fieldOfView);
    }

    [Fact]
    public void WaterSplashStopsAfterTwoSeconds()
    {
        Engine.Load(6);
        // Checks at 1.9 s and at 2.1 s bracket the two-second point: renderer and emitter must
        // both be on before it and both off after.
        Do("wait 1.9");
        var w = Find<watersplash>();
        Assert.True(w.GetComponent<ParticleRenderer>().enabled && w.GetComponent<EllipsoidParticleEmitter>().enabled);
        Do("wait 0.2");
        Assert.False(w.GetComponent<ParticleRenderer>().enabled || w.GetComponent<EllipsoidParticleEmitter>().enabled);
    }

    [Fact]
    public void RandomSoundPlaysOneOfItsClips()
    {
        Engine.Load(6);
        Do("wait 0.02");
        var p = Find<PlayRandomSound>();
        Assert.Contains(p.GetComponent<AudioSource>().played, p.ac);
    }

    [Fact]
    public void NoiseWobblesSmoothlyWithinOneAndEachInstanceDiffers()
    {
        // Both instances take the same argument, so the final assert shows their outputs differ
        // despite identical construction.
        Noise a = new Noise(1), b = new Noise(1);
        var v = Enumerable.Range(0, 1000).Select(_ => a.Update()).ToArray();
        Assert.All(v, x => Assert.InRange(x, -1, 1));
        Assert.True(v.Min() < 0 && v.Max() > 0);
        // Adjacent samples may differ by at most 0.1, which is the smoothness being tested.
        Assert.All(v.Zip(v.Skip(1)), p => Assert.InRange(Math.Abs(p.First - p.Second), 0, 0.1));
        Assert.NotEqual(new Noise(1).Update(), b.Update());
    }

    [Fact]
    public void DecalsGetTheProjectsRenderers()
    {
        DS_Decals d = null;
        Build(() => d = new GameObject("decals").AddComponent<DS_Decals>());
        var s = d.gameObject.AddComponent<DS_SkinnedDecals>();
        // Each add call must return the project's own renderer subtype.
        Assert.IsType<DS_DecalsMeshRenderer>(d.AddDecalsMeshRenderer());
        Assert.IsType<DS_SkinnedDecalsMeshRenderer>(s.AddSkinnedDecalsMeshRenderer());
    }

    [Fact]
    public void VehicleStateWrittenToBytesReadsBackEqual()
    {
        var w = new NetworkWriter();
        var input = new Net.VehicleInput { gasInput = 0.5f, steerInput = -1, gear = -1, direction = 300, engineRunning = true, canGoReverseNow = true };
        var lights = new Net.VehicleLights { highBeamHeadLightsOn = true, indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Left };
        var pose = new Net.VehicleTransform { position = new Vector3(1, 2, 3), rotation = Quaternion.Euler(0, 90, 0), rigidAngularVelocity = new Vector3(0, 1, 0) };
        var config = new Net.VehicleConfigurations { gear = -1, totalGears = 6, cambers = new[] { 1f, -2f }, wheelTypeChoise = RCC_CarControllerV3.WheelType.AWD, maxspeed = 220, useTurbo = true };
        var inputs = new Net.SyncListVehicleInput();
        inputs.AddInternal(input);
        inputs.AddInternal(default);
        var lightList = new Net.SyncListVehicleLights();
        lightList.AddInternal(lights);
        var poses = new Net.SyncListVehicleTransform();
        poses.AddInternal(pose);
        var configs = new Net.SyncListVehicleConfigurations();
        // This stored config has cambers null, and it must read back as an empty array.
        configs.AddInternal(config with { cambers = null });
        GeneratedNetworkCode._WriteVehicleConfigurations_RCC_UNetNetwork(w, config);
        GeneratedNetworkCode._WriteStructSyncListVehicleInput_RCC_UNetNetwork(w, inputs);
        GeneratedNetworkCode._WriteStructSyncListVehicleLights_RCC_UNetNetwork(w, lightList);
        GeneratedNetworkCode._WriteStructSyncListVehicleTransform_RCC_UNetNetwork(w, poses);
        GeneratedNetworkCode._WriteStructSyncListVehicleConfigurations_RCC_UNetNetwork(w, configs);

        // Reads run in the same order as the writes above, because the reader walks the buffer
        // sequentially.
        var r = new NetworkReader(w.ToArray());
        Assert.Equivalent(config, GeneratedNetworkCode._ReadVehicleConfigurations_RCC_UNetNetwork(r), true);
        var inputs2 = new Net.SyncListVehicleInput();
        // inputs2 is seeded with one item; a count of 2 after reading shows the read replaces the
        // list's contents instead of appending, which would give 3.
        inputs2.AddInternal(input);
        GeneratedNetworkCode._ReadStructSyncListVehicleInput_RCC_UNetNetwork(r, inputs2);
        Assert.Equal(2, inputs2.Count);
        Assert.Equal(new[] { input, default }, new[] { inputs2.GetItem(0), inputs2.GetItem(1) });
        var lights2 = new Net.SyncListVehicleLights();
        GeneratedNetworkCode._ReadStructSyncListVehicleLights_RCC_UNetNetwork(r, lights2);
        Assert.Equal(lights, lights2.GetItem(0));
        var poses2 = new Net.SyncListVehicleTransform();
        GeneratedNetworkCode._ReadStructSyncListVehicleTransform_RCC_UNetNetwork(r, poses2);
        Assert.Equal(pose, poses2.GetItem(0));
        var configs2 = new Net.SyncListVehicleConfigurations();
        GeneratedNetworkCode._ReadStructSyncListVehicleConfigurations_RCC_UNetNetwork(r, configs2);
        Assert.Empty(configs2.GetItem(0).cambers);
        Assert.Equal(-1, configs2.GetItem(0).gear);
    }
}
