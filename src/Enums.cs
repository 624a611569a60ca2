// Wall the player stands on.
public enum enumCurrentLanding { Bottom, Left, Top, Right }

// The twelve lane slots around the tube, in ring order going left; none for an unknown slot.
public enum enumPos { Bottom, BottomLeft, LeftRigt, Left, LeftLeft, TopRight, Top, TopLeft, RigitRight, Right, RightLeft, BottomRight, none }

public enum enumInputAction { none, left, rihgt, jump }

public enum enumInputType { }

public enum enumItemType { Coin, Damon, Enemies, SpacailItems }

public enum enumAnimationType { Run, Falling }

public enum enumActionType { On_Leavel_Complete_Animation }

public enum enumSpeedType { normal, Fast, VeryFast, Slow, Undestructable }

// Sword is the default weapon.
public enum enumWeaponType { Sword, Gun, FlameThrow }
