/// <summary>
/// Junk Shop Script Door
/// </summary>
public class JunkShopDoor : AutoDoor
{ }
