/// <summary>
/// Shared read-only limits: 10 inventory entries, 99 per inventory item and 300 field items.
/// </summary>
public static class CDefine
{
    public static readonly int InventoryMaxCount = 10;
    public static readonly int InventoryItemMaxCount = 99;
    public static readonly int FieldItemMaxCount = 300;
}
