/*
 * Enumerations for character setup: animation rig kind, third-person camera mode, attack type,
 * body bones and melee role.
 */
using System;

public enum AnimationType
{
	Humanoid,
	Generic
}

public enum TPCameraMode
{
	FreeDirectional,
	FixedAngle,
	FixedPoint
}

public enum vAttackType
{
	Unarmed,
	MeleeWeapon
}

/// <summary>
/// Flags lets Damage and Recoil combine; the value 3 means both.
/// </summary>
[Flags]
public enum vHitBoxType
{
	Damage = 1,
	Recoil = 2
}

public enum vHumanBones
{
	RightHand,
	RightLowerArm,
	RightUpperArm,
	RightShoulder,
	LeftHand,
	LeftLowerArm,
	LetfUpperArm,
	LeftShoulder,
	RightFoot,
	RightLowerLeg,
	RightUpperLeg,
	LeftFoot,
	LeftLowerLeg,
	LeftUpperLeg,
	Chest,
	Head
}

public enum vMeleeType
{
	OnlyDefense,
	OnlyAttack,
	AttackAndDefense
}
