/// <summary>
/// Base Camp Script Door
/// </summary>
public class BaseCampDoor : AutoDoor
{ }
