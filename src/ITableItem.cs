/// <summary>
/// A row of a table loaded by TableManager.
/// </summary>
public interface ITableItem
{
    int Key();
}
