// Stand-in for Realistic Car Controller, not its code: the car controller's switches, the
// settings, and the network script's synced structs, whose lists serialize through the
// project's GeneratedNetworkCode.
using UnityEngine;
using UnityEngine.Networking;
using Unity;

/// <summary>
/// The car controller keeps only its canControl switch and two enums, RCC_Settings.Instance is a
/// single object built with default field values, so useSteeringWheelForSteering starts false, and
/// each of the four sync lists passes its items straight to GeneratedNetworkCode's write and read
/// methods.
/// </summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl;
    public enum IndicatorsOn { Off, Right, Left, All }
    public enum WheelType { FWD, RWD, AWD, BIASED }
}

public class RCC_Settings
{
    public static RCC_Settings Instance { get; } = new RCC_Settings();
    public bool useSteeringWheelForSteering;
}

public class RCC_UNetNetwork
{
    public struct VehicleInput
    {
        public float gasInput, brakeInput, steerInput, handbrakeInput, boostInput, clutchInput, idleInput, fuelInput;
        public int gear, direction;
        public bool changingGear, engineRunning, canGoReverseNow;
    }

    public struct VehicleLights
    {
        public bool lowBeamHeadLightsOn, highBeamHeadLightsOn;
        public RCC_CarControllerV3.IndicatorsOn indicatorsOn;
    }

    public struct VehicleTransform
    {
        public Vector3 position, rigidLinearVelocity, rigidAngularVelocity;
        public Quaternion rotation;
    }

    public struct VehicleConfigurations
    {
        public int gear, direction, totalGears;
        public bool changingGear, semiAutomaticGear, engineRunning, applyEngineTorqueToExtraRearWheelColliders, canGoReverseNow,
            useRevLimiter, useExhaustFlame, useClutchMarginAtFirstGear, NGear, ABS, TCS, ESP, steeringHelper, tractionHelper,
            applyCounterSteering, useNOS, useTurbo;
        public float fuelInput, biasedWheelTorque, engineTorque, brakeTorque, minEngineRPM, maxEngineRPM, engineInertia,
            highspeedsteerAngle, highspeedsteerAngleAtspeed, antiRollFrontHorizontal, antiRollRearHorizontal, antiRollVertical,
            maxspeed, engineHeat, engineHeatMultiplier, gearShiftingDelay, gearShiftingThreshold, clutchInertia, launched;
        public float[] cambers;
        public RCC_CarControllerV3.WheelType wheelTypeChoise;
    }

    public class SyncListVehicleInput : SyncListStruct<VehicleInput>
    {
        public override void SerializeItem(NetworkWriter writer, VehicleInput item) => GeneratedNetworkCode._WriteVehicleInput_RCC_UNetNetwork(writer, item);
        public override VehicleInput DeserializeItem(NetworkReader reader) => GeneratedNetworkCode._ReadVehicleInput_RCC_UNetNetwork(reader);
    }

    public class SyncListVehicleLights : SyncListStruct<VehicleLights>
    {
        public override void SerializeItem(NetworkWriter writer, VehicleLights item) => GeneratedNetworkCode._WriteVehicleLights_RCC_UNetNetwork(writer, item);
        public override VehicleLights DeserializeItem(NetworkReader reader) => GeneratedNetworkCode._ReadVehicleLights_RCC_UNetNetwork(reader);
    }

    public class SyncListVehicleTransform : SyncListStruct<VehicleTransform>
    {
        public override void SerializeItem(NetworkWriter writer, VehicleTransform item) => GeneratedNetworkCode._WriteVehicleTransform_RCC_UNetNetwork(writer, item);
        public override VehicleTransform DeserializeItem(NetworkReader reader) => GeneratedNetworkCode._ReadVehicleTransform_RCC_UNetNetwork(reader);
    }

    public class SyncListVehicleConfigurations : SyncListStruct<VehicleConfigurations>
    {
        public override void SerializeItem(NetworkWriter writer, VehicleConfigurations item) => GeneratedNetworkCode._WriteVehicleConfigurations_RCC_UNetNetwork(writer, item);
        public override VehicleConfigurations DeserializeItem(NetworkReader reader) => GeneratedNetworkCode._ReadVehicleConfigurations_RCC_UNetNetwork(reader);
    }
}
