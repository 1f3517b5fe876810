/*
 * Reads and writes the RCC_UNetNetwork vehicle data types through UNET's NetworkReader and
 * NetworkWriter. Each struct goes on the wire as its fields in a fixed order. Each sync list goes
 * as a ushort count followed by items encoded by the list's own SerializeItem and DeserializeItem.
 * Float arrays use a ushort length followed by the floats. Every reader must consume exactly what
 * its matching writer produced, in the same order and with the same encodings, or every later
 * value in the message is misread.
 */
namespace Unity
{
    using System.Runtime.InteropServices;
    using UnityEngine;
    using UnityEngine.Networking;
    using UnityEngine.Networking.NetworkSystem;

    [StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
    public class GeneratedNetworkCode
    {
        /// <summary>
        /// Replaces the list's contents with the received items; num is at most 65535 because of
        /// the ushort prefix, so the ushort counter cannot wrap.
        /// </summary>
        public static void _ReadStructSyncListVehicleTransform_RCC_UNetNetwork(NetworkReader reader, RCC_UNetNetwork.SyncListVehicleTransform instance)
        {
            ushort num = reader.ReadUInt16();
            // Clearing first makes the list hold only what this message carries, not earlier
            // entries plus new ones.
            instance.Clear();
            for (ushort i = 0; i < num; i = (ushort) (i + 1))
            {
                instance.AddInternal(instance.DeserializeItem(reader));
            }
        }

        /// <summary>
        /// Same count-then-items layout as the transform list, for input entries.
        /// </summary>
        public static void _ReadStructSyncListVehicleInput_RCC_UNetNetwork(NetworkReader reader, RCC_UNetNetwork.SyncListVehicleInput instance)
        {
            ushort num = reader.ReadUInt16();
            instance.Clear();
            for (ushort i = 0; i < num; i = (ushort) (i + 1))
            {
                instance.AddInternal(instance.DeserializeItem(reader));
            }
        }

        /// <summary>
        /// Returns an empty array, never null, for a zero count, so a null array sent by a writer
        /// comes back as a zero-length array.
        /// </summary>
        public static float[] _ReadArraySingle_None(NetworkReader reader)
        {
            int count = reader.ReadUInt16();
            if (count == 0)
            {
                return new float[0];
            }
            // With a count of 3 this reads three 4-byte floats, 12 bytes after the 2-byte count.
            float[] numArray = new float[count];
            for (int i = 0; i < count; i++)
            {
                numArray[i] = reader.ReadSingle();
            }
            return numArray;
        }

        /// <summary>
        /// Same layout as the other sync list readers, for configuration entries.
        /// </summary>
        public static void _ReadStructSyncListVehicleConfigurations_RCC_UNetNetwork(NetworkReader reader, RCC_UNetNetwork.SyncListVehicleConfigurations instance)
        {
            ushort num = reader.ReadUInt16();
            instance.Clear();
            for (ushort i = 0; i < num; i = (ushort) (i + 1))
            {
                instance.AddInternal(instance.DeserializeItem(reader));
            }
        }

        /// <summary>
        /// Same layout again, for light entries.
        /// </summary>
        public static void _ReadStructSyncListVehicleLights_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader, RCC_UNetNetwork.SyncListVehicleLights instance)
        {
            ushort num = reader.ReadUInt16();
            instance.Clear();
            for (ushort i = 0; i < num; i = (ushort) (i + 1))
            {
                instance.AddInternal(instance.DeserializeItem(reader));
            }
        }

        /// <summary>
        /// Field order here mirrors _WriteVehicleInput_RCC_UNetNetwork exactly; reordering either
        /// side alone shifts every later field.
        /// </summary>
        public static RCC_UNetNetwork.VehicleInput _ReadVehicleInput_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader)
        {
            RCC_UNetNetwork.VehicleInput input = new RCC_UNetNetwork.VehicleInput();
            input.gasInput = reader.ReadSingle();
            input.brakeInput = reader.ReadSingle();
            input.steerInput = reader.ReadSingle();
            input.handbrakeInput = reader.ReadSingle();
            input.boostInput = reader.ReadSingle();
            input.clutchInput = reader.ReadSingle();
            input.idleInput = reader.ReadSingle();
            // Packed values are cast back to int, so a gear of -1 that was written as 4294967295
            // reads back as -1.
            input.gear = (int) reader.ReadPackedUInt32();
            input.direction = (int) reader.ReadPackedUInt32();
            input.changingGear = reader.ReadBoolean();
            input.fuelInput = reader.ReadSingle();
            input.engineRunning = reader.ReadBoolean();
            input.canGoReverseNow = reader.ReadBoolean();
            return input;
        }

        public static RCC_UNetNetwork.VehicleLights _ReadVehicleLights_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader)
        {
            RCC_UNetNetwork.VehicleLights lights = new RCC_UNetNetwork.VehicleLights();
            lights.lowBeamHeadLightsOn = reader.ReadBoolean();
            lights.highBeamHeadLightsOn = reader.ReadBoolean();
            // The int is cast to the enum without a range check, so a number with no named member
            // still yields a value.
            lights.indicatorsOn = (RCC_CarControllerV3.IndicatorsOn) reader.ReadInt32();
            return lights;
        }

        /// <summary>
        /// Reads position, rotation and the two velocities in the order the writer sends them: 3 +
        /// 4 + 3 + 3 floats, or 52 bytes.
        /// </summary>
        public static RCC_UNetNetwork.VehicleTransform _ReadVehicleTransform_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader)
        {
            return new RCC_UNetNetwork.VehicleTransform { 
                position = reader.ReadVector3(),
                rotation = reader.ReadQuaternion(),
                rigidLinearVelocity = reader.ReadVector3(),
                rigidAngularVelocity = reader.ReadVector3()
            };
        }

        /// <summary>
        /// Mirrors _WriteVehicleConfigurations_RCC_UNetNetwork field for field; a field added to
        /// one side and not the other misaligns everything read after it.
        /// </summary>
        public static RCC_UNetNetwork.VehicleConfigurations _ReadVehicleConfigurations_RCC_UNetNetwork(UnityEngine.Networking.NetworkReader reader)
        {
            RCC_UNetNetwork.VehicleConfigurations configurations = new RCC_UNetNetwork.VehicleConfigurations();
            configurations.gear = (int) reader.ReadPackedUInt32();
            configurations.direction = (int) reader.ReadPackedUInt32();
            configurations.changingGear = reader.ReadBoolean();
            configurations.semiAutomaticGear = reader.ReadBoolean();
            configurations.fuelInput = reader.ReadSingle();
            configurations.engineRunning = reader.ReadBoolean();
            // The camber array sits mid-struct, so its variable length shifts where every
            // following field starts.
            configurations.cambers = _ReadArraySingle_None(reader);
            configurations.applyEngineTorqueToExtraRearWheelColliders = reader.ReadBoolean();
            // Same unchecked int-to-enum cast as the indicator state.
            configurations.wheelTypeChoise = (RCC_CarControllerV3.WheelType) reader.ReadInt32();
            configurations.biasedWheelTorque = reader.ReadSingle();
            configurations.canGoReverseNow = reader.ReadBoolean();
            configurations.engineTorque = reader.ReadSingle();
            configurations.brakeTorque = reader.ReadSingle();
            configurations.minEngineRPM = reader.ReadSingle();
            configurations.maxEngineRPM = reader.ReadSingle();
            configurations.engineInertia = reader.ReadSingle();
            configurations.useRevLimiter = reader.ReadBoolean();
            configurations.useExhaustFlame = reader.ReadBoolean();
            configurations.useClutchMarginAtFirstGear = reader.ReadBoolean();
            configurations.highspeedsteerAngle = reader.ReadSingle();
            configurations.highspeedsteerAngleAtspeed = reader.ReadSingle();
            configurations.antiRollFrontHorizontal = reader.ReadSingle();
            configurations.antiRollRearHorizontal = reader.ReadSingle();
            configurations.antiRollVertical = reader.ReadSingle();
            configurations.maxspeed = reader.ReadSingle();
            configurations.engineHeat = reader.ReadSingle();
            configurations.engineHeatMultiplier = reader.ReadSingle();
            // totalGears uses the packed encoding, like gear and direction, not a fixed four-byte
            // int.
            configurations.totalGears = (int) reader.ReadPackedUInt32();
            configurations.gearShiftingDelay = reader.ReadSingle();
            configurations.gearShiftingThreshold = reader.ReadSingle();
            configurations.clutchInertia = reader.ReadSingle();
            configurations.NGear = reader.ReadBoolean();
            configurations.launched = reader.ReadSingle();
            configurations.ABS = reader.ReadBoolean();
            configurations.TCS = reader.ReadBoolean();
            configurations.ESP = reader.ReadBoolean();
            configurations.steeringHelper = reader.ReadBoolean();
            configurations.tractionHelper = reader.ReadBoolean();
            configurations.applyCounterSteering = reader.ReadBoolean();
            configurations.useNOS = reader.ReadBoolean();
            configurations.useTurbo = reader.ReadBoolean();
            return configurations;
        }

        /// <summary>
        /// Count is cast to ushort, so a list of 70000 items writes 4464 and sends only that many,
        /// which keeps the prefix and the items consistent.
        /// </summary>
        public static void _WriteStructSyncListVehicleTransform_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleTransform value)
        {
            ushort count = (ushort) value.Count;
            writer.Write(count);
            for (ushort i = 0; i < count; i = (ushort) (i + 1))
            {
                // GetItem takes the ushort index, so items go out in list order for the reader to
                // rebuild in the same order.
                value.SerializeItem(writer, value.GetItem(i));
            }
        }

        /// <summary>
        /// Same layout as the transform list writer, for input entries.
        /// </summary>
        public static void _WriteStructSyncListVehicleInput_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleInput value)
        {
            ushort count = (ushort) value.Count;
            writer.Write(count);
            for (ushort i = 0; i < count; i = (ushort) (i + 1))
            {
                value.SerializeItem(writer, value.GetItem(i));
            }
        }

        /// <summary>
        /// A null array is written as a zero count, which the reader turns into an empty array.
        /// </summary>
        public static void _WriteArraySingle_None(NetworkWriter writer, float[] value)
        {
            if (value == null)
            {
                writer.Write((ushort) 0);
            }
            else
            {
                ushort num = (ushort) value.Length;
                writer.Write(num);
                for (ushort i = 0; i < value.Length; i = (ushort) (i + 1))
                {
                    writer.Write(value[i]);
                }
            }
        }

        /// <summary>
        /// Same count-then-items layout, for configuration entries.
        /// </summary>
        public static void _WriteStructSyncListVehicleConfigurations_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleConfigurations value)
        {
            ushort count = (ushort) value.Count;
            writer.Write(count);
            for (ushort i = 0; i < count; i = (ushort) (i + 1))
            {
                value.SerializeItem(writer, value.GetItem(i));
            }
        }

        /// <summary>
        /// Same layout, for light entries.
        /// </summary>
        public static void _WriteStructSyncListVehicleLights_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.SyncListVehicleLights value)
        {
            ushort count = (ushort) value.Count;
            writer.Write(count);
            for (ushort i = 0; i < count; i = (ushort) (i + 1))
            {
                value.SerializeItem(writer, value.GetItem(i));
            }
        }

        /// <summary>
        /// Fixed field order, read back by _ReadVehicleInput_RCC_UNetNetwork; gear and direction
        /// are cast to uint and go through the packed encoding.
        /// </summary>
        public static void _WriteVehicleInput_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.VehicleInput value)
        {
            writer.Write(value.gasInput);
            writer.Write(value.brakeInput);
            writer.Write(value.steerInput);
            writer.Write(value.handbrakeInput);
            writer.Write(value.boostInput);
            writer.Write(value.clutchInput);
            writer.Write(value.idleInput);
            // A negative gear becomes a large uint, for example -1 becomes 4294967295, which the
            // packed encoding stores in more bytes than a small gear number.
            writer.WritePackedUInt32((uint) value.gear);
            writer.WritePackedUInt32((uint) value.direction);
            writer.Write(value.changingGear);
            writer.Write(value.fuelInput);
            writer.Write(value.engineRunning);
            writer.Write(value.canGoReverseNow);
        }

        /// <summary>
        /// Two bools, then the indicator state as a plain four-byte int.
        /// </summary>
        public static void _WriteVehicleLights_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.VehicleLights value)
        {
            writer.Write(value.lowBeamHeadLightsOn);
            writer.Write(value.highBeamHeadLightsOn);
            // The enum is cast to int so _ReadVehicleLights_RCC_UNetNetwork can cast it back.
            writer.Write((int) value.indicatorsOn);
        }

        /// <summary>
        /// Written in the order _ReadVehicleTransform_RCC_UNetNetwork reads: position, rotation,
        /// linear velocity, then angular velocity.
        /// </summary>
        public static void _WriteVehicleTransform_RCC_UNetNetwork(NetworkWriter writer, RCC_UNetNetwork.VehicleTransform value)
        {
            writer.Write(value.position);
            writer.Write(value.rotation);
            writer.Write(value.rigidLinearVelocity);
            writer.Write(value.rigidAngularVelocity);
        }

        /// <summary>
        /// Writes the same ushort-length-then-floats format as _WriteArraySingle_None, so
        /// _ReadArraySingle_None can read the output of either one.
        /// </summary>
        public static void WriteSingleArray(UnityEngine.Networking.NetworkWriter writer, float[] value)
        {
            if (value == null)
            {
                writer.Write((ushort) 0);
            }
            else
            {
                ushort num = (ushort) value.Length;
                writer.Write(num);
                for (ushort i = 0; i < value.Length; i = (ushort) (i + 1))
                {
                    writer.Write(value[i]);
                }
            }
        }

        /// <summary>
        /// Field order must match _ReadVehicleConfigurations_RCC_UNetNetwork one for one; cambers
        /// is written through WriteSingleArray at the same position where the reader calls
        /// _ReadArraySingle_None.
        /// </summary>
        public static void _WriteVehicleConfigurations_RCC_UNetNetwork(UnityEngine.Networking.NetworkWriter writer, RCC_UNetNetwork.VehicleConfigurations value)
        {
            writer.WritePackedUInt32((uint) value.gear);
            writer.WritePackedUInt32((uint) value.direction);
            writer.Write(value.changingGear);
            writer.Write(value.semiAutomaticGear);
            writer.Write(value.fuelInput);
            writer.Write(value.engineRunning);
            WriteSingleArray(writer, value.cambers);
            writer.Write(value.applyEngineTorqueToExtraRearWheelColliders);
            // Wheel type goes out as a plain int and comes back through an unchecked enum cast.
            writer.Write((int) value.wheelTypeChoise);
            writer.Write(value.biasedWheelTorque);
            writer.Write(value.canGoReverseNow);
            writer.Write(value.engineTorque);
            writer.Write(value.brakeTorque);
            writer.Write(value.minEngineRPM);
            writer.Write(value.maxEngineRPM);
            writer.Write(value.engineInertia);
            writer.Write(value.useRevLimiter);
            writer.Write(value.useExhaustFlame);
            writer.Write(value.useClutchMarginAtFirstGear);
            writer.Write(value.highspeedsteerAngle);
            writer.Write(value.highspeedsteerAngleAtspeed);
            writer.Write(value.antiRollFrontHorizontal);
            writer.Write(value.antiRollRearHorizontal);
            writer.Write(value.antiRollVertical);
            writer.Write(value.maxspeed);
            writer.Write(value.engineHeat);
            writer.Write(value.engineHeatMultiplier);
            // Packed like gear and direction; the reader uses ReadPackedUInt32 here too.
            writer.WritePackedUInt32((uint) value.totalGears);
            writer.Write(value.gearShiftingDelay);
            writer.Write(value.gearShiftingThreshold);
            writer.Write(value.clutchInertia);
            writer.Write(value.NGear);
            writer.Write(value.launched);
            writer.Write(value.ABS);
            writer.Write(value.TCS);
            writer.Write(value.ESP);
            writer.Write(value.steeringHelper);
            writer.Write(value.tractionHelper);
            writer.Write(value.applyCounterSteering);
            writer.Write(value.useNOS);
            // useTurbo is the last field, and the reader also stops after it.
            writer.Write(value.useTurbo);
        }
    }
}
