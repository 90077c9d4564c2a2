/// <summary>
/// Gathers the GameObject tag strings used across the game as shared static fields, so tag
/// comparisons and lookups refer to one definition. Each value has to equal a tag defined in the
/// project's tag list for those comparisons to match.
/// </summary>
public class Tags
{
    public static readonly string Player = "Player";
    public static readonly string PlayerBody = "PlayerBody";
    public static readonly string Ground = "Ground";
    public static readonly string GroundCheck = "GroundCheck";
    public static readonly string Inventory = "Inventory";
    public static readonly string SwordPositionEquiped = "SwordPositionEquiped";
    public static readonly string SwordPositionDefault = "SwordPositionDefault";
    public static readonly string BowPositionEquiped = "BowPositionEquiped";
    public static readonly string BowPositionDefault = "BowPositionDefault";
    public static readonly string PositionBowed = "PositionBowed";
    public static readonly string PositionDefault = "PositionDefault";
    public static readonly string GameOver = "GameOver";
    public static readonly string Sword = "Sword";
    public static readonly string Bow = "Bow";
    public static readonly string Enemy = "Enemy";
    public static readonly string DamageTimer = "DamageTimer";
}
