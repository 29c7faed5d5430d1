/// <summary>
/// Enums naming move directions, flow ends, menu tags and cube sides.
/// </summary>
enum Directions {up, down, right, left}
public enum Flows 		{StartFlow, FinishFlow}
public enum MenuTags 	{MainMenu, Location2, Location1, Location3, Wait, Options}
public enum Side 		{face, back, top, bot, right, left}
