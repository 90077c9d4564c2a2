/// <summary>
/// Lists two weapon kinds, sword and bow, whose underlying values are 0 and 1.
/// </summary>
public enum WeaponType
{ Sword, Bow }
