/// <summary>
/// Lists three races, human, goblin and dwarf, whose underlying values are 0, 1 and 2 in that
/// order.
/// </summary>
public enum RaceType
{ Human,  Goblin, Dwarf }
